namespace VoiceLibraryTester
{
    partial class Line
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblTimer = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(3, 8);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(37, 13);
            this.lblPhone.TabIndex = 7;
            this.lblPhone.Text = "00000";
            // 
            // lblTimer
            // 
            this.lblTimer.AutoSize = true;
            this.lblTimer.Location = new System.Drawing.Point(65, 8);
            this.lblTimer.Name = "lblTimer";
            this.lblTimer.Size = new System.Drawing.Size(49, 13);
            this.lblTimer.TabIndex = 8;
            this.lblTimer.Text = "00:00:00";
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(120, 8);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(31, 13);
            this.lblState.TabIndex = 9;
            this.lblState.Text = "IDLE";
            // 
            // Line
            // 
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lblTimer);
            this.Controls.Add(this.lblPhone);
            this.Name = "Line";
            this.Size = new System.Drawing.Size(315, 29);
            this.Click += new System.EventHandler(this.Line_Click);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

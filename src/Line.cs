/*
 * A WinForms control that shows one phone line's number, a running counter and a state label, and
 * sends that line's call commands to a shared VoiceCommandManager. Callers report call events
 * through the On* methods, which set the state text and usually restart the counter, while a
 * two-second timer advances it. Command methods pass LineID to the manager and, when the manager
 * answers NOT_IMPLEMENTED (or, for Answer, anything but SUCCEED), raise OnNotImplemented with the
 * command name and the manager's current line state.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace VoiceLibraryTester
{
    public partial class Line : UserControl
    {
        public Line(string lineID, string phoneNumber, VoiceLibrary.VoiceCommandManager mngr)
        {
            // The manager is stored before anything else so every command method can reach it; the
            // control does not create it.
            voiceCommandManager = mngr;
            // InitializeComponent creates timer1 and the labels, so it has to run before the timer
            // and label setup below.
            InitializeComponent();
            timer1.Interval = 2000;
            // The Tick handler is wired here rather than in the designer, so it takes effect only
            // for controls built through this constructor.
            timer1.Tick += new System.EventHandler(this.timer1_Tick); 
            timer1.Start();
            timerCount = 0;
            this.LineID = lineID;
            lblPhone.Text = phoneNumber;
        }
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Adding 2 per tick matches the 2000 ms interval, so the counter roughly tracks
            // seconds in the current state with 2-second steps; after five ticks lblTimer shows
            // "10", a plain integer rather than the designer's "00:00:00" layout.
            timerCount = timerCount + 2;
            lblTimer.Text = timerCount.ToString();
        }

        public void OnIncoming()
        {
            lblState.Text = "Incoming";
            timerCount = 0;
        }

        public void OnConnect()
        {
            lblState.Text = "Connected";
            timerCount = 0;
        }
        public void OnOtherPartyConnect()
        {
            lblState.Text = "Remote Connected";
            timerCount = 0;
        }
       
        public void OnHold()
        {
            lblState.Text = "Hold";
            timerCount = 0;
        }
      
        public void OnInitiated()
        {
            lblState.Text = "Initiated";
            timerCount = 0;
        }
        public void OnTransferInitiated()
        {
            lblState.Text = "TransferInitiated";
            timerCount = 0;
        }
        /// <summary>
        /// Transfer and conference originations replace the shown number with the new party's
        /// phone.
        /// </summary>
        public void OnTransferOriginated(string phone)
        {
            lblPhone.Text = phone;
            lblState.Text = "TransferOriginated";
            timerCount = 0;
        }
        public void OnTransferRemoteConnected()
        {
            lblState.Text = "TransferRemoteConnected";
            timerCount = 0;
        }
        /// <summary>
        /// Unlike the other handlers this leaves timerCount alone, so the counter keeps running
        /// from the previous state.
        /// </summary>
        public void OnRemotePartyTransfered()
        {
            lblState.Text = "RemotePartyTransfered";
        }
        public void OnOriginated(string phone)
        {
            lblState.Text = "Originated";
            lblPhone.Text = phone;
            timerCount = 0;
        }
        public void OnConferenceInitiated()
        {
            lblState.Text = "ConferenceInitiated";
            timerCount = 0;
        }
        public void OnConferenceOriginated(string phone)
        {
            lblPhone.Text = phone;
            lblState.Text = "ConferenceOriginated";
            timerCount = 0;
        }
        public void OnConferenceRemoteConnected()
        {
            lblState.Text = "ConferenceRemoteConnected";
            timerCount = 0;
        }
        public void OnConferenceCompleted()
        {
            lblState.Text = "ConferenceCompleted";
            timerCount = 0;
        }
        public void OnRemoteConferenceCompleted()
        {
            lblState.Text = "RemoteConferenceCompleted";
            timerCount = 0;
        }
        public void OnConferenceHold()
        {
            lblState.Text = "Conference Hold";
            timerCount = 0;
        }
        public void OnConferenceHoldReconnect()
        {
            lblState.Text = "Conference";
            timerCount = 0;
        }
         public void OnConferenceToConnected()
        {
            lblState.Text = "Connected(Party dropped)";
            timerCount = 0;
        }
        public void OnConferencePartyDropped()
        {
            lblState.Text = "Conference(Party dropped)";
            timerCount = 0;
        }
        public void OnConferenceHoldPartyDropped()
        {
            lblState.Text = "Conference Hold(Party dropped)";
            timerCount = 0;
        }
        public void OnConferenceHoldToHold()
        {
            lblState.Text = "Hold(Party dropped)";
            timerCount = 0;
        }
        public void OnRemoteConnectBlindConference()
        {
            lblState.Text = "ConnectBlindConference";
            timerCount = 0;
        }


        /// <summary>
        /// An empty phone skips the manager call entirely, so no conference is started and no event
        /// is raised.
        /// </summary>
        public void Conference(string phone)
        {
            int ret = -1;
           if(phone!="")
            ret=voiceCommandManager.ConferenceInit(LineID,phone,"");
           if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
            showNotImplemented("Conference");
           
        }
        public void ConferenceCancel()
        {
            int ret = voiceCommandManager.ConferenceCancel(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("ConferenceCancel");
        }
        public void ConferenceComplete()
        {
            int ret = voiceCommandManager.ConferenceComplete(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("ConferenceComplete");
        }
        /// <summary>
        /// Hold and Drop also return the manager's code so the caller can act on it beyond the
        /// NOT_IMPLEMENTED notice.
        /// </summary>
        public int Hold()
        {
            int ret = voiceCommandManager.Hold(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("Hold");
            return ret;
        }
        public void UnHold()
        {
            int ret = voiceCommandManager.HoldReconnet(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("UnHold");
        }
        public void Transfer(string phone)
        {
            int ret = -1;
            // Same empty-number guard as Conference: nothing is sent for "".
            if (phone != "")
                ret = voiceCommandManager.TransferInit(LineID, phone, "");
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("Transfer Init");
        }
        public void TransferCancel()
        {
            int ret = voiceCommandManager.TransferCancel(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("Transfer Cancel");
        }
        public int Drop()
        {
            int ret = voiceCommandManager.Disconnect(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("Disconnect");
            return ret;
        }
        /// <summary>
        /// The digits in val go to the manager unchanged; no check is made on them here.
        /// </summary>
        public int SendDTMF(string val)
        {
            int ret = voiceCommandManager.SendDTMF(LineID,val);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("SendDTMF");
            return ret;
        }
        public void Answer()
        {
            int ret = voiceCommandManager.Answer(LineID);
            // Answer treats any non-SUCCEED code as a failure and appends it, so a code of 3 would
            // raise "Answer Failed:3:" followed by the line state and a trailing colon.
            if (ret != (int)VoiceLibrary.ReturnCode.SUCCEED)
                showNotImplemented("Answer Failed:" + ret);
        }
        public void TransferComplete()
        {
            int ret = voiceCommandManager.TransferComplete(LineID);
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("TransferComplete");
        }
        /// <summary>
        /// Builds "command:state:" from the manager's current line state, for example "Hold:" +
        /// state + ":"; the state is fetched even when no handler is subscribed, and with no
        /// subscribers nothing is raised.
        /// </summary>
        private void showNotImplemented(string function)
        {
            string state = voiceCommandManager.GetLineState(LineID);
            if (OnNotImplemented != null)
                OnNotImplemented(function + ":" + state + ":");
        }
        public event NotImplemented OnNotImplemented;
        public delegate void NotImplemented(string command);
        public void TransferBlind(string phone)
        {
            // Blind transfer and blind conference return early on an empty number instead of
            // carrying a -1 code.
            if (phone == "")
                return;
            int ret=voiceCommandManager.TransferBlind(LineID, phone, "");
            if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("TransferBlind");
        }
        public void ConferenceBlind(string phone)
        {
            if (phone == "")
                return;
            // Unlike TransferBlind, the blind conference call takes no third argument.
            int ret=voiceCommandManager.ConferenceBlind(LineID,phone);
             if (ret == (int)VoiceLibrary.ReturnCode.NOT_IMPLEMENTED)
                showNotImplemented("ConferenceBlind");
        }
        /// <summary>
        /// Every command sends this ID to the manager, so it must match the ID the manager uses for
        /// the line.
        /// </summary>
        public string LineID { get; set; }
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblTimer;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblState;
        private void Line_Click(object sender, EventArgs e)
        {
        }
        private VoiceLibrary.VoiceCommandManager voiceCommandManager;
        /// <summary>
        /// Seconds-like count since the last state change; kept as long and reset to 0 by most On*
        /// handlers.
        /// </summary>
        private long timerCount;
    }
}

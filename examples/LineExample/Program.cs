using System;
using System.Windows.Forms;

namespace LineExample
{
    // Hosts one Line on the VoiceLibrary stand-in: a call arrives on line "1" and is answered.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var mngr = new VoiceLibrary.VoiceCommandManager();
            mngr.Incoming("1");
            var line = new VoiceLibraryTester.Line("1", "5551234", mngr);
            line.OnNotImplemented += Console.WriteLine;
            if (mngr.GetLineState("1") == "Incoming")
                line.OnIncoming();
            line.Answer();
            if (mngr.GetLineState("1") == "Connected")
                line.OnConnect();
            var form = new Form { Text = "Line example" };
            form.Controls.Add(line);
            Application.Run(form);
        }
    }
}

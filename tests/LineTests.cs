/*
 * Tests a Line control against an in-memory VoiceCommandManager. Each test builds lines on one
 * shared manager, drives them by call commands or state events, and then checks either the labels
 * the control shows or the state the manager holds for that line ID. Refusals reach the shared
 * reports list through OnNotImplemented, so tests that expect every command to succeed end by
 * asserting the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using VoiceLibrary;
using Xunit;

// Mono's Windows Forms is not safe across threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VoiceLibraryTester.Tests
{
    public class LineTests
    {
        /// <summary>
        /// This is the code the manager returns when a line is not in the state a command needs.
        /// </summary>
        private const int Refused = (int)ReturnCode.NOT_IMPLEMENTED;
        /// <summary>
        /// xUnit builds this class once per test, so each test gets a fresh manager. All lines in a
        /// test share it, so a command on one ID must leave other IDs untouched.
        /// </summary>
        private readonly VoiceCommandManager mngr = new VoiceCommandManager();
        /// <summary>
        /// Collects OnNotImplemented messages in the order the refusals happen.
        /// </summary>
        private readonly List<string> reports = new List<string>();

        /// <summary>
        /// Subscribes reports, so refusals on this line are recorded; lines made with new Line
        /// directly report nowhere.
        /// </summary>
        private Line NewLine(string lineID)
        {
            var line = new Line(lineID, "100", mngr);
            line.OnNotImplemented += reports.Add;
            return line;
        }

        /// <summary>
        /// The call is marked incoming first because the manager's Answer moves a line only from
        /// Incoming. Without it, Answer is refused and the line stays IDLE.
        /// </summary>
        private Line Connected(string lineID)
        {
            mngr.Incoming(lineID);
            var line = NewLine(lineID);
            line.Answer();
            return line;
        }

        /// <summary>
        /// Controls[string] yields null for an unknown name, so a misspelled label fails with a
        /// NullReferenceException.
        /// </summary>
        private static string Shown(Line line, string label)
        {
            return line.Controls[label].Text;
        }

        // Pumps messages until the timer's next tick writes the label, and returns what it wrote.
        private static string NextTick(Line line)
        {
            // Clearing the label first lets the loop tell a fresh tick from old text. The 5000 ms
            // limit stops a hang if the timer never fires; the method then returns "".
            line.Controls["lblTimer"].Text = "";
            var watch = Stopwatch.StartNew();
            while (Shown(line, "lblTimer") == "" && watch.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            return Shown(line, "lblTimer");
        }

        [Fact]
        public void LineShowsNumberStateAndSecondsInTheState()
        {
            // The timer is expected to show the seconds spent in the current state, in steps of
            // two (2, then 4). OnConnect restarts the count at 2, while after
            // OnRemotePartyTransfered the count goes on to 4.
            var line = new Line("1", "5551234", mngr);
            Assert.Equal("5551234", Shown(line, "lblPhone"));
            Assert.Equal("IDLE", Shown(line, "lblState"));
            Assert.Equal("2", NextTick(line));
            Assert.Equal("4", NextTick(line));
            line.OnConnect();
            Assert.Equal("2", NextTick(line));
            line.OnRemotePartyTransfered();
            Assert.Equal("4", NextTick(line));
            line.Dispose();
        }

        [Fact]
        public void StateEventsShowTheirStateAndTheOtherPartysNumber()
        {
            var line = new Line("1", "100", mngr);
            // Each event must set lblState to exactly its key, and none of these events may change
            // lblPhone from "100".
            var cases = new Dictionary<string, Action>
            {
                { "Incoming", line.OnIncoming },
                { "Connected", line.OnConnect },
                { "Remote Connected", line.OnOtherPartyConnect },
                { "Hold", line.OnHold },
                { "Initiated", line.OnInitiated },
                { "TransferInitiated", line.OnTransferInitiated },
                { "TransferRemoteConnected", line.OnTransferRemoteConnected },
                { "RemotePartyTransfered", line.OnRemotePartyTransfered },
                { "ConferenceInitiated", line.OnConferenceInitiated },
                { "ConferenceRemoteConnected", line.OnConferenceRemoteConnected },
                { "ConferenceCompleted", line.OnConferenceCompleted },
                { "RemoteConferenceCompleted", line.OnRemoteConferenceCompleted },
                { "Conference Hold", line.OnConferenceHold },
                { "Conference", line.OnConferenceHoldReconnect },
                { "Connected(Party dropped)", line.OnConferenceToConnected },
                { "Conference(Party dropped)", line.OnConferencePartyDropped },
                { "Conference Hold(Party dropped)", line.OnConferenceHoldPartyDropped },
                { "Hold(Party dropped)", line.OnConferenceHoldToHold },
                { "ConnectBlindConference", line.OnRemoteConnectBlindConference },
            };
            foreach (var c in cases)
            {
                c.Value();
                Assert.Equal(c.Key, Shown(line, "lblState"));
            }
            Assert.Equal("100", Shown(line, "lblPhone"));

            // The Originated events take the other party's number and show it. For example,
            // OnOriginated("201") gives state "Originated" and phone "201".
            line.OnOriginated("201");
            Assert.Equal("Originated 201", Shown(line, "lblState") + " " + Shown(line, "lblPhone"));
            line.OnTransferOriginated("202");
            Assert.Equal("TransferOriginated 202", Shown(line, "lblState") + " " + Shown(line, "lblPhone"));
            line.OnConferenceOriginated("203");
            Assert.Equal("ConferenceOriginated 203", Shown(line, "lblState") + " " + Shown(line, "lblPhone"));
            line.Dispose();
        }

        [Fact]
        public void CallCommandsMoveThisLineOnTheManager()
        {
            mngr.Incoming("1");
            // Line "2" is also made incoming, so the final check proves that commands on line "1"
            // left it alone.
            mngr.Incoming("2");
            var line = NewLine("1");
            line.Answer();
            Assert.Equal("Connected", mngr.GetLineState("1"));
            // SendDTMF needs Connected, leaves the line Connected and returns 0 (SUCCEED).
            Assert.Equal(0, line.SendDTMF("123#"));
            Assert.Equal("Connected", mngr.GetLineState("1"));
            Assert.Equal(0, line.Hold());
            Assert.Equal("Hold", mngr.GetLineState("1"));
            // UnHold returns nothing, so the manager's state is the only evidence that it worked.
            line.UnHold();
            Assert.Equal("Connected", mngr.GetLineState("1"));
            Assert.Equal(0, line.Drop());
            Assert.Equal("IDLE", mngr.GetLineState("1"));
            Assert.Equal("Incoming", mngr.GetLineState("2"));
            Assert.Empty(reports);
        }

        [Fact]
        public void TransferIsCancelledCompletedOrBlind()
        {
            var line = Connected("1");
            // An empty number must leave the line Connected and report no refusal.
            line.Transfer("");
            Assert.Equal("Connected", mngr.GetLineState("1"));
            line.Transfer("200");
            Assert.Equal("TransferInitiated", mngr.GetLineState("1"));
            line.TransferCancel();
            Assert.Equal("Connected", mngr.GetLineState("1"));
            line.Transfer("200");
            line.TransferComplete();
            Assert.Equal("IDLE", mngr.GetLineState("1"));

            // A second line is used because line "1" is IDLE after the completed transfer.
            line = Connected("2");
            line.TransferBlind("");
            Assert.Equal("Connected", mngr.GetLineState("2"));
            line.TransferBlind("200");
            Assert.Equal("IDLE", mngr.GetLineState("2"));
            Assert.Empty(reports);
        }

        [Fact]
        public void ConferenceIsCancelledCompletedOrBlind()
        {
            var line = Connected("1");
            line.Conference("");
            Assert.Equal("Connected", mngr.GetLineState("1"));
            line.Conference("200");
            Assert.Equal("ConferenceInitiated", mngr.GetLineState("1"));
            line.ConferenceCancel();
            Assert.Equal("Connected", mngr.GetLineState("1"));
            line.Conference("200");
            line.ConferenceComplete();
            // Unlike a completed transfer, a completed conference keeps the line busy, in
            // Conference.
            Assert.Equal("Conference", mngr.GetLineState("1"));

            line = Connected("2");
            line.ConferenceBlind("");
            Assert.Equal("Connected", mngr.GetLineState("2"));
            line.ConferenceBlind("200");
            Assert.Equal("Conference", mngr.GetLineState("2"));
            Assert.Empty(reports);
        }

        [Fact]
        public void RefusedCommandsAreReportedWithTheStateOfThatLine()
        {
            mngr.Incoming("1");
            // Line "2" never gets a call, so the manager reports it IDLE.
            var idle = NewLine("2");
            var incoming = NewLine("1");
            Assert.Equal(Refused, incoming.Hold());
            Assert.Equal(Refused, idle.Drop());
            Assert.Equal(Refused, idle.SendDTMF("1"));
            idle.UnHold();
            idle.Transfer("200");
            idle.TransferComplete();
            idle.TransferCancel();
            idle.TransferBlind("200");
            idle.Conference("200");
            idle.ConferenceComplete();
            idle.ConferenceCancel();
            idle.ConferenceBlind("200");
            idle.Answer();
            // Each message reads name:state:, where the state is the one the manager held for that
            // line at the refusal. Answer also carries the returned code, e.g. "Answer
            // Failed:1:IDLE:".
            Assert.Equal(new[] { "Hold:Incoming:", "Disconnect:IDLE:", "SendDTMF:IDLE:", "UnHold:IDLE:",
                "Transfer Init:IDLE:", "TransferComplete:IDLE:", "Transfer Cancel:IDLE:", "TransferBlind:IDLE:",
                "Conference:IDLE:", "ConferenceComplete:IDLE:", "ConferenceCancel:IDLE:", "ConferenceBlind:IDLE:",
                "Answer Failed:" + Refused + ":IDLE:" }, reports);

            // With no handler attached, a refusal still returns the code, and Answer must not
            // throw.
            var unwatched = new Line("3", "100", mngr);
            Assert.Equal(Refused, unwatched.Hold());
            unwatched.Answer();
        }
    }
}

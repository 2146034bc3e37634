// Stand-in for the VoiceLibrary telephony library and the phone switch behind it, which can't be
// had here. It keeps each line's call state in memory and takes a command only in the state that a
// switch would take it from: then it moves the line on and returns SUCCEED, else NOT_IMPLEMENTED.
using System.Collections.Generic;

namespace VoiceLibrary
{
    public enum ReturnCode
    {
        SUCCEED = 0,
        NOT_IMPLEMENTED = 1
    }

    public class VoiceCommandManager
    {
        private readonly Dictionary<string, string> lineStates = new Dictionary<string, string>();

        /// <summary>
        /// The switch's side: a call arrives on the line.
        /// </summary>
        public void Incoming(string lineID)
        {
            lineStates[lineID] = "Incoming";
        }

        public string GetLineState(string lineID)
        {
            string state;
            return lineStates.TryGetValue(lineID, out state) ? state : "IDLE";
        }

        public int Answer(string lineID) { return Move(lineID, "Incoming", "Connected"); }
        public int Hold(string lineID) { return Move(lineID, "Connected", "Hold"); }
        public int HoldReconnet(string lineID) { return Move(lineID, "Hold", "Connected"); }
        public int SendDTMF(string lineID, string digits) { return Move(lineID, "Connected", "Connected"); }
        public int TransferInit(string lineID, string phone, string data) { return Move(lineID, "Connected", "TransferInitiated"); }
        public int TransferComplete(string lineID) { return Move(lineID, "TransferInitiated", "IDLE"); }
        public int TransferCancel(string lineID) { return Move(lineID, "TransferInitiated", "Connected"); }
        public int TransferBlind(string lineID, string phone, string data) { return Move(lineID, "Connected", "IDLE"); }
        public int ConferenceInit(string lineID, string phone, string data) { return Move(lineID, "Connected", "ConferenceInitiated"); }
        public int ConferenceComplete(string lineID) { return Move(lineID, "ConferenceInitiated", "Conference"); }
        public int ConferenceCancel(string lineID) { return Move(lineID, "ConferenceInitiated", "Connected"); }
        public int ConferenceBlind(string lineID, string phone) { return Move(lineID, "Connected", "Conference"); }

        public int Disconnect(string lineID)
        {
            string state = GetLineState(lineID);
            return state == "IDLE" ? (int)ReturnCode.NOT_IMPLEMENTED : Move(lineID, state, "IDLE");
        }

        private int Move(string lineID, string from, string to)
        {
            if (GetLineState(lineID) != from)
                return (int)ReturnCode.NOT_IMPLEMENTED;
            lineStates[lineID] = to;
            return (int)ReturnCode.SUCCEED;
        }
    }
}

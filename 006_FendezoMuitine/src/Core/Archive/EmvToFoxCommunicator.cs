using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Archive
{
    /// <summary>
    /// The bridge between EMV and the FoxPro program in authorized trader mode: it passes
    /// commands (FoxPro expressions such as "m.oBddok.DokRefresh") to the FoxPro program.
    /// </summary>
    public class EmvToFoxCommunicator : SimpleDataTaskRunner
    {
        public EmvToFoxCommunicator() : base(MuitineApplication.Environment)
        {
        }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// How the FoxPro program is reached is not in the code; the run connects nothing.
        /// </summary>
        protected override void RunAction()
        {
        }

        /// <summary>
        /// Passes the command to the FoxPro program. How it is passed (and what the two flags
        /// change) is not in the code; without a connection nothing is sent.
        /// </summary>
        public void SendCommand(string command, bool refresh, bool wait)
        {
            if (!IsConnected) return;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }
    }
}

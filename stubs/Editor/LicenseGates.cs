// Stand-in for the native engine's licence state and trial watermark: it holds no licence, so the
// trial path is always taken (output carries the watermark, the registration is not valid) and no
// key is accepted; closing the app ends the program, as the engine does; the watermark's image and
// size are the engine's and are refused.
using System;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    /// <summary>
    /// What the watermark gate answers (through GateProxy): output always carries the trial watermark.
    /// </summary>
    public class TrialWatermarkGate
    {
        public bool ShouldUseTrialWatermark() => true;
    }

    public class LicenseState : ILicenseState
    {
        /// <summary>
        /// The stand-in holds no trial expiry, so the trial goes on and the app is not closed.
        /// </summary>
        public bool ShouldExit() => false;

        /// <summary>
        /// The licence's word to close: the program ends.
        /// </summary>
        public void CloseApp() => Environment.Exit(0);

        /// <summary>
        /// The engine's licence dialog: the stand-in shows none, so nothing is registered.
        /// </summary>
        public void ShowDialog()
        {
        }

        public bool IsRegistrationValid() => false;
    }
}

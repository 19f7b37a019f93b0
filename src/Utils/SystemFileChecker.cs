using BRALABEX.ViewModel;
using HP.OCF.StateData;
using System;
using System.Diagnostics;
using System.IO;

namespace BRALABEX.Utils
{
    public static class SystemFileChecker
    {
        private static Process _sfc;

        /// <summary>
        /// Runs sfc /scannow hidden and waits for it; it succeeds when sfc exits with 0.
        /// </summary>
        public static int Start(MainWindowVM obj, int percentageParameter, StateDataHandler sdHandler)
        {
            string errorDetail = "";
            try
            {
                _sfc = Process.Start(new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "sfc.exe"), "/scannow")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                });
                _sfc.WaitForExit();
                if (_sfc.ExitCode != 0)
                    errorDetail = "System file check: sfc ended with code " + _sfc.ExitCode;
            }
            catch (Exception ex)
            {
                errorDetail = "System file check: " + ex.Message;
            }
            return StepResult.Finish(obj, percentageParameter, "SystemFileCheck", errorDetail);
        }

        /// <summary>
        /// Ends the sfc process that Start began, if it still runs.
        /// </summary>
        public static void KillSfc()
        {
            if (_sfc != null && !_sfc.HasExited)
                _sfc.Kill();
        }
    }
}

using System;
using System.Runtime.InteropServices;
using AspenAOTServices.AspenSplashInterop;

namespace AspenAOTServices
{
    /// <summary>
    /// Handle the Aspen aspenONE splash screen
    /// </summary>
    public class AspenSplashScreen : IDisposable
    {
        /// <summary>
        /// Held so DismissScreen can release the COM window, which closes the splash.
        /// </summary>
        private ISplashWindow _splash;

        /// <summary>
        /// Show the splash screen with the appropriate info
        /// filled in
        /// </summary>
        /// <param name="title">Title of product - no version info</param>
        /// <param name="subtitle">sub title (can be empty)</param>
        /// <param name="externalVersion">External version string - e.g. V2006</param>
        /// <param name="copyrightFrom">Year copyright first established</param>
        /// <param name="copyrightTo">Year copyright to</param>
        /// <param name="licenseChecks">
        /// Set to empty string if already did the license checks
        /// otherwise performs them in this call.
        /// </param>
        public void ShowSplashScreen(string title, string subtitle, string externalVersion, short copyrightFrom, short copyrightTo, string licenseChecks)
        {
            try
            {
                // Resolves the splash COM class by CLSID. It is null when the component isn't
                // registered, and then nothing is shown.
                Type splashType = Type.GetTypeFromCLSID(new Guid("5ec5eb43-13e3-11d3-840d-000000000000"));
                if (splashType == null)
                    return;

                _splash = Activator.CreateInstance(splashType) as ISplashWindow;
                if (_splash != null)
                {
                    _splash.SetStatusText("Initializing");
                    // Timeout passed to the COM splash window.
                    _splash.SetSplashTimeout(3000);
                    // An empty licence argument here keeps the display call from checking the
                    // licence; the check is done by a separate instance below.
                    _splash.ShowSplash2(title, subtitle, externalVersion, copyrightFrom, copyrightTo, "");
                }

                // if string is not null or empty - perform license check too.
                if (!string.IsNullOrEmpty(licenseChecks))
                {
                    // This second instance is never released explicitly; it is left to the
                    // runtime.
                    ISplashWindow licCheck = Activator.CreateInstance(splashType) as ISplashWindow;
                    if (licCheck != null)
                    {
                        licCheck.CheckLicenseExpiration(licenseChecks);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// call DismissScreen to close the splash window
        /// </summary>
        public void DismissScreen()
        {
            if (_splash != null)
            {
                try
                {
                    // Releasing the last reference to the COM window is what closes it. Errors are
                    // ignored so dismissing can't throw.
                    Marshal.ReleaseComObject(_splash);
                }
                catch (Exception)
                {
                }
                _splash = null;
            }
        }
        /// <summary>
        /// show some status messages
        /// </summary>
        /// <param name="message"></param>
        public void SplashStatus(string message)
        {
            if (_splash != null)
            {
                try
                {
                    _splash.SetStatusText(message);
                }
                catch (Exception)
                {
                }
            }
        }

        #region IDisposable support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                DismissScreen();
            }
        }
        #endregion
    }

}

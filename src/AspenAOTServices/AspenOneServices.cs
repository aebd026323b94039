/*
 * Holds one application license checked out from a COM security server, plus the splash screen and
 * about box. Construction shows the splash unless the object runs as a service. Initialise checks
 * out and validates the license and keeps its cookie in liccookie. Heartbeat calls EnsureLicense,
 * which revalidates that cookie or repeats Initialise when no server or cookie is held. Shutdown,
 * also called by Dispose, releases the cookie. displayLicenseError allows one error dialog per
 * Initialise.
 */
using System;
using SLMCommonErrorDialogLib;

namespace AspenAOTServices
{
    public sealed class AspenOneServices : IDisposable
    {
        /// <summary>
        /// Static, so every instance shares one splash object and each ShowSplash replaces it.
        /// </summary>
        static AspenSplashScreen _splash;
        Interop.SECSERVEROBJECTLib.SecServer mySecServer;
        /// <summary>
        /// Zero makes EnsureLicense treat the license as not held and rerun Initialise.
        /// </summary>
        int liccookie;

        readonly string licName = "SLM_RN_OS_AOT";
        bool displayLicenseError = true;

        #region Constructors
        public AspenOneServices()
        {
            ShowSplash();
        }

        public AspenOneServices(bool asService)
        {
            if (!asService)
                ShowSplash();
        }

        #endregion

        /// <summary>
        /// Any failure is swallowed so that a missing splash component never stops construction.
        /// </summary>
        void ShowSplash()
        {
            try
            {
                _splash = new AspenSplashScreen();

                // Passing the license name makes the splash screen also run its expiration check.
                string lic = licName;
                _splash.ShowSplashScreen(AOTApplicationInfo.ApplicationName, AOTApplicationInfo.ApplicationName,
                                         AOTApplicationInfo.ExternalVersionString, 2011, 2020, lic);
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            Shutdown();
            GC.SuppressFinalize(this);
        }

        public bool Initialise()
        {
            bool startedOk = false;

            // This creation is outside the try block, so a failure here propagates to the caller;
            // Heartbeat catches it and returns false.
            mySecServer = new Interop.SECSERVEROBJECTLib.SecServer();
            // Re-arms the error dialog so each fresh checkout attempt can report once.
            displayLicenseError = true;

            // Library Interop namespaces for COM comp
            Interop.SECSERVEROBJECTLib.ICSSCommute Commute = (Interop.SECSERVEROBJECTLib.ICSSCommute)mySecServer;

            if (mySecServer != null)
            {
                try
                {
                    Interop.SECSERVEROBJECTLib.ISecCallback Callback = null;
                    Interop.SECSERVEROBJECTLib.LicenseImportance_enum important =
                        Interop.SECSERVEROBJECTLib.LicenseImportance_enum.liCritical;

                    string license = licName;
                    string version = "";
                    int holder = 0;

                    // Any result other than an empty string, null included, counts as a failed
                    // checkout.
                    string errString = ((Interop.SECSERVEROBJECTLib.ISecServer)mySecServer).CheckoutLicense(license, version, out liccookie, Callback, important);
                    if (errString != string.Empty)
                    {
                        startedOk = false;
                        if (displayLicenseError)
                        {
                            displayLicenseError = false;
                            SLMCommonErrorDialogObject slmdlg = new SLMCommonErrorDialogObject();
                            slmdlg.Display(license, errString);
                        }

                        return startedOk;
                    }

                    // Modeler wants to check license right at start-up
                    Interop.SECSERVEROBJECTLib.LicenseStatus_enum lic_status = mySecServer.ValidateLicense(liccookie, holder);
                    // Both ls_Pending and ls_OK count as a successful start; only ls_NOLIC fails.
                    if (lic_status != Interop.SECSERVEROBJECTLib.LicenseStatus_enum.ls_NOLIC)
                    {
                        startedOk = true;
                        return startedOk;
                    }

                    startedOk = false;
                    if (displayLicenseError)
                    {
                        displayLicenseError = false;
                        SLMCommonErrorDialogObject slmdlg = new SLMCommonErrorDialogObject();
                        slmdlg.Display(license, errString);
                    }

                    return startedOk;
                }
                catch (Exception)
                {
                    // Clearing the server makes the next EnsureLicense call go back through
                    // Initialise. liccookie keeps whatever value it had.
                    startedOk = false;
                    mySecServer = null;
                }
            }

            return startedOk;
        }

        /// <summary>
        /// With a server and a nonzero cookie, it validates. ls_NOLIC fetches the error text,
        /// releases the cookie, shows the dialog at most once and returns false. Any other status
        /// returns true. Without a server or cookie, the result of a new Initialise is returned.
        /// </summary>
        public bool EnsureLicense(string licname)
        {
            bool lcbStatus = false;
            int holder = 0;
            if (mySecServer != null && liccookie != 0)
            {
                Interop.SECSERVEROBJECTLib.LicenseStatus_enum lic_status = mySecServer.ValidateLicense(liccookie, holder);
                switch (lic_status)
                {
                    // do a diagnostic display of the failure
                    case Interop.SECSERVEROBJECTLib.LicenseStatus_enum.ls_NOLIC:
                        string errString = mySecServer.GetErrorString(0);
                        mySecServer.ReleaseLicense(liccookie);

                        if (displayLicenseError)
                        {
                            displayLicenseError = false;
                            SLMCommonErrorDialogObject slmdlg = new SLMCommonErrorDialogObject();
                            slmdlg.Display(licName, errString);
                        }
                        return lcbStatus;
                }
                lcbStatus = true;
            }
            else
            {
                // When heart-beat is being done only when timer tick, 
                // the original design may have problem to process lost license callback.
                // This ensures that at heart-beat stage the license would be restored.
                lcbStatus = Initialise();
            }
            return lcbStatus;
        }

        /// <summary>
        /// Exceptions from validation or re-initialisation are swallowed and reported as false, so
        /// a periodic caller never sees a throw.
        /// </summary>
        public bool Heartbeat()
        {
            bool status = false;
            try
            {
                return EnsureLicense(licName);
            }
            catch (Exception)
            {
            }
            return status;
        }

        /// <summary>
        /// Shows the fixed application name with both the assembly version and the external version
        /// string.
        /// </summary>
        public void ShowAboutDialog()
        {
            BelneLia.AboutBox.AspenAboutBox aspenAboutBox = new BelneLia.AboutBox.AspenAboutBox();
            aspenAboutBox.AppName = AOTApplicationInfo.ApplicationName;
            aspenAboutBox.AppVersion = AOTApplicationInfo.InternalVersionString;
            aspenAboutBox.ExternalVersion = AOTApplicationInfo.ExternalVersionString;
            aspenAboutBox.BeginCopyDate = "2011";
            aspenAboutBox.EndCopyDate = "2020";
            aspenAboutBox.Show();
        }

        /// <summary>
        /// Does nothing if no server exists. Clearing displayLicenseError suppresses further
        /// dialogs until Initialise re-arms it. Dispose calls this, and repeated calls release the
        /// same cookie again.
        /// </summary>
        public void Shutdown()
        {
            if (mySecServer != null)
            {
                mySecServer.ReleaseLicense(liccookie);
                displayLicenseError = false;
            }
        }
    }
}

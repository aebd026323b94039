using System;

namespace AspenAOTServices.AspenSplashInterop
{
    /// <summary>
    /// The splash window COM component's interface, with the members that AspenSplashScreen
    /// calls. Its IID is not known here, so it is a plain interface.
    /// </summary>
    public interface ISplashWindow
    {
        void SetStatusText(string text);
        void SetSplashTimeout(int timeout);
        void ShowSplash2(string title, string subtitle, string externalVersion, short copyrightFrom, short copyrightTo, string licenseChecks);
        void CheckLicenseExpiration(string license);
    }
}

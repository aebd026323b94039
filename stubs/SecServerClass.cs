// Stand-in for the licence server's COM class, which can't be had here. It always refuses:
// checkout fails with a message, and no licence is ever validated.
using System;

namespace Interop.SECSERVEROBJECTLib
{
    public class SecServerClass : SecServer, ICSSCommute
    {
        public string CheckoutLicense(string license, string licversion, out int cookie, ISecCallback lostLicenseCallback, LicenseImportance_enum importance)
        {
            cookie = 0;
            return "No licence server is available: licence " + license + " was refused.";
        }

        public LicenseStatus_enum ValidateLicense(int cookie, int waitforit)
        {
            return LicenseStatus_enum.ls_NOLIC;
        }

        public void ReleaseLicense(int cookie)
        {
        }

        public string GetErrorString(int errcode)
        {
            return "No licence server is available.";
        }
    }
}

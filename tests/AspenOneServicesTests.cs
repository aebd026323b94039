/*
 * Checks AspenOneServices and AspenSplashScreen against the licence server class, which refuses
 * every checkout. The licence test redirects standard error, where refused licences are reported,
 * and counts the lines each call adds. The splash test passes only if no call throws when the
 * splash component is absent. The about test reads the values handed to the dialog, which stays in
 * Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelneLia.AboutBox;
using Interop.SECSERVEROBJECTLib;
using Xunit;

namespace AspenAOTServices.Tests
{
    public class AspenOneServicesTests
    {
        [Fact]
        public void RefusedLicenceIsReportedOncePerCheckout()
        {
            // The server's message, asked for by reflection: its enum type is local to the library.
            MethodInfo checkout = typeof(SecServerClass).GetMethod("CheckoutLicense");
            // Index 4 is the importance parameter of CheckoutLicense.
            object critical = Enum.ToObject(checkout.GetParameters()[4].ParameterType, 1);
            // The zero fills the out cookie slot, and the returned refusal text must appear in the
            // reported line.
            string refusal = (string)checkout.Invoke(new SecServerClass(), new object[] { "SLM_RN_OS_AOT", "", 0, null, critical });
            TextWriter stderr = Console.Error;
            StringWriter written = new StringWriter();
            Console.SetError(written);
            try
            {
                AspenOneServices services = new AspenOneServices(true);
                Assert.False(services.Initialise());
                // The trailing newline would leave an empty entry, which RemoveEmptyEntries drops.
                string[] lines = written.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Single(lines);
                Assert.Contains("SLM_RN_OS_AOT", lines[0]);
                Assert.Contains(refusal, lines[0]);

                // A heartbeat fails too and adds the same report a second time.
                Assert.False(services.Heartbeat());
                string afterHeartbeat = written.ToString();
                Assert.Equal(lines[0] + Environment.NewLine + lines[0] + Environment.NewLine, afterHeartbeat);

                // Disposing writes nothing further.
                services.Dispose();
                Assert.Equal(afterHeartbeat, written.ToString());
            }
            finally
            {
                // This is restored in finally, so a failed assertion cannot leave other tests
                // writing into the captured buffer.
                Console.SetError(stderr);
            }
        }

        [Fact]
        public void SplashWithoutItsComponentShowsNothingAndStaysSafe()
        {
            AspenSplashScreen splash = new AspenSplashScreen();
            splash.ShowSplashScreen("Title", "Subtitle", "V12", 2011, 2020, "SLM_RN_OS_AOT");
            splash.SplashStatus("Loading");
            splash.DismissScreen();
            splash.Dispose();
        }

        [Fact]
        public void AboutDialogShowsTheApplicationsNameAndVersions()
        {
            new AspenOneServices(true).ShowAboutDialog();
            // Single also asserts that exactly one about box is open.
            AspenAboutBox box = Application.OpenForms.OfType<AspenAboutBox>().Single();
            try
            {
                Assert.Equal(AOTApplicationInfo.ApplicationName, box.AppName);
                Assert.Equal(AOTApplicationInfo.InternalVersionString, box.AppVersion);
                Assert.Equal(AOTApplicationInfo.ExternalVersionString, box.ExternalVersion);
                Assert.Equal("2011", box.BeginCopyDate);
                Assert.Equal("2020", box.EndCopyDate);
            }
            finally
            {
                // Closing the box keeps the form out of later OpenForms checks.
                box.Close();
            }
        }
    }
}

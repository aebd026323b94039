/*
 * Prints what AOTApplicationInfo reports about the running application, then exercises its
 * settings-backed recent-files list and the AspenOneServices licence calls. The document name
 * found on the command line feeds both the window title and the recent-files list.
 * ApplicationSettings must be assigned before the recent-files property is read or written,
 * because without the caller's settings it stores nothing. With /about or -about, the about dialog
 * is shown and a message loop keeps it open until it is closed.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using AspenAOTServices;

namespace Example
{
    /// <summary>
    /// The calling program's own settings, which it hands to AOTApplicationInfo.
    /// </summary>
    class ExampleSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Neither setting has a default value, so a getter can return null until something is
        /// stored, and callers guard for that.
        /// </summary>
        [UserScopedSetting]
        public StringCollection MostRecentlyUsedFiles { get { return (StringCollection)this["MostRecentlyUsedFiles"]; } }

        [UserScopedSetting]
        public StringCollection MostRecentlyUsedTemplates { get { return (StringCollection)this["MostRecentlyUsedTemplates"]; } }
    }

    static class Program
    {
        /// <summary>
        /// Usage: Example.exe [/trainer] [/about] [document]
        /// </summary>
        static void Main(string[] args)
        {
            // The document is the last argument, unless that is one of the options.
            string document = args.Length > 0 ? args[args.Length - 1] : null;
            // For example, "-About" trims and lowercases to "about" and is dropped, while "a.sim"
            // stays the document.
            if (document != null && new[] { "trainer", "about" }.Contains(document.TrimStart('/', '-').ToLowerInvariant()))
                document = null;

            Console.WriteLine("Name: " + AOTApplicationInfo.ApplicationNameWithVersion);
            Console.WriteLine("Log name: " + AOTApplicationInfo.AppNameVersionNonDisplay);
            Console.WriteLine("Title: " + AOTApplicationInfo.FormatAppliactionTitle(document));
            Console.WriteLine("Version: " + AOTApplicationInfo.InternalVersionString);
            Console.WriteLine("Entry folder: " + AOTApplicationInfo.EntryDir);
            Console.WriteLine("Simulation folder: " + AOTApplicationInfo.SimulationAppPaths);
            Console.WriteLine("Trainer: " + AOTApplicationInfo.CommandLineHadArg("trainer",
                AOTApplicationInfo.CommandStart.SLASH | AOTApplicationInfo.CommandStart.DASH));

            ExampleSettings settings = new ExampleSettings();
            // This must come before any recent-files access; without it the getter returns null
            // and the setter is ignored.
            AOTApplicationInfo.ApplicationSettings = settings;
            if (document != null)
            {
                StringCollection files = AOTApplicationInfo.MostRecentlyUsedFiles ?? new StringCollection();
                files.Add(document);
                AOTApplicationInfo.MostRecentlyUsedFiles = files;
                // Save writes the user-scoped values, so the list outlasts this run.
                settings.Save();
            }
            StringCollection recent = AOTApplicationInfo.MostRecentlyUsedFiles;
            Console.WriteLine("Recent files: " + (recent == null ? "" : string.Join(", ", recent.Cast<string>())));

            using (AspenOneServices services = new AspenOneServices())
            {
                Console.WriteLine("Initialise: " + services.Initialise());
                Console.WriteLine("Heartbeat: " + services.Heartbeat());

                if (AOTApplicationInfo.CommandLineHadArg("about", AOTApplicationInfo.CommandStart.SLASH | AOTApplicationInfo.CommandStart.DASH))
                {
                    services.ShowAboutDialog();
                    // Application.Run on the newest open form, the about box, keeps the process
                    // alive until the user closes it.
                    Application.Run(Application.OpenForms[Application.OpenForms.Count - 1]);
                }
            }
        }
    }
}

/*
 * Static helpers that report the running application's identity and location. They check
 * command-line switches against Environment.GetCommandLineArgs, compose window titles from fixed
 * name and version strings, and cache the entry assembly's directory in static fields on first
 * read. They also read and write most-recently-used lists through an ApplicationSettingsBase that
 * the host must assign first; until then the getters return null and the setters do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Reflection;
using System.Configuration;
using System.Collections.Specialized;

namespace AspenAOTServices
{

    public sealed class AOTApplicationInfo
    {
        private const string ASPEN_PRODUCT_KEY = "SOFTWARE\\BelneLia\\Setup\\Products";
        private const string ASPEN_PRODUCT_KEY2 = "SOFTWARE\\BelneLia";

        /// <summary>
        /// Filled lazily by EntryDir. A null or empty value makes the next read recompute it.
        /// </summary>
        static string _entryDir = null;
        static string _SimulationAppPaths = null;

        #region Checking CommandLine
        /// <summary>
        /// Flags allow SLASH | DASH (value 3), which matches both prefixed spellings in one call.
        /// </summary>
        [FlagsAttribute]
        public enum CommandStart
        {
            NONE = 0,
            SLASH = 1,
            DASH = 2
        }

        /// <summary>
        /// Wraps the single argument in a list so it follows the same prefix and matching rules as
        /// CommandLineHadAnyArgs.
        /// </summary>
        public static bool CommandLineHadArg(string arg, CommandStart startingType = CommandStart.NONE)
        {
            return CommandLineHadAnyArgs(new List<string>() { arg }, startingType);
        }

        /// <summary>
        /// Builds every accepted spelling of the wanted arguments, then returns true on the first
        /// command-line element that equals any of them, ignoring case. Element 0 of
        /// GetCommandLineArgs is the program itself, so it is compared as well.
        /// </summary>
        public static bool CommandLineHadAnyArgs(List<string> argsWeAreLookingFor, CommandStart startingType = CommandStart.NONE)
        {
            // get the command-line ARG
            string[] args = System.Environment.GetCommandLineArgs();

            List<string> modifiedArgsWeAreLookingFor = new List<string>();

            // Bare names are accepted only for NONE. For example, "help" with SLASH | DASH accepts
            // "/help" and "-HELP" but not "help".
            if (startingType == CommandStart.NONE)
            {
                // add to list as given
                foreach (string originalArg in argsWeAreLookingFor)
                {
                    modifiedArgsWeAreLookingFor.Add(originalArg);
                }
            }
            if (startingType.HasFlag(CommandStart.SLASH))
            {
                // add version of arg with "/" at start.
                foreach (string originalArg in argsWeAreLookingFor)
                {
                    modifiedArgsWeAreLookingFor.Add("/" + originalArg);
                }
            }
            if (startingType.HasFlag(CommandStart.DASH))
            {
                // add version of arg with "-" at start.
                foreach (string originalArg in argsWeAreLookingFor)
                {
                    modifiedArgsWeAreLookingFor.Add("-" + originalArg);
                }
            }

            foreach (string cmdArg in args)
            {
                foreach (string argCheck in modifiedArgsWeAreLookingFor)
                {
                    // An ignoreCase comparison under the invariant culture, so matching does not
                    // change with the user's locale.
                    if (string.Compare(cmdArg, argCheck, true, CultureInfo.InvariantCulture) == 0)
                        return true;
                }
            }

            return false;
        }
        #endregion

        #region Public Name/Title info
        /// <summary>
        /// Name of the application - internal name - probably should not be used
        /// in main.
        /// </summary>
        public static string ApplicationInternalName
        {
            get { return @"Aspen Operator Training"; }
        }

        /// <summary>
        /// Name of the application - used in Splash screen and main window titles 
        /// </summary>
        public static string ApplicationName
        {
            get { return ApplicationInternalName; }
        }

        /// <summary>
        /// Name of the application with version number as string
        /// </summary>
        public static string ApplicationNameWithVersion
        {
            // ApplicationName and ExternalVersionString separated by a single space.
            get { return ApplicationName + " " + ExternalVersionString; }
        }

        /// <summary>
        /// Name of the application as V12 for internal logging display - no-one sees this normally.
        /// </summary>
        public static string AppNameVersionNonDisplay
        {
            get { return @"Aspen Operator Training System " + ExternalVersionString; }
        }

        /// <summary>
        /// Format application title for today's winddow
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string FormatAppliactionTitle(string fileName)
        {
            // A null name gives the placeholder text. Otherwise only the last path segment is
            // kept, so "dir\run.sim" becomes "run.sim" ahead of " - ", the versioned name and a
            // fixed suffix.
            if (fileName != null)
            {
                fileName = Path.GetFileName(fileName);
            }
            else
            {
                fileName = @"<No Document>";
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(@"{0} - {1} - aspenONE", fileName, ApplicationNameWithVersion);
            return sb.ToString();
        }

        /// <summary>
        /// Internal version string - how this really works :-)
        /// </summary>
        public static string InternalVersionString
        {
            get
            {
                // The version of the assembly that contains this class, not of the entry
                // executable, formatted by Version.ToString.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }


        /// <summary>
        /// External version string - the one to display to customer
        /// </summary>
        public static string ExternalVersionString
        {
            // Fixed text, independent of InternalVersionString, so it does not change when the
            // assembly version is bumped.
            get
            {
                return @"V12";
            }
        }

        public static string MajorMinorVersionString
        {
            get
            {
                return @"V12";
            }
        }
        #endregion

        #region Application Paths 
        public static string EntryDir
        {
            get
            {
                // Computed once per process and then served from the static field.
                if (string.IsNullOrEmpty(_entryDir))
                {
                    string fileName = Assembly.GetEntryAssembly().Location;
                    // Keeps everything before the last directory separator of the entry assembly's
                    // full path.
                    _entryDir = fileName.Substring(0, fileName.LastIndexOf(Path.DirectorySeparatorChar));
                }
                return _entryDir;
            }
        }

        /// <summary>
        /// Path to where the simulation application will run from
        /// </summary>
        public static string SimulationAppPaths
        {
            get
            {
                if (string.IsNullOrEmpty(_SimulationAppPaths))
                {
                    // Cached separately from EntryDir, using Path.GetDirectoryName on the same
                    // entry assembly location.
                    _SimulationAppPaths = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
                return _SimulationAppPaths;
            }
        }
        #endregion

        #region MRU lists etc.

        /// <summary>
        /// Must be set by the host before the MRU properties can read or store anything.
        /// </summary>
        public static ApplicationSettingsBase ApplicationSettings { get; set; }

        public static StringCollection MostRecentlyUsedFiles
        {
            get
            {
                // Reading a name the settings class does not define makes the
                // ApplicationSettingsBase indexer throw. A value that is not a StringCollection
                // comes back as null through the as cast.
                if (ApplicationSettings != null)
                    return ApplicationSettings["MostRecentlyUsedFiles"] as StringCollection;
                else
                    return null;
            }
            set
            {
                // Assigning through the indexer changes only the in-memory value; it persists only
                // once Save is called on the settings object.
                if (ApplicationSettings != null)
                {
                    ApplicationSettings["MostRecentlyUsedFiles"] = value;
                }
            }
        }

        public static StringCollection MostRecentlyUsedTemplates
        {
            get
            {
                if (ApplicationSettings != null)
                    return ApplicationSettings["MostRecentlyUsedTemplates"] as StringCollection;
                else
                    return null;
            }
            set
            {
                // Same rules as MostRecentlyUsedFiles: a write is silently dropped while no
                // settings object is assigned.
                if (ApplicationSettings != null)
                {
                    ApplicationSettings["MostRecentlyUsedTemplates"] = value;
                }
            }
        }

        #endregion

    }

}

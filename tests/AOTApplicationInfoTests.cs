/*
 * Checks AOTApplicationInfo's static members, called unqualified through using static. The
 * command-line tests match against the test runner's own arguments, so they rely on it being
 * started with -noappdomain. The recent-files test shows the lists live only in the settings
 * object the caller attaches. ApplicationSettings is static state shared by every test, so it is
 * set back to null afterwards.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using AspenAOTServices;
using Xunit;
using static AspenAOTServices.AOTApplicationInfo;

namespace AspenAOTServices.Tests
{
    public class AOTApplicationInfoTests
    {
        // The README's test command passes -noappdomain to the runner.
        [Fact]
        public void CommandLineFindsAFlagInTheModesItIsGivenIn()
        {
            // Matching ignores case, and DASH mode supplies the leading dash itself.
            Assert.True(CommandLineHadArg("NoAppDomain", CommandStart.DASH));
            Assert.True(CommandLineHadArg("noappdomain", CommandStart.SLASH | CommandStart.DASH));
            // With no mode, the name is compared as given, prefix included.
            Assert.True(CommandLineHadArg("-noappdomain"));
            Assert.True(CommandLineHadAnyArgs(new List<string> { "absent", "noappdomain" }, CommandStart.DASH));
        }

        [Fact]
        public void CommandLineMatchesOnlyWholeArgumentsWithTheirPrefix()
        {
            // Only the modes asked for are tried, so SLASH alone misses the dashed argument.
            Assert.False(CommandLineHadArg("noappdomain", CommandStart.SLASH));
            Assert.False(CommandLineHadArg("noappdomain"));
            // DASH adds its own dash, so this looks for "--noappdomain".
            Assert.False(CommandLineHadArg("-noappdomain", CommandStart.DASH));
            // A leading part of an argument does not match.
            Assert.False(CommandLineHadArg("noapp", CommandStart.DASH));
            Assert.False(CommandLineHadAnyArgs(new List<string> { "absent" }, CommandStart.SLASH | CommandStart.DASH));
        }

        [Fact]
        public void NamesAndTitlesCarryTheExternalVersion()
        {
            Assert.Equal("Aspen Operator Training V12", ApplicationNameWithVersion);
            // Only the file name appears in the title; the runs folder is dropped.
            Assert.Equal("a.sim - Aspen Operator Training V12 - aspenONE", FormatAppliactionTitle(Path.Combine("runs", "a.sim")));
            // A null document shows as <No Document>.
            Assert.Equal("<No Document> - Aspen Operator Training V12 - aspenONE", FormatAppliactionTitle(null));
        }

        [Fact]
        public void PathsNameTheEntryAssemblysFolder()
        {
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Assert.Equal(folder, EntryDir);
            Assert.Equal(folder, SimulationAppPaths);
        }

        class TestSettings : ApplicationSettingsBase
        {
            /// <summary>
            /// These keys must keep their names, because the test reads back through them what
            /// AOTApplicationInfo stored.
            /// </summary>
            [UserScopedSetting]
            public StringCollection MostRecentlyUsedFiles { get { return (StringCollection)this["MostRecentlyUsedFiles"]; } }

            [UserScopedSetting]
            public StringCollection MostRecentlyUsedTemplates { get { return (StringCollection)this["MostRecentlyUsedTemplates"]; } }
        }

        [Fact]
        public void MostRecentlyUsedListsNeedTheCallersSettings()
        {
            // Without attached settings, the setters are ignored and the getters return null.
            ApplicationSettings = null;
            MostRecentlyUsedFiles = new StringCollection { "a.sim" };
            MostRecentlyUsedTemplates = new StringCollection { "t.tpl" };
            Assert.Null(MostRecentlyUsedFiles);
            Assert.Null(MostRecentlyUsedTemplates);

            TestSettings settings = new TestSettings();
            ApplicationSettings = settings;
            StringCollection files = new StringCollection { "a.sim" };
            StringCollection templates = new StringCollection { "t.tpl" };
            MostRecentlyUsedFiles = files;
            MostRecentlyUsedTemplates = templates;
            // Detaching first shows that the values sit in the settings object itself, and
            // Assert.Same shows that the very instances were stored, not copies.
            ApplicationSettings = null;

            Assert.Same(files, settings.MostRecentlyUsedFiles);
            Assert.Same(templates, settings.MostRecentlyUsedTemplates);
            ApplicationSettings = settings;
            Assert.Same(files, MostRecentlyUsedFiles);
            Assert.Same(templates, MostRecentlyUsedTemplates);
            // Reset so that tests running later see no attached settings.
            ApplicationSettings = null;
        }
    }
}

/*
 * Tests the installer's language choice, version comparison, error texts and two page view models
 * by calling each helper directly with fixed inputs and asserting its output. One Machine object
 * answers for the machine's culture, the language prompt and the older library's culture lookup. A
 * test sets what the machine reports and what the user picks, then reads back what the prompt was
 * offered. The WiX string test writes its own .wxl files into a fresh temp folder. No test depends
 * on another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CamtasiaInstallerUI;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Helpers;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.ViewModel;
using DefaultLanguageProvider = CSBA.Localization.DefaultLanguageProvider;
using ICultureRetriever = CSBA.Localization.ICultureRetriever;
using EditionConstantsCS;
using Xunit;

namespace UnitTests.InstallerUI
{
    /// <summary>
    /// The rules the installer's jobs rest on: the language chosen, the version checks and the error texts.
    /// </summary>
    public class InstallerRuleTests
    {
        /// <summary>
        /// Plays all three roles in one object, so the decider can be given the same instance as
        /// its machine-culture source and its language selector, and the tests set its values
        /// directly.
        /// </summary>
        private sealed class Machine : IMachineCultureRetriever, ILanguageSelector, ICultureRetriever
        {
            public CultureInfo Culture { get; set; } = CultureInfo.GetCultureInfo("fr-FR");
            /// <summary>
            /// Holds the default the prompt was shown, so a test can check what the decider
            /// proposed to the user.
            /// </summary>
            public CultureInfo Offered { get; private set; }
            /// <summary>
            /// Returned as the user's pick; setting it to null makes the prompt yield no culture.
            /// </summary>
            public CultureInfo Answer { get; set; }

            public CultureInfo GetLocalMachineCultureInfo() => Culture;

            public CultureInfo PromptForLanguageSelection(CultureInfo defaultCulture)
            {
                Offered = defaultCulture;
                return Answer;
            }
        }

        [Fact]
        public void TheLanguageComesFromTheCommandLineTheInstallationOrTheUser()
        {
            // The decider is expected to turn de-AT into the supported de-DE, not return de-AT;
            // ja-JP is what the user will pick.
            var machine = new Machine { Culture = CultureInfo.GetCultureInfo("de-AT"), Answer = CultureInfo.GetCultureInfo("ja-JP") };
            var decider = new ApplicationCultureDecider(new EditionConstantsWrapper(), new SupportedLanguageProvider(), machine, machine);

            // The first argument wins over the second: esn gives es-ES even though JPN is also
            // passed.
            Assert.Equal("es-ES", decider.DecideApplicationCulture("esn", "JPN", false).Name);
            // An unknown first argument gives null rather than falling through to the second.
            Assert.Null(decider.DecideApplicationCulture("XYZ", "JPN", false));
            // With no first argument the second one decides.
            Assert.Equal("ja-JP", decider.DecideApplicationCulture(null, "JPN", false).Name);
            // With neither given and the third argument true, the machine's de-AT resolves to
            // de-DE.
            Assert.Equal("de-DE", decider.DecideApplicationCulture(null, null, true).Name);
            // With the third argument false the user's Answer wins, and the prompt was offered
            // de-DE, the default derived from the machine.
            Assert.Equal("ja-JP", decider.DecideApplicationCulture(null, null, false).Name);
            Assert.Equal("de-DE", machine.Offered.Name);

            // Korean is not a supported language, and the prompt now returns null.
            machine.Culture = CultureInfo.GetCultureInfo("ko-KR");
            machine.Answer = null;
            // An unsupported machine language falls back to en-US.
            Assert.Equal("en-US", decider.DecideApplicationCulture(null, null, true).Name);
            // The prompt's null comes back as null instead of being replaced by a fallback.
            Assert.Null(decider.DecideApplicationCulture(null, null, false));
        }

        [Fact]
        public void LanguagesAreFoundByNameOrWindowsThreeLetterName()
        {
            var supported = new SupportedLanguageProvider().GetSupportedLanguages();

            // deu is matched as a Windows three-letter language name.
            Assert.Equal("de-DE", supported.GetFromThreeLetterWindowsLanguageName("deu").Name);
            // The lookup also accepts a culture name and ignores case: PT-br finds pt-BR.
            Assert.Equal("pt-BR", supported.GetFromThreeLetterWindowsLanguageName("PT-br").Name);
            // Korean is not in the list, so the answer is null rather than a fallback.
            Assert.Null(supported.GetFromThreeLetterWindowsLanguageName("kor"));
            // A null name throws NullReferenceException instead of returning null.
            Assert.Throws<NullReferenceException>(() => { supported.GetFromThreeLetterWindowsLanguageName(null); });
        }

        [Fact]
        public void OlderSetupsDefaultToTheMachineLanguageOrEnglish()
        {
            // The older CSBA provider has its own supported list, which differs from the one
            // above: it has no Spanish and resolves unknown languages to English instead of null.
            var provider = new DefaultLanguageProvider(new CSBA.Localization.SupportedLanguageProvider());

            // fr-CA maps to the supported culture of the same language, fr-FR.
            Assert.Equal("fr-FR", provider.ResolveFromLocalMachine(new Machine { Culture = CultureInfo.GetCultureInfo("fr-CA") }).Name);
            Assert.Equal("en-US", provider.ResolveFromLocalMachine(new Machine { Culture = CultureInfo.GetCultureInfo("es-ES") }).Name);
            Assert.Equal("zh-CN", provider.ResolveFromThreeLetterWindowsLanguageName("chs").Name);
            // Unlike the lookup above, an unsupported KOR gives en-US, not null.
            Assert.Equal("en-US", provider.ResolveFromThreeLetterWindowsLanguageName("KOR").Name);
            // An empty name throws ArgumentException rather than falling back.
            Assert.Throws<ArgumentException>(() => provider.ResolveFromThreeLetterWindowsLanguageName(""));
        }

        [Fact]
        public void LaunchConditionMessagesAreTranslatedThroughTheEnglishStringsId()
        {
            // A fresh folder per run, so only the two files written below are found.
            var folder = Directory.CreateTempSubdirectory().FullName;
            // Writes one WiX localization file per culture, named Bootstrapper.<culture>.wxl,
            // holding a single string with Id Os; the loader reads them from its WorkingDirectory.
            void Write(string culture, string value) => File.WriteAllText(Path.Combine(folder, $"Bootstrapper.{culture}.wxl"),
                $"<WixLocalization Culture=\"{culture}\" xmlns=\"http://wixtoolset.org/schemas/v4/wxl\"><String Id=\"Os\" Value=\"{value}\" /></WixLocalization>");
            Write("en-US", "Setup needs 64-bit Windows.");
            Write("de-DE", "Setup braucht 64-Bit-Windows.");
            var localizer = new WixStringLocalizer(new WixLocalizationStringsLoader { WorkingDirectory = folder });

            // The English text, matched without regard to case, leads to Id Os, and the German
            // value for that Id is returned.
            Assert.Equal("Setup braucht 64-Bit-Windows.", localizer.Localize("setup needs 64-bit windows.", CultureInfo.GetCultureInfo("de-DE")));
            // Text that matches no English string is returned unchanged.
            Assert.Equal("Other text", localizer.Localize("Other text", CultureInfo.GetCultureInfo("de-DE")));
            // With no ja-JP file present, the English text comes back as given.
            Assert.Equal("Setup needs 64-bit Windows.", localizer.Localize("Setup needs 64-bit Windows.", CultureInfo.GetCultureInfo("ja-JP")));
        }

        [Fact]
        public void TheSameBuildIsBlockedAndOnlyAnOlderVersionIsADowngrade()
        {
            // Missing parts are padded with zeros up to four: 2024.1 becomes 2024.1.0.0.
            Assert.Equal("2024.1.0.0", UpgradeUtil.NormalizeVersion("2024.1"));
            // Empty input gives all zeros.
            Assert.Equal("0.0.0.0", UpgradeUtil.NormalizeVersion(""));
            // Parts beyond the fourth are dropped.
            Assert.Equal("1.2.3.4", UpgradeUtil.NormalizeVersion("1.2.3.4.5"));

            // True here because only the revision differs (100 against 200); identical versions,
            // or a different minor part, give false.
            Assert.True(UpgradeUtil.IsSilentRelease(new Version(24, 1, 0, 100), new Version(24, 1, 0, 200)));
            Assert.False(UpgradeUtil.IsSilentRelease(new Version(24, 1, 0, 100), new Version(24, 1, 0, 100)));
            Assert.False(UpgradeUtil.IsSilentRelease(new Version(24, 1, 0, 100), new Version(24, 2, 0, 100)));
            Assert.True(UpgradeUtil.IsDowngrade(new Version(24, 2, 0, 0), new Version(24, 1, 9, 9)));
            Assert.False(UpgradeUtil.IsDowngrade(new Version(24, 1, 0, 0), new Version(24, 1, 0, 0)));
        }

        [Fact]
        public void ErrorTextsFillTheEnginesArgumentsOrFallBackToItsMessage()
        {
            var retriever = new ErrorMessageRetriever();

            // Code 1311 has its own text, filled from the argument list, so the engine's message
            // is not used.
            Assert.Equal("Error 1311: C:\\setup.cab", retriever.GetErrorMessageForErrorCode(1311, "ignored", new List<string> { "C:\\setup.cab" }));
            // A code without its own text returns the engine's message.
            Assert.Equal("The engine's own text", retriever.GetErrorMessageForErrorCode(1234, "The engine's own text", new List<string>()));
            // An empty engine message for such a code gives Unknown error.
            Assert.Equal("Unknown error", retriever.GetErrorMessageForErrorCode(1234, "", new List<string>()));
        }
    
        [Fact]
        public void ProgressNeverGoesBackUnlessCancellingAndEachStepHasItsText()
        {
            // Built with nulls; only progress and state are exercised.
            var progress = new ProgressViewModel(null, null);

            progress.ExecuteProgressChanged(40);
            // A lower value does not move the bar back: 40 then 20 leaves 40.001, a small step
            // forward.
            progress.ExecuteProgressChanged(20);
            Assert.Equal(40.001, progress.CurrentProgress, 6);
            // Values above 100 are clamped to 100.
            progress.ExecuteProgressChanged(150);
            Assert.Equal(100, progress.CurrentProgress);
            // With UseActualValue set, the value may go back, and -5 is clamped to 0.
            progress.UseActualValue = true;
            progress.ExecuteProgressChanged(-5);
            Assert.Equal(0, progress.CurrentProgress);

            // Every state needs a non-empty display name, so a new enum value without one fails
            // here.
            foreach (var state in Enum.GetValues<ProgressState>())
            {
                progress.ProgressState = state;
                Assert.False(string.IsNullOrEmpty(progress.ProgressStateDisplayName));
            }
        }

        [Fact]
        public void TheRunningPageNamesTheAddInWhenItRunsAndIsToldOfEachDetection()
        {
            // The handler is attached after this first assignment, so only the change below is
            // recorded.
            var running = new CSIsRunningViewModel(null, null) { BlockingApplications = RunningApplication.Editor };
            var editorText = running.CSRunningText;
            var notified = new List<string>();
            running.PropertyChanged += (_, e) => notified.Add(e.PropertyName);

            // Adding the add-in flag must raise PropertyChanged for CSRunningText and change the
            // text.
            running.BlockingApplications = RunningApplication.Editor | RunningApplication.PPTAddin;

            Assert.Contains(nameof(CSIsRunningViewModel.CSRunningText), notified);
            Assert.NotEqual(editorText, running.CSRunningText);
        }
    }
}

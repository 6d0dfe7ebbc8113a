using System.IO;
using Editor;
using WPFCamtasia.Initialization;
using WPFCommonFiles.LoudnessNormalization;
using Xunit;

namespace UnitTests.EditorStart
{
    /// <summary>
    /// The configuration that the engine saves when the editor closes (the main window's SaveConfig),
    /// read again by the engine at the next start.
    /// </summary>
    public class EditorConfigTests
    {
        [Fact]
        public void APreferenceSetBeforeTheEditorClosedIsReadAtTheNextStart()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var engine = new EditorEngine(dataFolder);
            var preference = EditorComposition.CreateContainer(engine.Gates).Resolve<IPreferencesAutoNormalizationModifierViewModel>();
            preference.ShouldApplyNormalization = true;

            engine.SaveConfig();
            var nextStart = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates).Resolve<IPreferencesAutoNormalizationModifierViewModel>();
            nextStart.LoadShouldApplyNormalization();

            Assert.True(nextStart.ShouldApplyNormalization);
        }
    }
}

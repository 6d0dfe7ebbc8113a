/*
 * Tests two parts of the annotation presets: CalloutPresetHelper's mapping of a callout type to
 * the category tab that lists it, and AnnotationsDefaultGenerator's first-start copy of every
 * default callout file. The generator runs against a real EditorEngine on a new random temp path,
 * so its defaults folder holds nothing from earlier runs.
 */
using System.IO;
using System.Linq;
using Editor;
using InteropDependencies.Annotations;
using SystemWrapper.IO;
using WPFCamtasia.Presets;
using WPFCamtasia.ToolPanel.Annotations;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.DataTypes;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class ToolPanelTests
    {
        [Fact]
        public void CalloutTypesAreListedUnderTheirAnnotationsTabAndOnlyNoneIsNoPreset()
        {
            Assert.Equal(CalloutCategory.BlurHighlight, CalloutPresetHelper.CalloutTypeToCategory(CalloutType.Spotlight));
            Assert.Equal(CalloutCategory.KeyboardMouse, CalloutPresetHelper.CalloutTypeToCategory(CalloutType.Key));
            // None belongs to no tab, so it maps to Indeterminate and is the one type that cannot
            // hold a preset.
            Assert.Equal(CalloutCategory.Indeterminate, CalloutPresetHelper.CalloutTypeToCategory(CalloutType.None));
            Assert.False(CalloutPresetHelper.IsPresetableType(CalloutType.None));
            Assert.True(CalloutPresetHelper.IsPresetableType(CalloutType.Text));
        }

        [Fact]
        public void AFreshStartCopiesEveryDefaultCalloutWhereTheAnnotationsToolListsThemAndTheNextStartCopiesNone()
        {
            var programInfo = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).ProgramInfoGate;
            // As the tools' start makes it (PresetableToolDefaultGeneratorsFactory.CreateAnnotationsDefaultGenerator);
            // the other tools' generators write through the editor interop, which carries WPF types.
            var generator = new AnnotationsDefaultGenerator(new DirectoryWrap(), new FileWrap(), programInfo);

            Assert.True(generator.ShouldRestoreAll());
            generator.GenerateDefault();

            // These are the six collections the annotations tool lists, and together they name
            // every default callout file.
            var callouts = AnnotationCollections.ShapesWithText.Concat(AnnotationCollections.ArrowsAndLines).Concat(AnnotationCollections.Shapes)
                .Concat(AnnotationCollections.SketchMotionCallouts).Concat(AnnotationCollections.BlurAndHighlightCallouts).Concat(AnnotationCollections.KeystrokeCallouts);
            // Both sides are sorted, so order is ignored, but a missing, extra or duplicated file
            // still fails.
            Assert.Equal(callouts.Select(c => c.FileName).OrderBy(n => n), Directory.GetFiles(programInfo.GetFolderForDefaultCallouts()).Select(Path.GetFileName).OrderBy(n => n));
            // Writing the defaults is what turns ShouldRestoreAll off, so the next start copies
            // nothing.
            Assert.False(generator.ShouldRestoreAll());
        }
    }
}

using InteropDependencies.Annotations;
using WPFCamtasia.ToolPanel.Annotations;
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
            Assert.Equal(CalloutCategory.Indeterminate, CalloutPresetHelper.CalloutTypeToCategory(CalloutType.None));
            Assert.False(CalloutPresetHelper.IsPresetableType(CalloutType.None));
            Assert.True(CalloutPresetHelper.IsPresetableType(CalloutType.Text));
        }
    }
}

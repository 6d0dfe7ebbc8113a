/*
 * Builds tool panel effect control view models, with one list method per effect group and
 * CreateAnEffect for a single item from effect data.
 */
using System.Collections.Generic;
using InteropDependencies.Effects;
using WPFCommonFiles.Favorites;
using EffectData = WPFCommonFiles.Effects.EffectData;

namespace WPFCamtasia.ToolPanel.Effects
{
    public interface IEffectControlViewModelFactory
    {
        IList<ToolPanelEffectControlViewModel> CreateVisualEffects();
        IList<ToolPanelEffectControlViewModel> CreateAudioEffects();
        IList<ToolPanelEffectControlViewModel> CreateCursorEffects();
        IList<ToolPanelEffectControlViewModel> CreateLeftClickCursorEffects();
        IList<ToolPanelEffectControlViewModel> CreateRightClickCursorEffects();
        IList<ToolPanelEffectControlViewModel> CreateBehaviors();
        IList<ToolPanelEffectControlViewModel> CreateDynamicCaptions();

        /// <summary>
        /// Creates one control. The favorites and tool panel categories say where it belongs, and
        /// the three flags mark user-created items and LUT filters and say whether it should scroll
        /// into view; the first and third match IPresetableItemViewModel's IsUserCreated and
        /// ShouldScrollIntoView.
        /// </summary>
        ToolPanelEffectControlViewModel CreateAnEffect(
            EffectData effectData,
            FavoritesCategoryName favoritesCategory,
            ToolPanelCategory toolPanelCategory,
            bool isUserCreated,
            bool isLutFilter,
            bool shouldScrollIntoView);
    }
}

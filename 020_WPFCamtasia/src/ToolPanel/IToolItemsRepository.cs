/*
 * Loads and serves effect control view models by ToolPanelCategory, with events for changed items
 * and created presets.
 */
using System;
using System.Collections.Generic;
using WPFCamtasia.ToolPanel.Effects;

namespace WPFCamtasia.ToolPanel
{
    public interface IToolItemsRepository
    {
        event EventHandler<ToolItemsChangedEventArgs> ItemsChanged;

        event EventHandler<ToolPresetCreatedEventArgs> PresetCreated;

        void LoadToolPanelItems(ToolPanelCategory toolPanelCategory);
        /// <summary>
        /// Returns an IList for the category passed in.
        /// </summary>
        IList<ToolPanelEffectControlViewModel> GetItemsForCategory(ToolPanelCategory toolPanelCategory);
    }
}

/*
 * Turns the properties of the current selection into quick-property view models and keeps the
 * shared QuickPropertiesViewModel up to date. BuildQuickPropertyViewModels creates one typed view
 * model per recognised property, passing each the context that sends its edits back, then merges
 * them by position into the existing collection. The setter-only properties pass selection state
 * and the formatted header title into the view model. ThumbnailLoaded forwards thumbnail results
 * to every current item.
 */
using System;
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Contexts;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles.Dialogs;
using InteropDependencies.QuickProperties;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Extensibility;
using WPFPropertiesPanel.Extensibility.Contexts;

namespace WPFCamtasia.Features.QuickProperties
{
    public class UpdateQuickPropertiesModule : IUpdateSelectionPropertiesModule, IFeatureModule, IQuickPropertiesModule
    {
        readonly QuickPropertiesViewModel _viewModel;
        readonly IUpdateQuickPropertiesTextContext _updateQuickPropertiesContext;
        readonly IUpdateQuickPropertiesCalloutContext _updateQuickPropertiesCalloutContext;
        readonly IUpdateQuickPropertiesVisualContext _updateQuickPropertiesVisualContext;
        readonly IUpdateQuickPropertiesAudioContext _updateQuickPropertiesAudioContext;
        readonly IRequestThumbnailContext _requestThumbnailContext;
        readonly IRemixCalloutInfoAppContext _remixCalloutInfoAppContext;
        readonly IAvailableFontContext _availableFontContext;
        readonly ICommandHistoryAppContext _commandHistoryAppContext;

        public UpdateQuickPropertiesModule(QuickPropertiesViewModel viewModel, 
            IUpdateQuickPropertiesTextContext updateQuickPropertiesContext,
            IUpdateQuickPropertiesCalloutContext updateQuickPropertiesCalloutContext,
            IUpdateQuickPropertiesVisualContext updateQuickPropertiesVisualContext,
            IUpdateQuickPropertiesAudioContext updateQuickPropertiesAudioContext,
            IRequestThumbnailContext requestThumbnailContext,
            IRemixCalloutInfoAppContext remixCalloutInfoAppContext,
            IAvailableFontContext availableFontContext,
            ICommandHistoryAppContext commandHistoryAppContext)
        {
            // Each required context is checked so a missing one fails at construction rather than
            // on the first edit.
            if (updateQuickPropertiesContext == null)
            {
                throw new ArgumentNullException("updateQuickPropertiesContext");
            }
            if (updateQuickPropertiesCalloutContext == null)
            {
                throw new ArgumentNullException("updateQuickPropertiesCalloutContext");
            }
            if (requestThumbnailContext == null)
            {
                throw new ArgumentNullException("requestThumbnailContext");
            }
            if (updateQuickPropertiesVisualContext == null)
            {
                throw new ArgumentNullException("updateQuickPropertiesVisualContext");
            }
            if (updateQuickPropertiesAudioContext == null)
            {
                throw new ArgumentNullException("updateQuickPropertiesAudioContext");
            }
            if (availableFontContext == null)
            {
                throw new ArgumentNullException("availableFontContext");
            }
            if (commandHistoryAppContext == null)
            {
                throw new ArgumentNullException("commandHistoryAppContext");
            }
            _updateQuickPropertiesContext = updateQuickPropertiesContext;
            _updateQuickPropertiesCalloutContext = updateQuickPropertiesCalloutContext;
            _updateQuickPropertiesVisualContext = updateQuickPropertiesVisualContext;
            _updateQuickPropertiesAudioContext = updateQuickPropertiesAudioContext;
            _viewModel = viewModel;
            _requestThumbnailContext = requestThumbnailContext;
            _remixCalloutInfoAppContext = remixCalloutInfoAppContext;
            _availableFontContext = availableFontContext;
            _commandHistoryAppContext = commandHistoryAppContext;
        }

        public bool MediaWithQuickPropertiesSelected
        {
            set
            {
                _viewModel.MediaWithQuickPropertiesSelected = value;
            }
        }

        public string HeaderText
        {
            set
            {
                // The value is inserted into the resource's format string, and the result becomes
                // the section header title.
                var sectionHeaderTitle = string.Format(Resources.IDS_QuickProperties_SectionHeaderTitle, value);
                _viewModel.SectionHeaderTitle = sectionHeaderTitle;
            }
        }

        public bool MultipleSelected
        {
            set
            {
                _viewModel.MultipleSelected = value;
            }
        }

        public void BuildQuickPropertyViewModels(IEnumerable<BaseQuickProperty> quickProperties)
        {
            var propertyViewModels = new List<BaseQuickPropertyViewModel>();
            // Counts every input property, including unrecognised ones, so Index matches the
            // position in the input. For example, [text, unknown, audio] gives items with indexes
            // 0 and 2 at collection positions 0 and 1.
            var idx = 0;
            foreach (var prop in quickProperties)
            {
                var vm = CreateViewModel(prop, idx++);
                if (vm != null)
                {
                    propertyViewModels.Add(vm);
                }
            }

            // Merging keeps existing objects where possible instead of assigning a new collection.
            UpdateWithExistingViewModels(_viewModel.QuickPropertyViewModels, propertyViewModels);
        }

        /// <summary>
        /// Merges by position. For example, existing [Text, Audio, Visual] and new [Text, Callout]
        /// give minCount 2: position 0 keeps its object and copies values, position 1 is replaced,
        /// and position 2 is removed. Existing [Text] and new [Text, Audio] copy into position 0,
        /// then add Audio.
        /// </summary>
        static void UpdateWithExistingViewModels(System.Collections.ObjectModel.ObservableCollection<BaseQuickPropertyViewModel> existingPropertyViewModels, List<BaseQuickPropertyViewModel> newPropertyViewModels)
        {
            var minCount = Math.Min(newPropertyViewModels.Count, existingPropertyViewModels.Count);
            for (var i = 0; i < minCount; ++i)
            {
                // Only exact type equality counts; a different type replaces the item, which
                // raises a replace notification for that slot.
                if (newPropertyViewModels[i].GetType() != existingPropertyViewModels[i].GetType())
                {
                    existingPropertyViewModels[i] = newPropertyViewModels[i];
                }
                else
                {
                    // CopyProperties casts to its own type, so it runs only when the types match.
                    existingPropertyViewModels[i].CopyProperties(newPropertyViewModels[i]);
                }
                // Every item kept or replaced in the overlap gets PerformUpdates after its values
                // are set.
                existingPropertyViewModels[i].PerformUpdates();
            }
            if (existingPropertyViewModels.Count > newPropertyViewModels.Count)
            {
                while (existingPropertyViewModels.Count > newPropertyViewModels.Count)
                {
                    // Removing at the new count each time drops the surplus items from the first
                    // extra position onward until the counts match.
                    existingPropertyViewModels.RemoveAt(newPropertyViewModels.Count);
                }
            }
            else
            {
                for (var i = existingPropertyViewModels.Count; i < newPropertyViewModels.Count; ++i)
                {
                    existingPropertyViewModels.Add(newPropertyViewModels[i]);
                    // New items added past the old end also get PerformUpdates once they are in
                    // the collection.
                    existingPropertyViewModels[i].PerformUpdates();
                }
            }
        }

        BaseQuickPropertyViewModel CreateViewModel(BaseQuickProperty prop, int index)
        {
            // A new dialog wrapper is made on every call, but only the visual and audio view
            // models receive it.
            var openFileDlgWrapper = new OpenFileDialogWrapper();

            // Property types are tried in order: text, callout, visual, audio; the first match
            // builds the view model.
            var textProp = prop as QuickPropertiesTextProperty;
            if (textProp != null)
            {
                return new QuickPropertiesTextViewModel(_updateQuickPropertiesContext, _commandHistoryAppContext, _availableFontContext, index,
                                        textProp.Label, textProp.Text, textProp.AdvancedTextProperties.Copy());
            }
            var calloutProp = prop as QuickPropertiesCalloutProperty;
            if (calloutProp != null)
            {
                return new QuickPropertiesCalloutViewModel(_updateQuickPropertiesCalloutContext, 
                                        _remixCalloutInfoAppContext, index, calloutProp.Label, calloutProp.Color, calloutProp.Shape);
            }
            var visualProp = prop as QuickPropertiesVisualProperty;
            if (visualProp != null)
            {
                return new QuickPropertiesVisualViewModel(openFileDlgWrapper, _updateQuickPropertiesVisualContext, _requestThumbnailContext, index,
                                        visualProp.Label, visualProp.Filepath, visualProp.Dimensions, visualProp.Online);
            }
            var audioProp = prop as QuickPropertiesAudioProperty;
            if (audioProp != null)
            {
                return new QuickPropertiesAudioViewModel(openFileDlgWrapper, _updateQuickPropertiesAudioContext, index, 
                                        audioProp.Label, audioProp.Filepath, audioProp.Online);
            }
            // Unrecognised property types give null, and BuildQuickPropertyViewModels leaves them
            // out.
            return null;
        }

        public void ThumbnailLoaded(InteropDependencies.Thumbnail.ThumbnailLoadedEventArgs args)
        {
            // Every current item receives the arguments.
            foreach (var vm in _viewModel.QuickPropertyViewModels)
            {
                vm.ThumbnailLoaded(args);
            }
        }
    }
}

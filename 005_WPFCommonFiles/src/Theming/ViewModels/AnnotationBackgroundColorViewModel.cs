/*
 * Keeps a combo box of the selected theme's color resources in step with that theme, and stores
 * the user's pick on the theme as a tag named annotationBackgroundColor. The constructor
 * subscribes to the picker's theme changes. Each theme change or resource modification re-reads
 * the existing tag from the theme, rebuilds AvailableResources and reselects the item that matches
 * the tag. After a resource modification, a tag whose resource is no longer offered is removed.
 * Picking an item replaces the tag, and Dispose detaches both event handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Theming.Model;
using Theming.PickerControl;
using WPFCommonViewModel.ViewModel;

namespace Theming.ViewModels
{
    public class AnnotationBackgroundColorViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Cleared and refilled on every regeneration, so item instances do not survive a rebuild.
        /// </summary>
        public ObservableCollection<ResourceComboBoxItem<Color>> AvailableResources { get; } = new ObservableCollection<ResourceComboBoxItem<Color>>();

        private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;

        /// <summary>
        /// Holds the theme's current annotationBackgroundColor tag, or null when the theme has
        /// none. If GetTags returns null, the previous reference is kept.
        /// </summary>
        private IThemeTag<Color> _annotationBackgroundColorTag;

        /// <summary>
        /// Only one theme is subscribed to ResourceModified at a time, because AssignSelectedTheme
        /// unsubscribes the old theme before switching.
        /// </summary>
        private ITheme _theme;

        public AnnotationBackgroundColorViewModel(IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel)
        {
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _themeManagerThemePickerViewModel.SelectedThemeHasChanged += _themeManagerThemePickerViewModel_SelectedThemeHasChanged;
            // This must run before generation, since every generation step reads _theme.
            AssignSelectedTheme();
            GenerateAnnotationColorBackgroundComboboxItems();
        }

        private void _theme_ResourceModified(object sender, EventArgs e)
        {
            // The list is rebuilt first so that RemoveTagIfNecessary checks the tag against the
            // new resources rather than the stale ones.
            GenerateAnnotationColorBackgroundComboboxItems();

            RemoveTagIfNecessary();
        }

        private void _themeManagerThemePickerViewModel_SelectedThemeHasChanged(object sender, SelectedThemeEventArgs e)
        {
            AssignSelectedTheme();
            GenerateAnnotationColorBackgroundComboboxItems();
        }

        private ResourceComboBoxItem<Color> _selectedResource;
        public ResourceComboBoxItem<Color> SelectedResource
        {
            get => _selectedResource;
            set
            {
                // SetProperty returns true only on an actual change. Setting null clears the
                // selection but leaves the tag on the theme.
                if (SetProperty(ref _selectedResource, value) && _selectedResource != null)
                {
                    if (_annotationBackgroundColorTag != null && _annotationBackgroundColorTag.ReferencedResource == _selectedResource.Resource)
                    {
                        return;//Don't do anything if we are resetting the selected resource; this can happen when the available theme resources change.
                    }

                    // Removing the old tag before adding the new one keeps at most one tag
                    // recorded by this view model on the theme. The returned tag is stored so that
                    // the next pick can remove it.
                    if (_annotationBackgroundColorTag != null)
                    {
                        _theme.RemoveTag(_annotationBackgroundColorTag);
                    }
                    _annotationBackgroundColorTag = _theme.AddTag("annotationBackgroundColor", SelectedResource.Resource);
                }
            }
        }

        public bool IsEnabled
        {
            // This is true once at least one color other than the foreground color has been found.
            // PopulateAvailableResources raises the change notification when it finishes.
            get => AvailableResources.Any();
        }

        private void GenerateAnnotationColorBackgroundComboboxItems()
        {
            // The tag is read first because SetSelectedResource matches items against its
            // referenced resource.
            AssignAnnotationBackgroundColorTag();
            PopulateAvailableResources();
            SetSelectedResource();
        }

        private void AssignAnnotationBackgroundColorTag()
        {
            ICollection<IThemeTag<Color>> colorTags = _theme.GetTags<Color>();
            if (colorTags != null)
            {
                _annotationBackgroundColorTag = colorTags.FirstOrDefault(t => t.Tag == "annotationBackgroundColor");
            }
        }

        private void AssignSelectedTheme()
        {
            if (_theme != null)
            {
                _theme.ResourceModified -= _theme_ResourceModified;
            }
            // Requires the picker to have a selected item whose Theme is not null.
            _theme = _themeManagerThemePickerViewModel.SelectedItem.Theme;
            _theme.ResourceModified += _theme_ResourceModified;
        }

        private void PopulateAvailableResources()
        {
            AvailableResources.Clear();

            var availableResources = _theme.GetResources<Color>();
            if (availableResources == null)
            {
                return;
            }

            // For example, a theme with resources named background-1, accent-2 and custom yields
            // two items, labelled with their localized strings. The name custom has no label, so
            // it is never offered.
            foreach (var label in ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels)
            {
                //The background for the annotation should not have the option of being a color that is already available as a foreground color
                if (label.Value != ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels["foreground-1"])
                {
                    IThemeResource<Color> resource = availableResources.FirstOrDefault(tc => tc.Name == label.Key);
                    if (resource != null)
                    {
                        var colorResource = new ResourceComboBoxItem<Color>
                        {
                            StringVal = label.Value,
                            Resource = resource
                        };
                        AvailableResources.Add(colorResource);
                    }
                }
            }

            OnPropertyChanged(nameof(IsEnabled));
        }

        private void SetSelectedResource()
        {
            // An empty list, a missing tag or a tag without a referenced resource all clear the
            // selection.
            if (!AvailableResources.Any() || (_annotationBackgroundColorTag == null || _annotationBackgroundColorTag.ReferencedResource == null))
            {
                SelectedResource = null;
                return;
            }

            // Both operands are interface types, so == compares by reference.
            ResourceComboBoxItem<Color> resourceComboBoxItem = AvailableResources.FirstOrDefault(acr => acr.Resource == _annotationBackgroundColorTag.ReferencedResource);
            if (resourceComboBoxItem != null)
            {
                SelectedResource = resourceComboBoxItem;
            }
            else
            {
                // The tag points at a resource that is not offered, such as the foreground color.
                // The selection is cleared, but the tag is kept here.
                SelectedResource = null;
            }
        }

        private void RemoveTagIfNecessary()
        {
            // This runs only after a resource modification. If the tag references accent-1 and
            // that resource is gone from the rebuilt list, the tag is removed from the theme.
            if (_annotationBackgroundColorTag != null && AvailableResources.FirstOrDefault(acr => acr.Resource == _annotationBackgroundColorTag.ReferencedResource) == null)
            {
                _theme.RemoveTag(_annotationBackgroundColorTag);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from the picker and from the current theme so that neither calls back
                // into this instance after disposal.
                _themeManagerThemePickerViewModel.SelectedThemeHasChanged -= _themeManagerThemePickerViewModel_SelectedThemeHasChanged;
                _theme.ResourceModified -= _theme_ResourceModified;
            }
        }
    }
}

/*
 * Wraps one named theme color for editing: it holds the injected theme, an optional color resource
 * and a color generator, and keeps the resource in step with the Color property. The add command
 * generates a color and creates the resource. Editing Color replaces the resource with the theme's
 * updated one. The remove command deletes the resource and clears it, and HasColor reports the
 * change to bindings.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Helper;
using Theming.Model;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Theming.ViewModels
{
    public class ThemeColorViewModel : ViewModelBase
    {
        private readonly ITheme _theme;
        private readonly IColorGenerator _colorGenerator;

        private string _label = string.Empty;
        private Color _color;
        private ICommand _removeColorCommand;
        private ICommand _addColorCommand;

        public string Name { get; }
        public IThemeResource<Color> ThemeResource { get; private set; }
        
        public ThemeColorViewModel(string name, ITheme theme, IThemeResource<Color> themeResource, IColorGenerator colorGenerator)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            _theme = theme ?? throw new ArgumentNullException(nameof(theme));
            ThemeResource = themeResource;
            _colorGenerator = colorGenerator ?? throw new ArgumentNullException(nameof(colorGenerator));
        }

        public string Label
        {
            get => _label;
            set => SetProperty(ref _label, value);
        }

        public Color Color
        {
            get => _color;
            set
            {
                // Edits are ignored while no resource exists, and an unchanged value skips the
                // update; the resource is looked up by its current name and replaced by whatever
                // the theme returns.
                if (HasColor && SetProperty(ref _color, value))
                {
                    ThemeResource = _theme.UpdateResource(_color, ThemeResource.Name);
                }
            }
        }

        public bool HasColor => ThemeResource != null;

        public ICommand RemoveColorCommand => _removeColorCommand ?? (_removeColorCommand = new RelayCommand(RemoveColor, () => true));

        private void RemoveColor()
        {
            _theme.RemoveResource(ThemeResource);
            ThemeResource = null;
            OnPropertyChanged(nameof(HasColor));
        }
        
        public ICommand AddColorCommand => _addColorCommand ?? (_addColorCommand = new RelayCommand(AddColor));

        private void AddColor()
        {
            var color = _colorGenerator.GenerateColor();
            // The resource must be assigned before Color, because the Color setter does nothing
            // while HasColor is false.
            ThemeResource = _theme.AddResource(color, Name);
            Color = color;
            OnPropertyChanged(nameof(HasColor));
        }
    }
}

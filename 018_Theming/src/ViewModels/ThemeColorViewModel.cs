/*
 * View model for a single named theme color slot, which may be empty. Adding generates a color and
 * stores it as a theme resource under the slot name. Editing replaces that resource through the
 * theme, and removing deletes it. HasColor reflects whether a resource is currently held.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Model;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Theming.ViewModels
{
    public class ThemeColorViewModel : ViewModelBase
    {
        private readonly ITheme _theme;
        private IThemeResource<Color> _themeResource;
        private readonly IColorGenerator _colorGenerator;
        private Color _color;
        private ICommand _removeColorCommand;
        private ICommand _addColorCommand;
        public string Name { get; }
        public IThemeResource<Color> ThemeResource => _themeResource;

        private string _label = string.Empty;
        public ThemeColorViewModel(string name, ITheme theme, IThemeResource<Color> themeResource, IColorGenerator colorGenerator)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            _theme = theme ?? throw new ArgumentNullException(nameof(theme));
            _themeResource = themeResource;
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
                // Edits are ignored while no resource is held. When the value actually changes,
                // the theme returns an updated resource, which replaces the stored one so that
                // later updates and removal target it.
                if (HasColor)
                    if (SetProperty(ref _color, value))
                        _themeResource = _theme.UpdateResource(_color, _themeResource.Name);
            }
        }

        public bool HasColor => ThemeResource != null;

        public ICommand RemoveColorCommand => _removeColorCommand ?? (_removeColorCommand = new RelayCommand(RemoveColor, () => true)); 

        private void RemoveColor()
        {
            _theme.RemoveResource(_themeResource);
            _themeResource = null;
            OnPropertyChanged(nameof(HasColor));
        }

        public ICommand AddColorCommand => _addColorCommand ?? (_addColorCommand = new RelayCommand(AddColor));

        /// <summary>
        /// The resource is assigned before Color is set, so HasColor is already true and the setter
        /// pushes the value. If the generated color equals the previous value, SetProperty reports
        /// no change and the freshly added resource stays as it is.
        /// </summary>
        private void AddColor()
        {
            var color = _colorGenerator.GenerateColor();
            _themeResource = _theme.AddResource<Color>(color,Name);
            Color = color;
            OnPropertyChanged(nameof(HasColor));
        }
    }
}

/*
 * Defines an app context carrying one color picker state view model, with an implementation that
 * takes it through the constructor and rejects null.
 */
using System;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.ViewModel;

namespace WPFCommonFiles.Extensibility.Contexts {
    public interface IColorPickerStateViewModelProviderAppContext : IAppContext {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }
    }

    public class ColorPickerStateViewModelProviderAppContext : IColorPickerStateViewModelProviderAppContext {
        /// <summary>
        /// Assigned only in the constructor after the null check, so it is never null once an
        /// instance exists.
        /// </summary>
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }

        public ColorPickerStateViewModelProviderAppContext(IColorPickerStateViewModel colorPickerStateViewModel) {
            if (colorPickerStateViewModel == null) {
                throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            }

            ColorPickerStateViewModel = colorPickerStateViewModel;
        }
    }
}

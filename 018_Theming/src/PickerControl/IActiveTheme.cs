/*
 * Shared holder of the current theme with a change event.
 */
using System;
using WPFCommonViewModel.ViewModel;
using Theming.Model;

namespace Theming.PickerControl
{
    public interface IActiveTheme
    {
        ITheme ActiveTheme { get; set; }
        event EventHandler ActiveThemeHasChanged;
    }
}

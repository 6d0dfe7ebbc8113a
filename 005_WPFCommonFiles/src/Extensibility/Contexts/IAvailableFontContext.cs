/*
 * App context contract that supplies the available font families, as header separator items, and
 * the available font style combo box items.
 */
using System.Collections.Generic;
using WPFCommonFiles.CustomControls;
using WPFCommonControls.ViewModels;
using ObsaDex.ExtensibilityFramework;
using HeaderSeparatorItemBase = WPFCommonControls.ViewModels.HeaderSeparatorItemBase;

namespace WPFCommonFiles.Extensibility.Contexts
{
    public interface IAvailableFontContext : IAppContext
    {
        IEnumerable<HeaderSeparatorItemBase> GetAvailableFontFamilies();

        IEnumerable<FontStyleComboxItem> GetAvailableFontStyles();
    }
}

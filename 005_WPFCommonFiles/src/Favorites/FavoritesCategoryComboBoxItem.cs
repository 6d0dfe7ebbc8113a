/*
 * Combo box item that carries the favorites category it stands for.
 */
using WPFCommonControls.ViewModels;

namespace WPFCommonFiles.Favorites
{
    public class FavoritesCategoryComboBoxItem : HeaderSeparatorItemBase
    {
        public FavoritesCategoryName Category { get; set; }
    }
}

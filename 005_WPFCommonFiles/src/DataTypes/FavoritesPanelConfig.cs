/*
 * Holds a single settable integer, FavoritesCategory, for configuring a favorites panel.
 */
namespace WPFCommonFiles.DataTypes;

public class FavoritesPanelConfig
{
    public int FavoritesCategory { get; set; }
}

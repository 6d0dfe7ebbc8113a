/*
 * Event data giving the action, category and item id of one favorites change.
 */
using System;

namespace WPFCommonFiles.Favorites
{
    public class FavoritesDataChangedEventArgs : EventArgs
    {
        public FavoritesDataChangedAction Action { get; set; }
        public FavoritesCategoryName Category { get; set; }
        public string ItemId { get; set; }
    }
}

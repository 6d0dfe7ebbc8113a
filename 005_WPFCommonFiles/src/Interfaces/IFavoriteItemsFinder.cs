using System;
using WPFCommonFiles.Favorites;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// This will find an item defined by id with the specific category.
	/// </summary>
	public interface IFavoriteItemsFinder {
		/// <summary>
		/// Given an item's id this will find the object in the relavent collection.
		/// </summary>
		IFavoriteable FindItem(string id);

		/// <summary>
		/// This will return what type of favorite category that it belongs to.
		/// </summary>
		FavoritesCategoryName Category { get; }

		/// <summary>
		/// Called when the items are loaded
		/// </summary>
		event EventHandler ItemsLoaded;
	}
}

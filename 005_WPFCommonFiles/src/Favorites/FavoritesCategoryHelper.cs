/*
 * Maps effect category keys to favorites categories. Click and cursor effect keys both map to
 * CursorEffect, and any unlisted key, including null, gives None.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Favorites
{
    public static class FavoritesCategoryHelper
    {
        public static FavoritesCategoryName FavoritesCategoryNameFromEffectCategory(string effectCategory)
        {
            // The match is exact and case-sensitive, so "CategoryVisualEffects" falls through to
            // None.
            switch (effectCategory)
            {
                case "categoryVisualEffects":
                    return FavoritesCategoryName.VisualEffect;
                case "categoryCursorEffects":
                    return FavoritesCategoryName.CursorEffect;
                case "categoryClickEffects":
                    return FavoritesCategoryName.CursorEffect;
                case "categoryAudioEffects":
                    return FavoritesCategoryName.AudioEffect;
                case "categoryBehaviors":
                    return FavoritesCategoryName.Behavior;
                case "caption":
                    return FavoritesCategoryName.DynamicCaption;
                default:
                    return FavoritesCategoryName.None;
            }
        }
    }
}

/*
 * Builds favorite id strings for each kind of item. Callouts use a filename with an optional theme
 * id, and transitions use an internal name. Animations use a canned type, and effects use their
 * data plus the user-created and LUT flags.
 */
using InteropDependencies.Animations;
using InteropDependencies.Effects;
using EffectData = WPFCommonFiles.Effects.EffectData;

// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    public interface IFavoritesIdGenerator
    {
        string CreateCalloutFavoriteId(string filename);
        string CreateCalloutFavoriteId(string filename, string themeId);
        string CreateTransitionFavoriteId(string internalName);
        string CreateAnimationFavoriteId(CannedAnimationType type);
        string CreateEffectFavoriteId(EffectData effectData, bool isUserCreated, bool isLutFilter);
    }
}

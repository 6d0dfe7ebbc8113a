/*
 * Builds the string ids used to store favorites for callouts, transitions, animations and effects.
 * Each id is derived from names or paths the caller passes in.
 */
using InteropDependencies.Animations;
using InteropDependencies.Effects;
using System.IO;
using NeverTranslateNS;
using EffectData = WPFCommonFiles.Effects.EffectData;

namespace WPFCommonFiles.Favorites
{
    public class FavoritesIdGenerator : IFavoritesIdGenerator
    {
        public string CreateCalloutFavoriteId(string filename)
        {
            return CreateCalloutFavoriteId(filename, string.Empty);
        }

        public string CreateCalloutFavoriteId(string filename, string themeId)
        {
            // Plain concatenation with no separator: "arrow" and "blue" give "arrowblue". The
            // one-argument overload gives the file name alone.
            return filename + themeId;
        }

        public string CreateTransitionFavoriteId(string internalName)
        {
            return internalName;
        }

        public string CreateAnimationFavoriteId(CannedAnimationType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// The user-created flag is checked first, so it wins over the LUT flag. Both path-based
        /// ids use the name of the folder holding the file, e.g. C:\fx\Glow\a.json gives Glow, or
        /// LUT Glow for a LUT.
        /// </summary>
        public string CreateEffectFavoriteId(EffectData effectData, bool isUserCreated,bool isLutFilter)
        {
            var id = "";

            if (isUserCreated)
            {
                id = Path.GetFileName(Path.GetDirectoryName(effectData.FilePath));
            }
            else
            {
                if (isLutFilter)
                {
                    id = string.Format("LUT {0}".NeverTranslate(), Path.GetFileName(Path.GetDirectoryName(effectData.FilePath)));
                }
                else
                {
                    id = effectData.EffectDef.ModelName;
                }
            }

            return id;
        }
    }
}

/*
 * Maps background file names to a display category and a position within that category, so
 * background files can be filtered to a known set and put in order. Callers may pass a bare file
 * name or a full path. Both public lookups reduce it to a lowercase base name through the same key
 * function, so a directory, an extension or letter case never changes the match. The table is a
 * static dictionary filled once at type initialization, and nothing in this class writes to it
 * afterwards.
 */
using System.IO;

namespace WPFCommonFiles.Bridge
{
    public static class BridgeBackgroundFileMap
    {
        /// <summary>
        /// Order returned for names that are not in the table. It is larger than every order listed
        /// below, where the highest value is 26.
        /// </summary>
        public const int UnknownOrder = 9999;

        /// <summary>
        /// Keyed by lowercase base file name and compared case-insensitively. Order restarts at 1
        /// in each category, so an order is unique only together with its category. Entries are set
        /// through the index initializer, which calls the indexer setter, so a repeated key would
        /// silently replace the earlier pair instead of failing at startup.
        /// </summary>
        private static readonly Dictionary<string, (BridgeBackgroundCategory Category, int Order)> BackgroundMap =
            new(StringComparer.OrdinalIgnoreCase)
            {
                ["cooltonesshifting"] = (BridgeBackgroundCategory.Gradients, 1),
                ["oceandepths"] = (BridgeBackgroundCategory.Gradients, 2),
                ["purplefrostgradient"] = (BridgeBackgroundCategory.Gradients, 3),
                ["bluesteelgradient"] = (BridgeBackgroundCategory.Gradients, 4),
                ["bluelavendergradient"] = (BridgeBackgroundCategory.Gradients, 5),
                ["wintermorning"] = (BridgeBackgroundCategory.Gradients, 6),
                ["bluetangradient"] = (BridgeBackgroundCategory.Gradients, 7),
                ["brightgradient"] = (BridgeBackgroundCategory.Gradients, 8),
                ["tanpeachgradient"] = (BridgeBackgroundCategory.Gradients, 9),
                ["seaside"] = (BridgeBackgroundCategory.Gradients, 10),
                ["vacationoceangradient"] = (BridgeBackgroundCategory.Gradients, 11),
                ["sweettreat"] = (BridgeBackgroundCategory.Gradients, 12),
                ["sunsetblush"] = (BridgeBackgroundCategory.Gradients, 13),
                ["juicy"] = (BridgeBackgroundCategory.Gradients, 14),
                ["rose"] = (BridgeBackgroundCategory.Gradients, 15),
                ["bifrost"] = (BridgeBackgroundCategory.Gradients, 16),
                ["watermelongradient"] = (BridgeBackgroundCategory.Gradients, 17),
                ["auroragradient"] = (BridgeBackgroundCategory.Gradients, 18),
                ["darkbluepurplegradient"] = (BridgeBackgroundCategory.Gradients, 19),
                ["risingsungradient"] = (BridgeBackgroundCategory.Gradients, 20),
                ["shadowandfire"] = (BridgeBackgroundCategory.Gradients, 21),
                ["reddarkbluegradient"] = (BridgeBackgroundCategory.Gradients, 22),
                ["steel"] = (BridgeBackgroundCategory.Gradients, 23),
                ["pewter"] = (BridgeBackgroundCategory.Gradients, 24),
                ["darkbluegreengradient"] = (BridgeBackgroundCategory.Gradients, 25),
                ["darkblackgradient"] = (BridgeBackgroundCategory.Gradients, 26),
                
                ["sprinkles"] = (BridgeBackgroundCategory.Particles, 1),
                ["dustmotes"] = (BridgeBackgroundCategory.Particles, 2),
                ["magicpotion"] = (BridgeBackgroundCategory.Particles, 3),
                ["mindblown"] = (BridgeBackgroundCategory.Particles, 4),
                ["bodacious"] = (BridgeBackgroundCategory.Particles, 5),
                ["galaxyexploration"] = (BridgeBackgroundCategory.Particles, 6),
                ["golddust"] = (BridgeBackgroundCategory.Particles, 7),
                ["rainbowdots"] = (BridgeBackgroundCategory.Particles, 8),
                ["starfield"] = (BridgeBackgroundCategory.Particles, 9),

                ["dotgrid"] = (BridgeBackgroundCategory.Patterns, 1),
                ["cloudtwist"] = (BridgeBackgroundCategory.Patterns, 2),
                ["dots"] = (BridgeBackgroundCategory.Patterns, 3),
                ["circulardots"] = (BridgeBackgroundCategory.Patterns, 4),
                ["dotgridwaves"] = (BridgeBackgroundCategory.Patterns, 5),
                ["tablecloth"] = (BridgeBackgroundCategory.Patterns, 6),
                ["poparthalftonedots"] = (BridgeBackgroundCategory.Patterns, 7),
                ["scallopedwaves"] = (BridgeBackgroundCategory.Patterns, 8),
                ["floatinghearts16bit"] = (BridgeBackgroundCategory.Patterns, 9),
                ["basketweave"] = (BridgeBackgroundCategory.Patterns, 10),
                ["champagnepinstripes"] = (BridgeBackgroundCategory.Patterns, 11),
                ["graypinstripes"] = (BridgeBackgroundCategory.Patterns, 12),
                ["steeldiagonallines"] = (BridgeBackgroundCategory.Patterns, 13),
                ["darkdottedbox"] = (BridgeBackgroundCategory.Patterns, 14),
                ["retrogrid"] = (BridgeBackgroundCategory.Patterns, 15),

                ["stucco"] = (BridgeBackgroundCategory.Textures, 1),
                ["gentlebars"] = (BridgeBackgroundCategory.Textures, 2),
                ["dotgridoverlap"] = (BridgeBackgroundCategory.Textures, 3),
                ["iridescent"] = (BridgeBackgroundCategory.Textures, 4),
                ["holographic"] = (BridgeBackgroundCategory.Textures, 5),
                ["waterripple"] = (BridgeBackgroundCategory.Textures, 6),
                ["intersectingarcs"] = (BridgeBackgroundCategory.Textures, 7),
            };

        /// <summary>
        /// Strips any directory and the last extension, then lowercases what is left. For example,
        /// a path ending in \backgrounds\OceanDepths.tscshadervid becomes oceandepths.
        /// </summary>
        private static string FilenameToKey(string filename)
        {
            return Path.GetFileNameWithoutExtension(filename).ToLowerInvariant();
        }

        /// <summary>
        /// True only when the reduced name is a table key. Files that return false are dropped from
        /// the background list before sorting.
        /// </summary>
        public static bool IsBackgoundInMap(string filename)
        {
            string key = FilenameToKey(filename);
            return BackgroundMap.ContainsKey(key);
        }

        /// <summary>
        /// Returns the stored pair for a known name, or (Unknown, UnknownOrder) otherwise. For
        /// example, OceanDepths.tscshadervid gives (Gradients, 2) and Foo.tscshadervid gives
        /// (Unknown, 9999).
        /// </summary>
        public static (BridgeBackgroundCategory Category, int Order) LookupBackground(string filename)
        {
            string key = FilenameToKey(filename);
            if (BackgroundMap.TryGetValue(key, out var value))
            {
                return value;
            }

            // Return a "not found" sentinel
            return (BridgeBackgroundCategory.Unknown, UnknownOrder);
        }
    }
}

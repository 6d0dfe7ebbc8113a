/*
 * Maps seven culture names to short metadata prefixes, each of which ends in a colon. The keys are
 * full culture names such as "de-DE", so a neutral culture name or any culture not listed has no
 * entry.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public static class SupportedDeviceFrameLanguages
    {
        private const string englishCulturePrefix = @"en-US";
        private const string germanCulturePrefix = @"de-DE";
        private const string japaneseCulturePrefix = @"ja-JP";
        private const string frenchCulturePrefix = @"fr-FR";
        private const string chineseCulturePrefix = @"zh-CN";
        private const string spanishCulturePrefix = @"es-ES";
        private const string portugueseCulturePrefix = @"pt-BR";

        private const string englishMetadataPrefix = @"ENU:";
        private const string germanMetadataPrefix = @"DEU:";
        private const string japaneseMetadataPrefix = @"JPN:";
        private const string frenchMetadataPrefix = @"FRA:";
        private const string chineseMetaDataPrefix = @"CHS:";
        private const string spanishMetaDataPrefix = @"ESN:";
        private const string portugueseMetaDataPrefix = @"PTB:";

        /// <summary>
        /// The dictionary uses the default ordinal, case-sensitive comparer, so "en-us" finds
        /// nothing, and the indexer throws KeyNotFoundException for a missing key where TryGetValue
        /// does not. The getter stops the dictionary being replaced but not having its entries
        /// changed, so every caller shares one mutable instance.
        /// </summary>
        public static Dictionary<string, string> CulturePrefixToMetadataPrefixDictionary { get; } = new Dictionary<string, string>
        {
            { englishCulturePrefix, englishMetadataPrefix },
            { germanCulturePrefix, germanMetadataPrefix },
            { japaneseCulturePrefix, japaneseMetadataPrefix },
            { frenchCulturePrefix, frenchMetadataPrefix },
            { chineseCulturePrefix, chineseMetaDataPrefix},
            { spanishCulturePrefix, spanishMetaDataPrefix },
            { portugueseCulturePrefix, portugueseMetaDataPrefix }
        };
    }
}

/*
 * Holds one fixed table that maps each three-part version key to a four-part version value, both
 * parsed from strings passed through NeverTranslateClass.NeverTranslate. Several keys share a
 * value; for example, 21.0.1 through 21.0.3 all map to 28.0.2.0.
 */
using NeverTranslateNS;
using System;
using System.Collections.Generic;

namespace IdentityIntegration
{
    public static class IdentityProductHistory
    {
        public static Dictionary<Version, Version> ProductHistory { get; } = new Dictionary<Version, Version>
        {
            { new Version(NeverTranslateClass.NeverTranslate("21.0.0")), new Version(NeverTranslateClass.NeverTranslate("28.0.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("21.0.1")), new Version(NeverTranslateClass.NeverTranslate("28.0.2.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("21.0.2")), new Version(NeverTranslateClass.NeverTranslate("28.0.2.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("21.0.3")), new Version(NeverTranslateClass.NeverTranslate("28.0.2.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("21.0.4")), new Version(NeverTranslateClass.NeverTranslate("30.0.1.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("21.0.5")), new Version(NeverTranslateClass.NeverTranslate("30.0.1.0")) }
        };
    }
}

/*
 * Prism event with no payload, published after LUT user data is migrated.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.LUTs
{
    [ExcludeFromCodeCoverage]
    public class LUTsMigrated : PubSubEvent
    {
    }
}

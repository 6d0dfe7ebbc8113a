/*
 * A Prism pub-sub event that publishes a single string payload.
 */
using Prism.Events;

namespace WPFCommonFiles.Events
{
    public class ImportedZippedProjectEvent : PubSubEvent<string>
    {

    }
}

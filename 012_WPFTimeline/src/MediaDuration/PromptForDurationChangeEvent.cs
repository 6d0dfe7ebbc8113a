/*
 * Prism pub-sub event carrying the DurationChangeInfo entries published before a duration change.
 */
using Prism.Events;
using System.Collections.Generic;

namespace WPFTimeline.MediaDuration
{
    public class PromptForDurationChangeEvent : PubSubEvent<IEnumerable<DurationChangeInfo>>
    {
        public PromptForDurationChangeEvent()
        {
        }
    }
}

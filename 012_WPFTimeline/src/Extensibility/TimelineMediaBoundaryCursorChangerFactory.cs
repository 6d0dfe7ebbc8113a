/*
 * Hands out cursor changers for media edges, each built around the single extend-frame rule given
 * at construction, so cursor feedback and the edge modifier can share one rule instance.
 */
using System;
using WPFTimeline.AttachedBehaviors;

namespace WPFTimeline.Extensibility
{
    /// <summary>
    /// This manages the TimelineMediaBoundaryCursorChanger for showing the extend frame cursor.
    /// </summary>
    public class TimelineMediaBoundaryCursorChangerFactory : ITimelineMediaBoundaryCursorChangerFactoryModule
    {
        private readonly IExtendFrameRule _shouldExtendMedia;

        public TimelineMediaBoundaryCursorChangerFactory(IExtendFrameRule shouldExtendMedia)
        {
            // A null rule fails here, when the factory is built, rather than when a cursor changer
            // is created.
            _shouldExtendMedia = shouldExtendMedia ?? throw new ArgumentNullException("shouldExtendMedia");
        }

        /// <inheritdoc />
        public ITimelineMediaBoundaryCursorChanger CreateCursorChanger()
        {
            return new TimelineMediaBoundaryCursorChanger(_shouldExtendMedia);
        }
    }
}

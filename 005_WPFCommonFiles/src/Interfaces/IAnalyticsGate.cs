using CamtasiaGeneration.Analytics;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using CannedAnimationType = InteropDependencies.Animations.CannedAnimationType;
using CalloutType = InteropDependencies.Annotations.CalloutType;

namespace WPFCommonFiles.Interfaces
{
    public interface IAnalyticsGate
    {
        /// <summary>
        /// Track only category and event
        /// </summary>
        /// <param name="analyticsCategory"></param>
        /// <param name="analyticsEvent"></param>
        void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent);

        /// <summary>
        /// Track category, event and the value
        /// </summary>
        /// <param name="analyticsCategory"></param>
        /// <param name="analyticsEvent"></param>
        /// <param name="value"></param>
        void TrackWithValue(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent, double value);

        /// <summary>
        /// adds the effect to the analytics
        /// </summary>
        /// <param name="effectType"></param>
        void TrackAddedEffect(EffectType effectType);

        /// <summary>
        /// adds the animation to the analytics
        /// </summary>
        /// <param name="cannedAnimationType"></param>
        void TrackAddedAnimation(CannedAnimationType cannedAnimationType);

        /// <summary>
        /// adds the annotation callout to the analytics using the analytic event
        /// </summary>
        /// <param name="calloutType"></param>
        void TrackAddedAnnotation(CalloutType calloutType);

        /// <summary>
        /// Checks the proper media types and creates proper analytics events.
        /// </summary>
        /// <param name="addedMedia"></param>
        void TrackAddedMediaToTimeline(IEnumerable<ObjectId> addedMedia);
    }
}

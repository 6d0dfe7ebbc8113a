using System;
using WPFCommonFiles.DataTypes;
using InteropDependencies;
using AnimationType = InteropDependencies.Animations.AnimationType;
using InterpolaterType = InteropDependencies.Animations.InterpolaterType;
namespace WPFCommonFiles
{
    /// <summary>
    /// Describes an animation event; which ids are filled depends on whether the animation targets
    /// media, an annotation or an effect.
    /// </summary>
    public class AnimationEventArgs : EventArgs
    {
        /// <summary>
        /// A reference to the Track Id the animation is associated with.
        /// </summary>

        public ObjectId TrackId {get; set;}

        /// <summary>
        /// A reference to the Media the animation is linked to.
        /// This may be an ObjectId.Null for annotations and effects.
        /// </summary>
        public ObjectId MediaId
        {
            get;
            set;
        }

        /// <summary>
        /// A reference to an annotation or effect.  If animation an effect,
        /// this may be an ObjectId.Null.
        /// </summary>
        public ObjectId AnimationId
        {
            get;
            set;
        }

        /// <summary>
        /// Interpolation, end, duration and animation type describe the animation itself;
        /// EventAction says what happened to it.
        /// </summary>
        public InterpolaterType InterpolaterType
        {
            get;
            set;
        }

        /// <summary>
        /// End and duration are parametric values, unlike the long tick times used by other
        /// timeline args.
        /// </summary>
        public double ParametricEnd
        {
            get;
            set;
        }

        public double ParametricDuration
        {
            get;
            set;
        }

        public AnimationType AnimationType
        {
            get;
            set;
        }

        public AnimationEventAction EventAction
        {
            get;
            set;
        }
    }
}

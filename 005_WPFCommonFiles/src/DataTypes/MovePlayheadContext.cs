/*
 * Describes what a playhead move targets. It pairs an enum of target kinds, which has explicit
 * values, with a mutable class holding one kind plus keyframe and media object ids.
 */
using System.Diagnostics.CodeAnalysis;
using InteropDependencies;

namespace WPFCommonFiles.DataTypes
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum MovePlayheadContextType
    {
        // Do not reorder, other teams are reliant upon these values
        MovePlayheadInvalid = -1,
        /// <summary>
        /// The real kinds run from 0 to 9, after Invalid at -1.
        /// </summary>
        MovePlayheadMedia = 0,
        MovePlayheadCallout = 1,
        MovePlayheadTransition = 2,
        MovePlayheadCaption = 3,
        MovePlayheadMarker = 4,
        MovePlayheadVisualKeyframe = 5,
        MovePlayheadImage = 6,
        MovePlayheadQuiz = 7,
        MovePlayheadExtendFrame = 8,
        MovePlayheadEffect = 9
    }

    public class MovePlayheadContext
    {
        public MovePlayheadContextType ContextType { get; set; }
        public ObjectId KeyframeId { get; set; }
        public ObjectId MediaId { get; set; }
    }
}

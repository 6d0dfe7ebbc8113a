/*
 * Reports one keyframe's selection state by its id and animation type;
 * ParameterSelectionChangedEventArgs holds sequences of these for the keyframes selected and
 * deselected.
 */
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using AnimationType = InteropDependencies.Animations.AnimationType;

namespace WPFCommonFiles
{
    public class KeyframeSelectionChangedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
        public AnimationType AnimationType { get; set; }
        public bool IsSelected { get; set; }
    }
}

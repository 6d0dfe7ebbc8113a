/*
 * Callback to a host when a child keyframe's time changes, identified by keyframe id and animation
 * type.
 */
using InteropDependencies;
using InteropDependencies.Animations;

namespace WPFTimeline.Interfaces;

public interface IKeyframeHost
{
	void OnChildKeyframeTimeChanged(ObjectId keyframeId, AnimationType keyframeType);
}

/*
 * Builds a marker ParameterViewModel from ids, global and parametric frames, and text.
 */
using InteropDependencies;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;
public interface IMarkerFactory
{
	ParameterViewModel Create(ObjectId mediaId, ObjectId markerId, long globalFrame, long parametricFrame, string text);
}

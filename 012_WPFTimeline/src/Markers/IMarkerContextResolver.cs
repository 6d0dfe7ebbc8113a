/*
 * Supplies an IMarkerContext on which callers run marker operations.
 */
namespace WPFTimeline.Markers;

public interface IMarkerContextResolver
{
	IMarkerContext ResolveMarkerContext();
}

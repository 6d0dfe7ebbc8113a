using System.Collections.Generic;
using System.ComponentModel;
using InteropDependencies;

namespace WPFTimeline.Parameters;

// parameters on the mixer or on a media
public interface ITimelineParameterService
{
	/// <summary>
	/// Returns the frame the parameter will snap to. Parameters listed in unsnappableParameterIds
	/// are not snap targets.
	/// </summary>
	long GetSnappedParameterFrame(
		long globalFrame,
		IEnumerable<ParameterViewModel> parameters,
		List<ObjectId> unsnappableParameterIds);
	
	/// <summary>
	/// Scrolls or filters so the parameter becomes visible in the given view.
	/// </summary>
	void ShowParameter(ICollectionView parameters, ParameterViewModel parameterViewModel);
}

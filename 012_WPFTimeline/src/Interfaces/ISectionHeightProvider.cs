namespace WPFTimeline.Interfaces;

/// <summary>
/// Heights used to split the timeline into the ruler area and the tracks area.
/// </summary>
public interface ISectionHeightProvider
{
	// dynamic height of the tracks portion of the project
	double BottomSectionHeight { get; }
	// size of the ruler, playhead and markers section
	double TopSectionHeight { get; }
}

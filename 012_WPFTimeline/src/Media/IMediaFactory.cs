/*
 * Creates view models for items added to a track. Group, stitched and plain media all take the
 * same MediaAddedToTrackEventArgs, project properties provider, host and parent mixer id. Plain
 * media also takes a callout number, while transitions are built from the event arguments alone.
 */
using InteropDependencies;
using InteropDependencies.Timeline.Tracks;
using WPFCommonFiles;
using WPFTimeline.Interfaces;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.Media;

public interface IMediaFactory
{
	GroupViewModel CreateGroupViewModel(
		MediaAddedToTrackEventArgs args,
		IProjectPropertiesProvider projectPropertiesProvider,
		IMediaHost mediaHostViewModel,
		ObjectId parentMixerId);

	StitchedMediaViewModel CreateStitchedMediaViewModel(
		MediaAddedToTrackEventArgs args,
		IProjectPropertiesProvider projectPropertiesProvider,
		IMediaHost mediaHostViewModel,
		ObjectId parentMixerId);

	MediaViewModel CreateMediaViewModel(
		MediaAddedToTrackEventArgs args,
		IProjectPropertiesProvider projectPropertiesProvider,
		IMediaHost mediaHostViewModel,
		ObjectId parentMixerId,
		long calloutNumber);

	/// <summary>
	/// A transition added to a track, not yet joined to the media it lies between.
	/// </summary>
	TransitionViewModel CreateTransitionViewModel(MediaAddedToTrackEventArgs args);
}

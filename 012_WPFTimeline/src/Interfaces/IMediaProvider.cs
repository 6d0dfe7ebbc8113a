using System;
using InteropDependencies;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.Interfaces;

/// <summary>
/// Tracks all media by mixer and by track. Every add, remove or move must go through it so those
/// lookups stay consistent.
/// </summary>
public interface IMediaProvider
{
	/// <summary>
	/// Clears every media list and host this provider tracks.
	/// </summary>
	void ResetAll();

	/// <summary>
	/// Add MediaViewModel to all media, media by mixer, and get everything else set up
	/// </summary>
	/// <param name="mixerId">Id of the mixer that the mediaVM is being added to</param>
	/// <param name="mediaVM">media view model</param>
	void AddMedia(ObjectId mixerId, IMediaViewModel mediaVM);

	/// <summary>
	/// Remove the Media from the Mixer
	/// </summary>
	/// <param name="mixerId">Id of the mixer that mediaVM is being removed from</param>
	/// <param name="trackId">Id of the track where mediaVM is being removed from</param>
	/// <param name="mediaId">Id of mediaVM to be removed</param>
	void RemoveMedia(ObjectId mixerId, ObjectId trackId, ObjectId mediaId);

	/// <summary>
	/// Move media between tracks on the timeline
	/// </summary>
	/// <param name="mediaVM">view model that is being moved to a new location</param>
	/// <param name="oldTrackId">track id of mediaVM before move</param>
	/// <param name="newTrackId">track id of mediaVM after move</param>
	void MoveMediaToNewTrack(IMediaViewModel mediaVM, ObjectId oldTrackId, ObjectId newTrackId);

	/// <summary>
	/// Move media between mixers on the timeline
	/// </summary>
	/// <param name="mediaVM">view model that is being moved to a new location</param>
	/// <param name="oldMixerId">mixer id of mediaVM before move</param>
	/// <param name="newMixerId">mixer id of mediaVM after move</param>
	void MoveMediaToNewMixer(IMediaViewModel mediaVM, ObjectId oldMixerId, ObjectId newMixerId);

	/// <summary>
	/// Initialize the Mixer Media list for a new mixer
	/// </summary>
	/// <param name="mediaHost">Host container for all the media</param>
	void InitializeNewMediaList(IMediaHost mediaHost);

	/// <summary>
	/// All media in enumerable form
	/// </summary>
	/// <returns>All added media</returns>
	IEnumerable<IMediaViewModel> AllMedia();

	/// <summary>
	/// All Media Hosts in enumerable form
	/// </summary>
	/// <returns>All Media Hosts</returns>
	IEnumerable<IMediaHost> AllMediaHosts();

	/// <summary>
	/// IMediaViewModels that are currently selected
	/// </summary>
	/// <returns>All the selected IMediaViewModels</returns>
	List<IMediaViewModel> SelectedMedia();

	/// <summary>
	/// Media by Mixer Dictionary
	/// </summary>
	/// <returns>List of the mixer's media</returns>
	ObservableCollection<IMediaViewModel>? MediaList(ObjectId mixerId);

	/// <summary>
	/// Returns MediaList of the mediaVM that is associated with the given trackId
	/// </summary>
	/// <param name="trackId">track to find the media list for</param>
	/// <returns>the media list of trackId</returns>
	ObservableCollection<IMediaViewModel>? MediaListOnTrack(ObjectId trackId);

	/// <summary>
	/// Media that has effects (Visual, audio or cursor)
	/// </summary>
	List<IMediaViewModel> MediaWithEffects();

	/// <summary>
	/// TimelineMediaHost that is owned by this project
	/// </summary>
	IMediaHost? GetTimelineMediaHost();

	/// <summary>
	/// Find the MediaViewModel by its Id
	/// </summary>
	IMediaViewModel? MediaFromId(ObjectId mediaId);

	/// <summary>
	/// Find the media host by its mixer id
	/// </summary>
	IMediaHost? MediaHostWithMixerId(ObjectId mixerId);

	/// <summary>
	/// The media (a group) whose contents the host holds; null for the main timeline's host
	/// </summary>
	IMediaViewModel? MediaFromMediaHost(IMediaHost mediaHost);

	/// <summary>
	/// Used when dragging a mediaViewModel or an Effect onto 
	/// A timeline media to look for a valid target. 
	/// </summary>
	/// <returns>next MediaViewModel on the trackId or null if there isn't one</returns>
	IMediaViewModel? GetNextMediaOnTrack(ObjectId mediaId, ObjectId trackId);

	/// <summary>
	/// Return all the animation view models whose isSelected property is true
	/// </summary>
	ObservableCollection<VisualAnimationViewModel> GetAllSelectedZooms();

	/// <summary>
	/// Raised when the media-by-mixer lookup changes, for example after an add, remove or move
	/// between mixers.
	/// </summary>
	event EventHandler? MediaByMixerDictionaryChanged;
}

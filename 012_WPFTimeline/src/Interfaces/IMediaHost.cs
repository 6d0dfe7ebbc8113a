/*
 * Describes a container of timeline media that is tied to a mixer through MixerId, flagged by
 * IsMainTimeline and linked to an owning media that Initialize receives. It exposes the host's
 * media list, its tracks, the average track height and per-track info keyed by id. It also carries
 * its placement, a display name with rename support, and events for changes to the media list and
 * the name. RaiseTrackInfoDictionaryChanged lets callers signal that TrackInfoDictionary was
 * edited.
 */
using System;
using InteropDependencies;
using System.Collections.ObjectModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.Tracks;
using System.Collections.Generic;

namespace WPFTimeline.Interfaces;
public interface IMediaHost
{
	bool IsMainTimeline { get; }

	ObjectId MixerId { get; set; }

	IMediaViewModel MediaOwner { get; }

	bool HasInternalMediaWithAnimation { get; }

	ObservableCollection<IMediaViewModel> MediaList { get; }
	double AverageTrackHeight { get; set; }
	ObservableCollection<ITrackViewModel> Tracks { get; }
	Dictionary<ObjectId, TrackInfo> TrackInfoDictionary { get; }

	void RaiseTrackInfoDictionaryChanged();
	void Initialize(IMediaViewModel mediaViewModelOwner);
	bool IsInRange(double timeInPixels);
	string DisplayName { get; set; }
	bool CanRename { get; }
	/// <summary>
	/// Placement comes in three units: time, frames and pixels. Only the time values (trim, start
	/// and duration) have setters.
	/// </summary>
	long MediaHostStartTrim { get; set; }
	long StartTime { get; set; }
	long Duration { get; set; }
	long StartFrame { get; }
	long DurationInFrames { get; }
	double StartPixel { get; }
	double DurationInPixels { get; }
	void RequestRename(string newName);

	event EventHandler? MediaListChanged;
	event EventHandler? DisplayNameChanged;
}

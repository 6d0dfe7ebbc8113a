/*
 * Replaces one media with others in two steps: showing the options, with an event that requests
 * that display, then applying a chosen ReplaceMediaOptions to the same media and replacements.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Media;

public interface IMediaReplacer
{
	void ShowReplaceOptions(
		IMediaViewModel mediaToReplace,
		IEnumerable<IMediaViewModel> replacementMedia);

	void ReplaceWithOption(
		IMediaViewModel mediaToReplace,
		IEnumerable<IMediaViewModel> replacementMedia,
		ReplaceMediaOptions replaceMediaOption);

	event EventHandler<ReplaceMediaOptionsEventArgs>? ShowReplaceMediaOptionsRequested;
}

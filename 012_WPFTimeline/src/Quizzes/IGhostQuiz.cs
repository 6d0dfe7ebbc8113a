/*
 * Ghost quiz position: a global frame set from a timeline pixel offset or from an offset relative
 * to a media, a show flag for each, and a change event.
 */
using System;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes;

public interface IGhostQuiz
{
	long GhostQuizGlobalFrame { get; }

	bool ShouldShowGhostMediaQuiz { get; set; }
	bool ShouldShowGhostTimelineQuiz { get; set; }

	void SetGhostTimelineQuizGlobalFrame(double globalPixelOffset);
	void SetGhostMediaQuizGlobalFrame(double relativePixelOffset, IMediaViewModel mediaVM);

	event EventHandler GhostQuizGlobalFrameChanged;
}

/*
 * Quiz operations for one context: checks whether an untyped quiz object is on the mixer or
 * visible in it, and adds quizzes to a media by relative pixels or to the mixer by pixels or by
 * frame.
 */
using System.Collections.Generic;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes;

public interface IQuizContext
{
	bool IsQuizOnTheMixer(object quizObject);
	bool IsQuizVisibleInMixer(object quizObject);
	void AddQuizToMedia(IEnumerable<QuizViewModel> quizzes, IMediaViewModel mediaViewModel, double relativeMediaTimeInPixels);
	void AddQuizToMixer(IEnumerable<QuizViewModel> quizzes, double timeInPixels);
	void AddQuizToMixerAtFrame(IEnumerable<QuizViewModel> quizzes, long frame);
}

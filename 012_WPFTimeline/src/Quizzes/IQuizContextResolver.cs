/*
 * Supplies the IQuizContext on which callers run quiz operations.
 */
namespace WPFTimeline.Quizzes;

public interface IQuizContextResolver
{
	IQuizContext ResolveQuizContext();
}

/*
 * Finds the first quiz in the collection whose QuizId equals the given id, or returns null when
 * none matches.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.ViewModel.QuizViewModel
{
    public static class QuizExtensions
    {
        public static IQuizViewModel QuizWithId(this ObservableCollection<IQuizViewModel> collec, ObjectId QuizId)
        {
            return collec.FirstOrDefault(x => x.QuizId == QuizId);
        }

    }
}

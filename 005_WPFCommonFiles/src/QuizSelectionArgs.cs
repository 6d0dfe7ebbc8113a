/*
 * Event data giving how many quizzes are selected and whether the selected quiz is blocked.
 */
using System;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles
{
   public class  QuizSelectionArgs : EventArgs
   {
      public long NumQuizzesSelected { get; set; }
      public bool IsSelectedQuizBlocked { get; set; }
   }
}

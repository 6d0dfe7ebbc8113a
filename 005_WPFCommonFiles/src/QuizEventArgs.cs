/*
 * Data about a quiz: its questions and markers, id, name and three boolean flags; unlike the other
 * args here it does not derive from EventArgs.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class QuizEventArgs
   {
      /// <summary>
      /// Both lists start empty and are get-only, so receivers fill them rather than replace them.
      /// </summary>
      public List<Question> Questions { get; } = new List<Question>();
      public List<Marker> Markers { get; } = new List<Marker>();
      public long ID { get; set; }
      public string QuizName { get; set; }
      public bool Results { get; set; }
      public bool Graded { get; set; }
      public bool Collapsed { get; set; }
   }
}

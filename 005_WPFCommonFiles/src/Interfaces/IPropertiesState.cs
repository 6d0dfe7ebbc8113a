using WPFCommonFiles.DataTypes;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCommonFiles.Interfaces {

	/// <summary>
	/// Lets other components change the properties pane: media view, quiz tab, quiz focus and
	/// marker name focus.
	/// </summary>
	public interface IPropertiesState {
		void ChangeMediaViewOnAddingEffect(EffectType effectType);
		/// <summary>
		/// If we are in audio editing mode, returns whether Shift+F can add an animation
		/// </summary>
		/// <returns>True if Shift+F can be enabled to add an animation.</returns>
		bool IsEditAllAnimationsEnabled();
        /// <summary>
        /// Switches to the given quiz tab and moves keyboard focus into it.
        /// </summary>
        void SwitchQuizTabAndSetFocus(QuizTabType quizTabType);
		/// <summary>
		/// Sets focus on the last question in the quiz from the timeline playhead
		/// change or by selecting a timeline media item.
		/// </summary>
	    void FocusLastQuestionInQuiz();
		void SetFocusOnMarkerName();
	}
}

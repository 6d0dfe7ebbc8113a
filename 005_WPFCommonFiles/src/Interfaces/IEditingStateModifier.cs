namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Defines the options for determining what to display in the preview window.
	/// </summary>
	public interface IEditingStateModifier {
		/// <summary>
		/// Set if the edited media is audio only 
		/// </summary>
		bool IsAudioEditing { set; }
	}
}

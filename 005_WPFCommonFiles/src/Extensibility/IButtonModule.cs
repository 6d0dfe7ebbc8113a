using System.Windows.Input;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility {
	/// <summary>
	/// This interface provides an API for Camtasia plugins to make their features "visible" in the Camtasia UI.
	/// </summary>
	public interface IButtonModule: IFeatureModule {

		/// <summary>
		/// Gets the command that will be executed when your feature's button is pressed.
		/// </summary>
		ICommand Command { get; }

		/// <summary>
		/// Gets the text that will appear as the button label.
		/// </summary>
		string Label { get; }
	}
}

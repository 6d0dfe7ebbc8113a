using System;

namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
	/// <summary>
	///	Provides the ability to ascertain which theme is currently applied to the selected 
	///	Timeline Media. As well as the event used to notify Modules of the theme change.
	/// </summary>
	public interface IThemeStateAppContext : IAppContext
	{
		/// <summary>
		/// 	Determines whether or not the given theme have been applied to the Timeline Media
		/// </summary>
		/// <param name="theme">
		/// 	The theme to look for
		///	</param>
		/// <returns>
		///	True if the given theme has been applied to the selected Media, false if not
		///	</returns>
		bool IsThemeAppliedToSelectedMedia(string theme);

		/// <summary>
		///	Occurs when a theme is applied to the currently selected media object and the 
		///	theme has been saved
		/// </summary>
		event EventHandler<ThemeChangedEventArgs> ThemeMediaPropertiesChanged;

		/// <summary>
		///	Call to force a saved themes update
		/// </summary>
		void RaiseSavedThemesChangedEvent();

		/// <summary>
		///	Occurs when a change to the list of saved themes is sensed
		/// </summary>
		event EventHandler<EventArgs> ThemesUpdated;

		/// <summary>
		/// Determines whether or not the selected media contains properties that would
		/// participate in a Quick Properties themed edit scenario
		/// </summary>
		/// <returns>True if the selected media has themable Quick Properties, false otherwise</returns>
		bool DoesSelectedMediaContainThemableQuickProperties();
	}
}

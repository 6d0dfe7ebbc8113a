namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
	/// <summary>
	/// Provides the functionality for applying one of the current themes.
	/// </summary>
	public interface IApplyThemeAppContext : IAppContext
	{
		/// <summary>
		///	Apply a theme to the selected Clip or Group
		/// </summary>
		/// <param name="theme">
		/// 	The theme to apply
		/// </param>
		/// <seealso cref="IThemeStateAppContext.IsThemeAppliedToSelectedMedia(string)"/>
		void ApplyTheme(string theme);
	}
}

namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{	
	/// <summary>
	/// Provides for opening the host application's online help.
	/// </summary>
	public interface IHelpAppContext : IAppContext
	{
		///	<summary>
		/// Opens the sharing page of the online help.
		/// </summary>
		/// <param name="redirectTarget">
		/// (Optional) Send a message to the web page. Handler implemented on the web page.
		/// </param>
		void LaunchOnlineHelp(string redirectTarget);
	}
}

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// A global dependency resolver. This must be set in order for controllers to be
	/// created.
	/// </summary>
	public static class GlobalDependencyResolver
	{
		/// <summary>
		/// The <see cref="ICustomDependencyResolver"/> instance used by the controller activator.
		/// </summary>
		public static ICustomDependencyResolver Instance { get; set; }
	}
}

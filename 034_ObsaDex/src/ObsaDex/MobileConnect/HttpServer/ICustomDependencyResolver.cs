namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Allows an object to resolve dependencies based on type.
	/// </summary>
	public interface ICustomDependencyResolver
	{
		/// <summary>
		/// Resolves a dependency for a given type.
		/// </summary>
		/// <typeparam name="T">The type to resolve.</typeparam>
		T Resolve<T>();
	}
}

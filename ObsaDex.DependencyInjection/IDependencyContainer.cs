namespace ObsaDex.DependencyInjection
{
	/// <summary>
	/// The registrations and look-ups the key validation classes make on the shared container.
	/// </summary>
	public interface IDependencyContainer
	{
		/// <summary>
		/// Throws Unity's ResolutionFailedException when T cannot be built.
		/// </summary>
		T Resolve<T>();

		void RegisterType<TFrom, TTo>() where TTo : TFrom;
	}
}

namespace ObsaDex.DependencyInjection
{
	/// <summary>
	/// Holds the container shared by the whole process; it is null until a caller sets one.
	/// </summary>
	public static class Dependency
	{
		public static IDependencyContainer DependencyContainer { get; set; }
	}
}

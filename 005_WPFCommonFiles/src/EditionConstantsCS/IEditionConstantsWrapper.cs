namespace EditionConstantsCS
{
	/// <summary>
	/// This responds to when the First_Run_Process has completed.
	/// </summary>
	public delegate void FirstRunLauncherDelegate();

	/// <summary>
	/// Edition-specific switches that the host supplies, so shared code need not know the edition.
	/// </summary>
	public interface IEditionConstantsWrapper
	{
		/// <summary>
		/// This function returns whether or not activation and validation using the Nalpeiron library are to be used.
		/// </summary>
		bool UseNalpeironLicensing( );
	}
}

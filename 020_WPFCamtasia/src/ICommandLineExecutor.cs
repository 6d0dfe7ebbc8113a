namespace WPFCamtasia
{
	public interface ICommandLineExecutor
	{
		/// <summary>
		/// Process the command line arguements passed to us.
		/// </summary>
		void ExecuteCommands(ICommandLineParser commands);
	}
}

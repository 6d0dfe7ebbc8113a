namespace WPFCamtasia
{
	public interface ICommandLineParser
	{
		string FileName { get; set; }

		bool FromRecorder { get; set; }

		bool Produce { get; set; }

		/// <summary>
		/// From swf files only, says to script import files that come from powerpoint.
		/// This indicates to Presenter typography edited collections to determine how
		/// and when to apply typography style sets when importing power point files
		/// </summary>
		bool PowerPointImport { get; set; }

		/// <summary>
		/// Flag when telling Camtasia to look for a type of start up script to run.
		/// </summary>
		string Flag { get; set; }

		/// <summary>
		/// A valid start up script commands.
		/// </summary>
		string ScriptCommand { get; set; }

		/// <summary>
		/// A flag to determine on whether to close the studio application on script completion.
		/// </summary>
		bool ExitOnScriptCompletion { get; set; }

		/// <summary>
		/// A script log file name to write information to.
		/// </summary>
		string ScriptLogFile { get; set; }

		/// <summary>
		/// Returns true if any command line arguements were set.
		/// </summary>
		bool Any();

		/// <summary>
		/// Copies another command line container into this one.
		/// </summary>
		void AssignFrom(ICommandLineParser rhs);

		/// <summary>
		/// Parses the command line arguments into this container.
		/// </summary>
		void ParseArgs(string[] args);
	}
}

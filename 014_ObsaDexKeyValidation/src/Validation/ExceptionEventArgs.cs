using System;

namespace ObsaDex.KeyValidation.Validation
{
	/// <summary>
	/// Carries the exception that ended a background call.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		public Exception Exception { get; private set; }

		public ExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}
	}
}

/*
 * Carries a first-run outcome to StatusChanged handlers. One constructor takes a FirstRunResult
 * directly. The other converts an ErrorResult by name and stores the exception's text in
 * ErrorInformation, which otherwise stays null.
 */
using System;
using ObsaDex.KeyValidation.Validation;

namespace ObsaDex.KeyValidation.FirstRun
{
	public class FirstRunEventArgs : EventArgs
	{
		public FirstRunResult FirstRunResult { get; private set; }

		public string ErrorInformation { get; private set; }

		public FirstRunEventArgs(FirstRunResult result)
		{
			FirstRunResult = result;
		}

		/// <summary>
		/// The exception must not be null, since ToString is called on it.
		/// </summary>
		public FirstRunEventArgs(ErrorResult result, Exception exception)
		{
			FirstRunResult = ConvertErrorResult(result);
			ErrorInformation = exception.ToString();
		}

		/// <summary>
		/// UnexpectedError and any unlisted value fall to the default case and become Error.
		/// </summary>
		private static FirstRunResult ConvertErrorResult(ErrorResult result)
		{
			switch (result)
			{
				case ErrorResult.InternetConnectionError:
					return FirstRunResult.InternetConnectionError;
				case ErrorResult.PossibleProxyError:
					return FirstRunResult.PossibleProxyError;
				case ErrorResult.ProxyError:
					return FirstRunResult.ProxyError;
				case ErrorResult.ResultNotSet:
					return FirstRunResult.ResultNotSet;
				case ErrorResult.ServerError:
					return FirstRunResult.ServerError;
				case ErrorResult.TimeoutError:
					return FirstRunResult.TimeoutError;
				default:
					return FirstRunResult.Error;
			}
		}
	}
}

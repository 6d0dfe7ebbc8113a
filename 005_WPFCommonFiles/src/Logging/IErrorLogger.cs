/*
 * Takes error reports either as message text or as an Exception object.
 */
using System;

namespace WPFCommonFiles.Logging {
	public interface IErrorLogger {
		void LogError(string msg);
		void LogException(Exception e);
	}
}

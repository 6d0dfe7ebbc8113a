using System.Collections.Generic;

namespace WPFCommonFiles.ErrorHandling
{
	//errorCode must match NativeErrorId from CErrorNotify.h
	public struct  NativeErrorData
	{
		public NativeErrorData(
			int errorCode,
			List<string> messageFormatData
		)
		{
			ErrorCode = errorCode;
			MessageFormatData = messageFormatData;
		}

		/// <summary>
		/// default(NativeErrorData) leaves MessageFormatData null, and the constructor keeps the
		/// caller's list itself.
		/// </summary>
		public int ErrorCode { get; set; }
		public List<string> MessageFormatData { get; }
	}

	#region NativeErrorEventArgs class

	/// <summary>
	/// NativeErrorEventArgs is an event that occurs when a problem is encountered
	/// in unmanaged code. 
	/// </summary>
	public class NativeErrorEventArgs : System.EventArgs
	{
		/// <summary>
		/// A struct returned by value, so change it by assigning a new NativeErrorData.
		/// </summary>
		public NativeErrorData ErrorData { get; set; }
	}

	#endregion
}

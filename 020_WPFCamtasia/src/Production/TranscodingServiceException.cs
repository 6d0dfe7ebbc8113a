/*
 * An exception that carries only a message and an optional inner exception; the protected
 * constructor rebuilds it during runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace WPFCamtasia.Production
{
	[Serializable]
	public class TranscodingServiceException : Exception
	{
		public TranscodingServiceException()
		{
		}

		public TranscodingServiceException(string message) : base(message)
		{
		}

		public TranscodingServiceException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected TranscodingServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}

/*
 * Signals an I/O failure tied to one library asset. The asset's display name is kept in
 * AssetDisplayName and also built into the message, which is passed through
 * NeverTranslateClass.NeverTranslate before it reaches IOException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using NeverTranslateNS;

namespace WPFCamtasia.Library.Exceptions
{
	[Serializable]
	public class AssetIOException : IOException
	{
		public AssetIOException() { }

		public AssetIOException(string assetDisplayName)
			: base(NeverTranslateClass.NeverTranslate("An AssetIOException was thrown for the asset named: " + assetDisplayName))
		{
			AssetDisplayName = assetDisplayName;
		}

		public AssetIOException(string assetDisplayName, Exception innerException)
			: base(NeverTranslateClass.NeverTranslate("An AssetIOException was thrown for the asset named: " + assetDisplayName), innerException)
		{
			AssetDisplayName = assetDisplayName;
		}

		protected AssetIOException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }

		public string AssetDisplayName { get; private set; }

		/// <summary>
		/// Returns only the message followed by the stack trace, without the type name or inner
		/// exception text that Exception.ToString would add.
		/// </summary>
		public override string ToString()
		{
			return Message + StackTrace;
		}
	}
}

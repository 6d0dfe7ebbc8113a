using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace WPFCommonFiles.Production
{
	/// <summary>Exception for signalling an exception while Camtasia is attempting to apply watermarks for trial accounts before saving, rendering, or exporting. E.g. misconfigured share props, no icon files.</summary>
	/// <remarks>This can be thrown from within the OEM views OnSave OnRender or OnExport framework events.</remarks>
	[Serializable]
	[ExcludeFromCodeCoverage]
	public class TrialWatermarkFailedException : ProductionException
	{
		/// <summary>Initializes a new instance of the <see cref="TrialWatermarkFailedException" /> class.</summary>
		public TrialWatermarkFailedException()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TrialWatermarkFailedException" /> class.</summary>
		/// <param name="message">The message that describes the error.</param>
		public TrialWatermarkFailedException(string message)
			: base(message)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TrialWatermarkFailedException" /> class.</summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="inner">The inner exception.</param>
		public TrialWatermarkFailedException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="TrialWatermarkFailedException" /> class.</summary>
		/// <param name="serializationInfo">Holds all the data needed to serialize or deserialize an object.</param>
		/// <param name="streamingContext">
		/// Describes the source and destination of a given serialized
		/// stream, and provides an additional caller defined context.
		/// </param>
		protected TrialWatermarkFailedException(
			SerializationInfo serializationInfo,
			StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}

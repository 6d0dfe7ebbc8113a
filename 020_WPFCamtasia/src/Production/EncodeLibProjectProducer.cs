using System;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProductionInterop;

namespace WPFCamtasia.Production
{
	/// <summary>
	/// Contains the code to interact with the underlying C++ TranscoderService.
	/// </summary>
	/// <remark>
	/// This class abstracts the underlying implementation details of how to communicate
	/// with the C++ EncodeLib.
	/// </remark>
	public class EncodeLibProjectProducer : IProjectProducer
	{
		private readonly ITranscodingServiceFactory _transcodingServiceFactory;
		private readonly IEditorInterop _editorInterop;

		/// <summary>
		/// Both dependencies are required. A null for either throws ArgumentNullException here, so
		/// the readonly fields are never null after construction.
		/// </summary>
		public EncodeLibProjectProducer(ITranscodingServiceFactory transcodingServiceFactory, IEditorInterop editorInterop)
		{
			_transcodingServiceFactory = transcodingServiceFactory ?? throw new ArgumentNullException(nameof(transcodingServiceFactory));
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
		}
	}
}

/*
 * Read-only event data naming a media object by ObjectId and carrying a note, both set only by the
 * constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using InteropDependencies;

namespace WPFCommonFiles.PlaceholderMedia
{
	[ExcludeFromCodeCoverage]
	public class PlaceholderMediaChangedArgs : EventArgs
	{
		public PlaceholderMediaChangedArgs(ObjectId mediaId, string note)
		{
			MediaId = mediaId;
			Note = note;
		}

		public ObjectId MediaId { get; }
		public string Note { get; }
	}
}

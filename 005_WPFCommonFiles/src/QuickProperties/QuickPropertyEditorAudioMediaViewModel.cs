/*
 * View model for an audio media quick property. It adds a required source file path and keeps the
 * base class's empty theme mappings. A null path throws, while an empty string is accepted.
 */
using InteropDependencies.QuickProperties;
using System;
using System.Collections.ObjectModel;

namespace WPFCommonFiles.QuickProperties
{
	public class QuickPropertyEditorAudioMediaViewModel : QuickPropertyEditorBaseViewModel
	{
		public QuickPropertyEditorAudioMediaViewModel(string name, ObservableCollection<QuickPropertyLinkedObject> linkedObjects, QuickPropertyType type, string sourceFilePath)
			: base (name, linkedObjects, type)
		{
			SourceFilePath = sourceFilePath ?? throw new ArgumentNullException(nameof(sourceFilePath));
		}

		public string SourceFilePath { get; }
	}
}

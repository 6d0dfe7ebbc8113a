/*
 * Builds a filter string for images, video, audio or presentations, each from a sequence of
 * extensions passed as exceptions.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.SupportedFileExtensions {
	public interface ISupportedFileExtensionFilterBuilder {
		string BuildImageFilterExtensions(IEnumerable<string> exceptions);
		string BuildVideoFilterExtensions(IEnumerable<string> exceptions);
		string BuildAudioFilterExtensions(IEnumerable<string> exceptions);
	    string BuildPresentationFilterExtensions(IEnumerable<string> exceptions);
	}
}

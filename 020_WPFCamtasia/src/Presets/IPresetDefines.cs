/*
 * Exposes a sequence of user preset folder paths.
 */
using System.Collections.Generic;

namespace WPFCamtasia.Presets
{
	public interface IPresetDefines
	{
		IEnumerable<string> UserPresetsFolders { get; }
	}
}

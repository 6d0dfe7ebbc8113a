/*
 * One-method contract that combines a resource string with a Hotkey and returns a single string.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
	public interface IToolTipProvider
	{
		string CombineWithHotkey(string resourceString, Hotkey hotkey);

	}
}

/*
 * Marks a divider entry in a blend-mode list: it has no text, reports IsSeparator as true and
 * stays enabled.
 */
using WPFCommonControls;
using SharedManagedTypes;

namespace WPFCommonFiles.BlendMode
{
	/// <summary>
	/// A separator of <see cref="IBlendMode"/>
	/// </summary>
	public class Separator : IBlendMode
	{
		public string DisplayName
		{
			get { return string.Empty; }
		}

		public bool IsSeparator { get { return true; } }

		public bool IsHeader { get { return false; } }

		public bool IsEnabled { get { return true; } }
	}
}

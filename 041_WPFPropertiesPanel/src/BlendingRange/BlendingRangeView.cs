/*
 * Code-behind for the blending-range user control; the constructor only loads its markup-defined
 * content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using WPFCommonFiles.BlendingRange;

namespace WPFPropertiesPanel.BlendingRange
{
	public partial class BlendingRangeView : UserControl
	{
		public BlendingRangeView() { InitializeComponent(); }
	}
}

/*
 * Plain holder that pairs a UIElement with an arbitrary data object.
 */
using System.Windows;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class ElementAndData
	{
		public UIElement element;
		public object data;
	}
}

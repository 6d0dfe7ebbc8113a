/*
 * Declares a boolean attached property that defaults to false, with static accessors that set and
 * read it on any UIElement, so XAML or code can flag individual elements.
 */
using System.Windows;
using System.Windows.Controls;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
	/// <summary>
	/// Defines attached properties related to Custom Buttons.
	/// </summary>
	public class CustomButtonProperties : DependencyObject
	{
		public static readonly DependencyProperty IsPrimaryFocusProperty =
			DependencyProperty.RegisterAttached(
				NeverTranslateClass.NeverTranslate("IsPrimaryFocus"),
				typeof(bool),
				typeof(CustomPopupProperties),
				new PropertyMetadata(false));

		public static void SetIsPrimaryFocus(UIElement element, bool value)
		{
			element.SetValue(IsPrimaryFocusProperty, value);
		}

		public static bool GetIsPrimaryFocus(UIElement element)
		{
			// The unboxing cast succeeds because the property is registered as bool with a false
			// default, so an element never set returns false.
			return (bool)element.GetValue(IsPrimaryFocusProperty);
		}
	}
}

/*
 * Attached properties that tie an element's visibility to a named feature from XAML. Setting
 * either Name or Visibility calls SetAvailability with both current values. Only when the static
 * FeatureSwitchAppContext has been assigned does it ask whether the feature is enabled, then apply
 * the requested visibility or collapse the element. The context must be set before these
 * properties are applied, because changes made while it is null do nothing and are not replayed
 * later.
 */
using System;
using System.Windows;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCommonFiles.UI
{
	public class FeatureSwitch : DependencyObject
	{
		private const string _name = "Name";
		private const string _visibility = "Visibility";

		public static IFeatureSwitchAppContext FeatureSwitchAppContext { get; set; }

		public static readonly DependencyProperty NameProperty =
			DependencyProperty.RegisterAttached(
				_name,
				typeof(string),
				typeof(FeatureSwitch),
				new FrameworkPropertyMetadata(string.Empty, OnNameChanged)
			);

		private static void OnNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SetAvailability(e.NewValue.ToString(),
				(UIElement)d,
				GetVisibility((UIElement)d));
		}

		public static void SetName(UIElement element, string value)
		{
			element.SetValue(NameProperty, value);
		}

		public static string GetName(UIElement element)
		{
			return (string)element.GetValue(NameProperty);
		}

		public static readonly DependencyProperty VisibilityProperty =
			DependencyProperty.RegisterAttached(
				_visibility,
				typeof(Visibility),
				typeof(FeatureSwitch),
				new FrameworkPropertyMetadata(Visibility.Visible, OnVisibilityChanged)
			);

		private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SetAvailability(GetName((UIElement)d), (UIElement)d, (Visibility)e.NewValue);
		}

		public static void SetVisibility(UIElement element, string value)
		{
			// Takes a string so markup can pass a name such as Collapsed; Enum.Parse throws on a
			// name that is not a Visibility member.
			element.SetValue(VisibilityProperty, (Visibility)Enum.Parse(typeof(Visibility), value));
		}

		public static Visibility GetVisibility(UIElement element)
		{
			return (Visibility)element.GetValue(VisibilityProperty);
		}

		static void SetAvailability(string featureName, UIElement element, Visibility visibility)
		{
			if (FeatureSwitchAppContext != null)
			{
				// A new logic object is made on each change; it holds only the context.
				var logic = new FeatureSwitchLogic(FeatureSwitchAppContext);
				logic.SetAvailability(featureName, element, visibility);
			}
		}
	}

	internal class FeatureSwitchLogic
	{
		private readonly IFeatureSwitchAppContext _featureSwitchAppContext;

		public FeatureSwitchLogic(IFeatureSwitchAppContext featureSwitchAppContext)
		{
			_featureSwitchAppContext = featureSwitchAppContext;
		}

		internal void SetAvailability(string featureName, UIElement element, Visibility visibility)
		{
			// A disabled feature always collapses the element, whatever Visibility asks for; for
			// example, Hidden on a disabled feature still gives Collapsed.
			if (_featureSwitchAppContext.IsFeatureEnabled(featureName))
			{
				element.Visibility = visibility;
			}
			else
			{
				element.Visibility = Visibility.Collapsed;
			}
		}
	}
}

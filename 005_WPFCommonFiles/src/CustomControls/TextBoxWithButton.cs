/*
 * A TextBox that adds four dependency properties for a button its template can bind to: whether it
 * shows, what it displays, how it is styled and which command it carries. The static constructor
 * points the default style key at this type, so WPF applies the style defined for
 * TextBoxWithButton rather than the plain TextBox one. The TemplatePart attributes name the button
 * and content-host parts such a template is expected to provide.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WPFCommonFiles.CustomControls
{
	[TemplatePart(Name = "PART_Button", Type = typeof(ButtonBase))]
	[TemplatePart(Name = "PART_ContentHost", Type = typeof(FrameworkElement))]
	public class TextBoxWithButton : TextBox
	{
		/// <summary>
		/// Defaults to Visible, so the button shows unless a caller sets Hidden or Collapsed.
		/// </summary>
		public static readonly DependencyProperty ButtonVisibilityProperty = DependencyProperty.Register("ButtonVisibility",
			typeof(Visibility), typeof(TextBoxWithButton), new PropertyMetadata(Visibility.Visible));

		public static readonly DependencyProperty ButtonContentProperty = DependencyProperty.Register("ButtonContent",
			typeof(object), typeof(TextBoxWithButton), new PropertyMetadata(null));

		public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle",
			typeof(Style), typeof(TextBoxWithButton), new PropertyMetadata(null));

		/// <summary>
		/// The command is only stored here; nothing in this class executes it.
		/// </summary>
		public static readonly DependencyProperty ButtonCommandProperty = DependencyProperty.Register("ButtonCommand",
			typeof(ICommand), typeof(TextBoxWithButton), new PropertyMetadata(null));

		static TextBoxWithButton()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBoxWithButton), new FrameworkPropertyMetadata(typeof(TextBoxWithButton)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}

		public Visibility ButtonVisibility
		{
			get => (Visibility) GetValue(ButtonVisibilityProperty);
			set => SetValue(ButtonVisibilityProperty, value);
		}

		public object ButtonContent
		{
			get => GetValue(ButtonContentProperty);
			set => SetValue(ButtonContentProperty, value);
		}

		public Style ButtonStyle
		{
			get => (Style) GetValue(ButtonStyleProperty);
			set => SetValue(ButtonStyleProperty, value);
		}

		public ICommand ButtonCommand
		{
			get => (ICommand) GetValue(ButtonCommandProperty);
			set => SetValue(ButtonCommandProperty, value);
		}
	}
}

/*
 * Provides a TextBox whose template adds a button. The static constructor points the default style
 * key at this type, so the look comes from a style keyed to TextBoxWithButton. The TemplatePart
 * attributes declare the button and content host parts that this template names. The four Button
 * dependency properties carry visibility, content, style and command for the template to bind to.
 * The class itself neither looks up the template parts nor runs the command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFSharedFiles.Shortcuts
{
    [TemplatePart(Name = "PART_Button", Type = typeof(System.Windows.Controls.Primitives.ButtonBase))]
    [TemplatePart(Name = "PART_ContentHost", Type = typeof(FrameworkElement))]
    public class TextBoxWithButton : TextBox
    {
        static TextBoxWithButton()
        {
            // This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBoxWithButton), new FrameworkPropertyMetadata(typeof(TextBoxWithButton)));
        }

        public override void OnApplyTemplate()
        {
            // This is called when the template is applied
            base.OnApplyTemplate();
        }

        /// <summary>
        /// The button is shown unless this property is changed.
        /// </summary>
        public static readonly DependencyProperty ButtonVisibilityProperty =
            DependencyProperty.Register(
                "ButtonVisibility",
                typeof(Visibility),
                typeof(TextBoxWithButton),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Registered without metadata, so this property and the two after it default to null.
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register(
                "ButtonContent",
                typeof(object),
                typeof(TextBoxWithButton));

        public static readonly DependencyProperty ButtonStyleProperty =
            DependencyProperty.Register(
                "ButtonStyle",
                typeof(Style),
                typeof(TextBoxWithButton));

        /// <summary>
        /// Holds the command only; running it is left to the button in the template.
        /// </summary>
        public static readonly DependencyProperty ButtonCommandProperty =
            DependencyProperty.Register(
                "ButtonCommand",
                typeof(ICommand),
                typeof(TextBoxWithButton));

        /// <summary>
        ///     Specifies the visibility of the button.
        /// </summary>
        public Visibility ButtonVisibility
        {
            get => (Visibility)GetValue(ButtonVisibilityProperty);
            set => SetValue(ButtonVisibilityProperty, value);
        }

        public object ButtonContent
        {
            get => GetValue(ButtonContentProperty);
            set => SetValue(ButtonContentProperty, value);
        }

        public Style ButtonStyle
        {
            get => (Style)GetValue(ButtonStyleProperty);
            set => SetValue(ButtonStyleProperty, value);
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }
    }
}

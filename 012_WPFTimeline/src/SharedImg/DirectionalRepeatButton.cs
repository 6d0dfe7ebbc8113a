/*
 * Gives a RepeatButton a Direction dependency property with one of four enum values, defaulting to
 * Down, for templates or styles to read.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.SharedImg
{
    /// <summary>
    /// uses enum to define direction
    /// </summary>
    public enum FourWayDirectionType
    {
        Left,
        Right,
        Up,
        Down,
    }

    public class DirectionalRepeatButton : System.Windows.Controls.Primitives.RepeatButton
    {
        /// <summary>
        /// dependency property backing the button direction
        /// </summary>
        public static readonly DependencyProperty ButtonDirectionProperty = System.Windows.DependencyProperty.Register(
            nameof(Direction), typeof(FourWayDirectionType), typeof(DirectionalRepeatButton), new System.Windows.FrameworkPropertyMetadata(FourWayDirectionType.Down, System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// direction holder
        /// </summary>
        public FourWayDirectionType Direction
        {
            // Reading through GetValue returns whatever value wins in the property system, such as
            // a binding or style setter.
            get => (FourWayDirectionType)GetValue(ButtonDirectionProperty);
            // SetValue lets the AffectsRender metadata trigger a fresh render whenever the
            // direction changes.
            set => SetValue(ButtonDirectionProperty, value);
        }
    }
}

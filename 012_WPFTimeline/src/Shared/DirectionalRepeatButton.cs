/*
 * Extends the WPF repeat button with a Direction dependency property that is stored in the WPF
 * property system and defaults to Down.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFTimeline.Shared
{
    // as of 9-25-2012, WPF did not provide a repeat button that is aware of direction
    public class DirectionalRepeatButton : RepeatButton
    {
        /// <summary>
        /// Only forwards to GetValue and SetValue, so bindings and styles that set the dependency
        /// property directly never pass through this accessor.
        /// </summary>
        public FourWayDirectionType Direction
        {
            get
            {
                return (FourWayDirectionType)GetValue(ButtonDirectionProperty);
            }
            set
            {
                SetValue(ButtonDirectionProperty, value);
            }
        }

        /// <summary>
        /// Registered under the name Direction, not the field's name; AffectsRender makes WPF
        /// re-render the button whenever the value changes.
        /// </summary>
        public static readonly DependencyProperty ButtonDirectionProperty =
            DependencyProperty.Register("Direction", typeof(FourWayDirectionType),
                typeof(DirectionalRepeatButton), new FrameworkPropertyMetadata(FourWayDirectionType.Down, FrameworkPropertyMetadataOptions.AffectsRender));
    }
}

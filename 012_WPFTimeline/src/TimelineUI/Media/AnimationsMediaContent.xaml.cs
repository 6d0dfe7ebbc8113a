/*
 * Code-behind for a Grid subclass whose children come from its XAML. It adds one bindable flag,
 * IsInternalMediaAnimation.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class AnimationsMediaContent : Grid
    {
        public bool IsInternalMediaAnimation
        {
            get => (bool)GetValue(IsInternalMediaAnimationProperty);
            set => SetValue(IsInternalMediaAnimationProperty, value);
        }

        /// <summary>
        /// Registered with a default of false, so the flag stays off until a binding, style or the
        /// setter gives it a value.
        /// </summary>
        public static readonly DependencyProperty IsInternalMediaAnimationProperty = DependencyProperty.Register(
            "IsInternalMediaAnimation", typeof(bool), typeof(AnimationsMediaContent), new PropertyMetadata(false));

        public AnimationsMediaContent()
        {
            InitializeComponent();
        }
    }

}

using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI
{
    public partial class AnimationObject
        : UserControl
    {
        #region Properties

        // Using a DependencyProperty as the backing store for IsInternalMediaAnimation.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsInternalMediaAnimationProperty =
            DependencyProperty.Register(nameof(IsInternalMediaAnimation), typeof(bool), typeof(AnimationObject),
                                        new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false. It is a dependency property, so it can be bound and styled in XAML.
        /// </summary>
        public bool IsInternalMediaAnimation
        {
            get => (bool)GetValue(IsInternalMediaAnimationProperty);
            set => SetValue(IsInternalMediaAnimationProperty, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="AnimationObject"/> class.
        /// </summary>
        public AnimationObject()
        {
            InitializeComponent();
        }

        #endregion
    }
}

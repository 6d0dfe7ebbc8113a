/*
 * A timeline tooltip control for a transition. InitializeComponent loads its XAML, and
 * TransitionDisplayName gives that XAML a bindable name.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Transitions.Controls
{
    public partial class TimelineTransitionTooltip : UserControl
    {
        public TimelineTransitionTooltip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No metadata is given, so the value is null until it is set.
        /// </summary>
        public static readonly DependencyProperty TransitionDisplayNameProperty = DependencyProperty.Register(
            "TransitionDisplayName", typeof(string), typeof(TimelineTransitionTooltip));

        public string TransitionDisplayName
        {
            get { return (string) GetValue(TransitionDisplayNameProperty); }
            set { SetValue(TransitionDisplayNameProperty, value); }
        }
    }
}

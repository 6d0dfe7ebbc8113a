/*
 * Once per attach, on the element's first Loaded, it does work only if ShouldScrollIntoView is
 * set. In that case it publishes a PresetAddedEvent carrying PresetToolMode through the bound
 * Prism event aggregator, scrolls the element into view and clears the flag. The Loaded handler
 * removes itself after that first run whether or not the flag was set, so later loads do nothing.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using Prism.Events;
using InteropDependencies;
using WPFCommonFiles.Events;

namespace WPFCamtasia.AttachedBehaviors
{
    public class ScrollNewPresetIntoView : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Defaults to false, so unless a binding sets it true, the first load only removes the
        /// handler.
        /// </summary>
        public static readonly DependencyProperty ShouldScrollIntoViewProperty =
           DependencyProperty.Register(
                "ShouldScrollIntoView",
                typeof(bool),
                typeof(ScrollNewPresetIntoView),
                new PropertyMetadata(false));
        public bool ShouldScrollIntoView
        {
            get => (bool)(GetValue(ShouldScrollIntoViewProperty));
            set => SetValue(ShouldScrollIntoViewProperty, value);
        }

        public static readonly DependencyProperty PresetToolModeProperty =
            DependencyProperty.Register(
                "PresetToolMode",
                typeof(ToolMode),
                typeof(ScrollNewPresetIntoView),
                new PropertyMetadata(ToolMode.None));
        public ToolMode PresetToolMode
        {
            get => (ToolMode)(GetValue(PresetToolModeProperty));
            set => SetValue(PresetToolModeProperty, value);
        }

        /// <summary>
        /// Has no default value; it must be set whenever ShouldScrollIntoView is true, since the
        /// Loaded handler uses it without a null check.
        /// </summary>
        public static readonly DependencyProperty EventAggregatorProperty =
            DependencyProperty.Register(
                "EventAggregator",
                typeof(IEventAggregator),
                typeof(ScrollNewPresetIntoView));
        public IEventAggregator EventAggregator
        {
            get => (IEventAggregator)(GetValue(EventAggregatorProperty));
            set => SetValue(EventAggregatorProperty, value);
        }
        protected override void OnAttached()
               => AssociatedObject.Loaded += AssociatedObject_Loaded;

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShouldScrollIntoView)
            {
                EventAggregator.GetEvent<PresetAddedEvent>().Publish(PresetToolMode);
                AssociatedObject.BringIntoView();
                ShouldScrollIntoView = false;
            }
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
    }
}

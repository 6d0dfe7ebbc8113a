using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    /// <summary>
    /// Interaction logic for ModifySceneButtonContent.xaml:
    /// Adjust the top and bottom margins so that the button is vertically centred;
    /// If the height of the parent is too small for the default margins, shrink them
    /// to fit, down to zero.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ModifySceneButtonContent : Button
    {
        /// <summary>
        /// The margin at default maximum height
        /// </summary>
        private double _bottomMargin;

        /// <summary>
        /// The default maximum height of the button
        /// </summary>
        private double _btnMaxHeight;

        public ModifySceneButtonContent() : base()
        {
            this.InitializeComponent();
            // Read after InitializeComponent so values set in XAML are picked up; a zero or unset
            // margin falls back to 4, giving 8 of total vertical margin at full height.
            this._bottomMargin = Margin.Bottom > 0 ? Margin.Bottom : 4;
            // MaxHeight defaults to infinity, which is above zero, so the fallback of 24 applies
            // only when MaxHeight is zero or less.
            this._btnMaxHeight = MaxHeight > 0 ? MaxHeight : 24;
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        /// <summary>
        /// This locates the containing parent element and subscribes to its size changes, which we
        /// need to get the available height.
        /// </summary>
        /// <param name="sender">The source object firing the event</param>
        /// <param name="e">Routed event args</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement parent = Parent as FrameworkElement;
            if (parent != null)
            {
                // The handler is never removed, so reloading the button subscribes it again;
                // repeated calls give the same margins.
                parent.SizeChanged += OnParentSizeChanged;
            }
        }

        /// <summary>
        /// If the height of the parent changes, update the margins.
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The Size Changed Event Args</param>
        private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged)
            {
                double height = 2.0 * this._bottomMargin;
                // Example: with margin 4 and height 24, a parent 28 high leaves 4, so each margin
                // becomes 2; at 20 or less both become 0.
                if (e.NewSize.Height < this._btnMaxHeight + height)
                {
                    height = Math.Max(0, e.NewSize.Height - this._btnMaxHeight);
                }

                Margin = new Thickness(Margin.Left, height / 2.0, Margin.Right, height / 2.0);
            }
        }
    }
}

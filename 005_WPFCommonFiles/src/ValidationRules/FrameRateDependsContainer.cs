/*
 * Supplies the inclusive lower and upper frame-rate limits that FrameRateValidationRule reads on
 * every validation. They are dependency properties, so they can be set or bound from XAML.
 */
using System.Windows;

#nullable enable

namespace WPFCommonFiles.ValidationRules
{
    public class FrameRateDependsContainer : FrameworkElement
    {
        #region Properties

        /// <summary>
        /// Both limits default to -1, so until they are set, only the number -1 falls inside the
        /// range.
        /// </summary>
        public static readonly DependencyProperty FrameRateMinProperty =
            DependencyProperty.Register("FrameRateMin", typeof(int), typeof(FrameRateDependsContainer), new PropertyMetadata(-1));

        public static readonly DependencyProperty FrameRateMaxProperty =
            DependencyProperty.Register("FrameRateMax", typeof(int), typeof(FrameRateDependsContainer), new PropertyMetadata(-1));

        public int FrameRateMin
        {
            get => (int)GetValue(FrameRateMinProperty);
            set => SetValue(FrameRateMinProperty, value);
        }

        public int FrameRateMax
        {
            get => (int)GetValue(FrameRateMaxProperty);
            set => SetValue(FrameRateMaxProperty, value);
        }

        #endregion Properties
    }
}

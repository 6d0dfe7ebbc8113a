/*
 * Keeps track of whether the flag's tail should be drawn flipped. ShouldFlipTail becomes true once
 * TailOffset lies past half of ActualWidth. This is recomputed whenever the grid's size changes
 * and whenever TailOffset is assigned through its CLR setter. Changing ParameterText resets
 * TailOffset to 0, which makes the next size change recompute the flip.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.CustomControls
{
    public class ParameterFlag : Grid
    {
        public static readonly DependencyProperty TailOffsetProperty = DependencyProperty.Register("TailOffset", typeof(double), typeof(ParameterFlag), new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty ShouldFlipTailProperty = DependencyProperty.Register("ShouldFlipTail", typeof(bool), typeof(ParameterFlag), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ParameterTextProperty = DependencyProperty.Register("ParameterText", typeof(string), typeof(ParameterFlag), new PropertyMetadata(String.Empty, OnParameterTextChanged));

        public static readonly DependencyProperty IsEditingParameterTypeProperty = DependencyProperty.Register("IsEditingParameterType", typeof(bool), typeof(ParameterFlag), new PropertyMetadata(false));

        public ParameterFlag()
        {
            SizeChanged += OnSizeChanged;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateShouldFlipTail();
        }

        public void UpdateShouldFlipTail()
        {
            // With an ActualWidth of 100, a TailOffset of 60 flips (60 > 50), but exactly 50 does
            // not, because the comparison is strict.
            ShouldFlipTail = TailOffset > (ActualWidth / 2.0);
        }

        public double TailOffset
        {
            get => (double)GetValue(TailOffsetProperty);
            set
            {
                // Bindings and direct SetValue calls bypass this setter, so in those cases the
                // flip is refreshed only on the next size change.
                SetValue(TailOffsetProperty, value);
                UpdateShouldFlipTail();
            }
        }

        public bool ShouldFlipTail
        {
            get => (bool) GetValue(ShouldFlipTailProperty);
            set => SetValue(ShouldFlipTailProperty, value);
        }

        public string ParameterText
        {
            get => (string) GetValue(ParameterTextProperty);
            set => SetValue(ParameterTextProperty, value);
        }

        private static void OnParameterTextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //We need to reset the keyframe flag tail offset, since our width changed to be less wide than our old text.
            //This will trigger another measure/arrange/render pass now that we are smaller.
            ParameterFlag flag = sender as ParameterFlag;
            // Assigning through the CLR property also recomputes ShouldFlipTail against the
            // current width, which clears the flip immediately.
            flag.TailOffset = 0;
        }

        public bool IsEditingParameterType
        {
            get => (bool) GetValue(IsEditingParameterTypeProperty);
            set => SetValue(IsEditingParameterTypeProperty, value);
        }

    }
}

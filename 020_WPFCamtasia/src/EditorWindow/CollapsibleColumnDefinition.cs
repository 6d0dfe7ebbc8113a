/*
 * Animates a grid column between an expanded width and CollapsedWidth whenever IsExpanded changes.
 * The change callback calls CollapseColumn or ExpandColumn, and both run a GridLengthAnimation on
 * WidthProperty that pins its end value once it completes. A Width listener set up in the
 * constructor records the width to expand back to. MinWidth is lowered for a collapse and restored
 * only after an expand finishes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPFCamtasia.EditorWindow
{
    public class CollapsibleColumnDefinition : ColumnDefinition
    {
        /// <summary>
        /// Defaults to true, so a column starts expanded and nothing animates until the value first
        /// becomes false.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded",
            typeof(bool),
            typeof(CollapsibleColumnDefinition),
            new PropertyMetadata(true, OnIsExpandedChanged));

        /// <summary>
        /// Holds MinWidth from before the first collapse. _minWidthCached lets it be captured only
        /// once, so a collapse that runs while MinWidth is still lowered keeps the original value
        /// instead of the collapsed one.
        /// </summary>
        private double _originalMinWidth;
        /// <summary>
        /// The width an expand returns to. It is updated only while IsExpanded is true, so widths
        /// set during or after a collapse don't replace it.
        /// </summary>
        private GridLength _expandedWidth;
        private bool _minWidthCached;

        public GridLength CollapsedWidth { get; set; } = new GridLength(0);

        public CollapsibleColumnDefinition()
        {
            var draggedColumnDef = DependencyPropertyDescriptor.FromProperty(WidthProperty, typeof(ColumnDefinition));
            draggedColumnDef.AddValueChanged(this, (_, __) =>
            {
                if (IsExpanded)
                {
                    _expandedWidth = Width;
                }
            });
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        private static void OnIsExpandedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var characterCountControl = (CollapsibleColumnDefinition)sender;

            if ((bool)e.NewValue)
            {
                characterCountControl.ExpandColumn();
            }
            else
            {
                characterCountControl.CollapseColumn();
            }
        }

        private void AnimateColumnWidth(GridLength startLength, GridLength endLength, Action animationCompleteAction)
        {
            var animation = new GridLengthAnimation
            {
                From = startLength,
                To = endLength,
                Duration = TimeSpan.FromSeconds(0.2),
                EasingFunction = new BackEase { EasingMode = EasingMode.EaseOut, Amplitude = 0.5 },
                FillBehavior = FillBehavior.Stop,
            };
            // FillBehavior.Stop drops the animated value when the clock ends. This handler
            // therefore removes the animation and writes endLength with SetCurrentValue, without
            // which the column would jump back to its base Width.
            animation.Completed += (_, __) =>
            {
                BeginAnimation(WidthProperty, null);
                SetCurrentValue(WidthProperty, endLength);
                
                if (animationCompleteAction != null)
                {
                    animationCompleteAction();
                }
            };
            BeginAnimation(WidthProperty, animation);
        }

        private void CollapseColumn()
        {
            if (!_minWidthCached)
            {
                _originalMinWidth = MinWidth;
                _minWidthCached = true;
            }

            // Lowering MinWidth first lets the width shrink, because layout never makes a column
            // narrower than MinWidth.
            MinWidth = CollapsedWidth.Value;
            // Only ActualWidth matters in the start length, because GridLengthAnimation takes its
            // unit from To. With ActualWidth 300 and a 0 pixel CollapsedWidth, eased progress 0.5
            // gives 150 pixels.
            AnimateColumnWidth(new GridLength(ActualWidth, GridUnitType.Star), CollapsedWidth, null);
        }

        private void ExpandColumn()
        {
            AnimateColumnWidth(CollapsedWidth, _expandedWidth, new Action(() =>
            {
                // Restoring MinWidth before the grow would hold the column at its minimum from the
                // start. If IsExpanded turned false while this animation ran, the column is
                // collapsed again here.
                MinWidth = _originalMinWidth;
                if (!IsExpanded)
                {
                    CollapseColumn();
                }
            }));
        }
    }

    public class GridLengthAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register(nameof(From), typeof(GridLength), typeof(GridLengthAnimation));

        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register(nameof(To), typeof(GridLength), typeof(GridLengthAnimation));

        public GridLengthAnimation()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }

        public GridLength From
        {
            get => (GridLength)GetValue(FromProperty);
            set => SetValue(FromProperty, value);
        }

        public GridLength To
        {
            get => (GridLength)GetValue(ToProperty);
            set => SetValue(ToProperty, value);
        }

        public IEasingFunction EasingFunction { get; set; }

        public override Type TargetPropertyType => typeof(GridLength);

        /// <summary>
        /// Interpolates with eased clock progress p and takes the unit from To. Both branches give
        /// From + p·(To − From): From 100, To 300 and p 0.25 give 150.
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            double progress = animationClock.CurrentProgress.Value;
            if (EasingFunction != null)
            {
                progress = EasingFunction.Ease(progress);
            }

            double fromVal = From.Value;
            double toVal = To.Value;

            if (fromVal > toVal)
            {
                return new GridLength((1 - progress) * (fromVal - toVal) + toVal, To.IsStar ? GridUnitType.Star : GridUnitType.Pixel);
            }

            return new GridLength(progress * (toVal - fromVal) + fromVal, To.IsStar ? GridUnitType.Star : GridUnitType.Pixel);
        }
    }
}

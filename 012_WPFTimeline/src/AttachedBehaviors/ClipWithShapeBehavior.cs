/*
 * Clips an element to the outline of a separate Shape, optionally inverted so only the area
 * outside the shape stays visible. The element's SizeChanged event and changes to ShouldClip,
 * InverseClip or RelativePositioning all funnel into ClipElement with the element's current size.
 * ClipElement either lays the shape out at that size and aligns it, or translates it to where it
 * sits relative to the element. It then builds a clip geometry from the shape's flattened outline.
 * Setting ClipShape alone runs no callback, so the clip refreshes on the next size or flag change.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using WPFCommonControls.ExtensionMethods;
using Point = System.Windows.Point;

#endregion //Using Directives

namespace WPFTimeline.AttachedBehaviors
{
    public class ClipWithShapeBehavior : Microsoft.Xaml.Behaviors.Behavior<FrameworkElement>
    {
        #region Private Data

        /// <summary>
        /// Set only in OnAttached; while it is null, every change callback and ClipElement return
        /// without clipping.
        /// </summary>
        private FrameworkElement _attachedElement;

        #endregion //Private Data

        #region Constructors

        /// <summary>
        /// The property fields are assigned here rather than inline; every property except
        /// ClipShape gets a change callback that reclips.
        /// </summary>
        static ClipWithShapeBehavior()
        {
            ClipShapeProperty = DependencyProperty.Register(nameof(ClipShape),
                                                            typeof(Shape),
                                                            typeof(ClipWithShapeBehavior),
                                                            new PropertyMetadata(null));

            // Defaults to true, so clipping applies as soon as the element is attached and sized.
            ShouldClipProperty
                = DependencyProperty.Register(nameof(ShouldClip),
                                     typeof(bool),
                                     typeof(ClipWithShapeBehavior),
                                     new PropertyMetadata(
                                                 true,
                                                 OnShouldClipChanged));

            InverseClipProperty
                = DependencyProperty.Register(nameof(InverseClip),
                                              typeof(bool),
                                              typeof(ClipWithShapeBehavior),
                                              new PropertyMetadata(
                                                          false,
                                                          OnInverseClipChanged));

            RelativePositioningProperty
                = DependencyProperty.Register(nameof(RelativePositioning),
                                              typeof(bool),
                                              typeof(ClipWithShapeBehavior),
                                              new PropertyMetadata(
                                                          false,
                                                          OnRelativePositioningChanged));
        }

        #endregion //Constructors

        #region DependencyProperties

        public static readonly DependencyProperty ClipShapeProperty;
        public static readonly DependencyProperty ShouldClipProperty;
        public static readonly DependencyProperty InverseClipProperty;
        public static readonly DependencyProperty RelativePositioningProperty;

        #endregion //DependencyProperties

        public Shape ClipShape
        {
            get => (Shape)GetValue(ClipShapeProperty);
            set => SetValue(ClipShapeProperty, value);
        }

        public bool ShouldClip
        {
            get => (bool)GetValue(ShouldClipProperty);
            set => SetValue(ShouldClipProperty, value);
        }

        private static void OnShouldClipChanged(object sender, DependencyPropertyChangedEventArgs e)
            => ((ClipWithShapeBehavior)sender).OnShouldClipChanged((bool)e.NewValue);

        /// <summary>
        /// Uses ActualWidth and ActualHeight because the callback carries no size; before the first
        /// layout pass both are 0.
        /// </summary>
        private void OnShouldClipChanged(bool shouldClip)
        {
            if (_attachedElement is null)
                return;

            ClipElement(shouldClip, new Size(_attachedElement.ActualWidth, _attachedElement.ActualHeight));
        }

        public bool InverseClip
        {
            get => (bool)GetValue(InverseClipProperty);
            set => SetValue(InverseClipProperty, value);
        }

        private static void OnInverseClipChanged(object sender, DependencyPropertyChangedEventArgs e) => ((ClipWithShapeBehavior)sender).OnInverseClipChanged();

        /// <summary>
        /// InverseClip is read inside ClipElement, so the new value needs no argument.
        /// </summary>
        private void OnInverseClipChanged()
        {
            if (_attachedElement is null)
                return;

            ClipElement(ShouldClip, new Size(_attachedElement.ActualWidth, _attachedElement.ActualHeight));
        }

        public bool RelativePositioning
        {
            get => (bool)GetValue(RelativePositioningProperty);
            set => SetValue(RelativePositioningProperty, value);
        }

        private static void OnRelativePositioningChanged(object sender, DependencyPropertyChangedEventArgs e)
            => ((ClipWithShapeBehavior)sender).OnRelativePositioningChanged();

        /// <summary>
        /// Reclips so the shape is placed again under the newly chosen positioning mode.
        /// </summary>
        private void OnRelativePositioningChanged()
        {
            if (_attachedElement is null)
                return;

            ClipElement(ShouldClip, new Size(_attachedElement.ActualWidth, _attachedElement.ActualHeight));
        }

        #region Methods

        /// <summary>
        /// Clips the element to the clipping shape.
        /// </summary>
        private void ClipElement(bool shouldClip, Size elementSize)
        {
            // Nothing happens without both a shape and an attached element, and any existing Clip
            // is left as it was.
            if (ClipShape is null ||
                _attachedElement is null)
            {
                return;
            }

            // Clipping Shapes don't support transforms with Relative positioning, those positions are calculated within this method

            if (!RelativePositioning)
            {
                // kept inside !RelativePositioning as applying a Transform to the clipping shape when it is calculated relative to the parent causes strange behavior.
                ClipShape.Measure(elementSize);
                // Measure and Arrange at the element's size lay the shape out as if it filled the
                // element, so its geometry is sized before it is read below.
                ClipShape.Arrange(new Rect(elementSize));
            }

            if (shouldClip)
            {
                // A GeometryGroup fills with EvenOdd by default, so when the full-element
                // rectangle and the shape are both added, their overlap drops out and the clip
                // keeps only the area outside the shape.
                var clipGeometry = new GeometryGroup();

                if (InverseClip)
                {
                    // clip to everything outside the main contents first (media host)
                    var parent = new RectangleGeometry(new Rect(new Point(0, 0), elementSize));
                    clipGeometry.Children.Add(parent);
                }

                // Reads a non-public instance geometry property of Shape through reflection, named
                // by the string passed in, and casts the value to Geometry.
                var path = (Geometry)typeof(Shape).GetProperty(NeverTranslateNS.NeverTranslateClass.NeverTranslate("DefiningGeometry"),
                                                               BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ClipShape);
                // Flattening turns curves into line segments, so the figures can be rebuilt below
                // with a new transform.
                var flattenedPath = path.GetFlattenedPathGeometry();

                if (RelativePositioning)
                {
                    // Bounds of the shape relative to the attached element; translating by their
                    // top-left corner moves the outline to where the shape is drawn inside the
                    // element.
                    var bounds = ClipShape.GetBounds(_attachedElement);
                    flattenedPath = new PathGeometry(flattenedPath.Figures,
                                                     flattenedPath.FillRule,
                                                     new TranslateTransform(bounds.X, bounds.Y));
                }
                else
                {
                    // account for alignment
                    switch (ClipShape.VerticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            // default
                            break;
                        case VerticalAlignment.Bottom:
                            {
                                // Moves the outline down so its bottom meets the element's bottom:
                                // an element height of 100 and an outline height of 30 give 70,
                                // and an outline taller than the element gives 0 instead of moving
                                // up. Center and Stretch fall through with no translation.
                                var translate = Math.Max(elementSize.Height - flattenedPath.Bounds.Height, 0);
                                flattenedPath = new PathGeometry(flattenedPath.Figures,
                                                                 flattenedPath.FillRule,
                                                                 new TranslateTransform(0, translate));
                                break;
                            }
                    }
                }

                clipGeometry.Children.Add(flattenedPath);

                _attachedElement.Clip = clipGeometry;
            }
            else
            {
                // Turning ShouldClip off removes any clip, including one built from an earlier
                // shape.
                _attachedElement.Clip = null;
            }
        }

        #endregion

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // No clip is built at attach time; the first one is applied on the first SizeChanged,
            // using its new size.
            _attachedElement.SizeChanged += AttachedElementSizeChanged;
        }

        private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
            => ClipElement(ShouldClip, e.NewSize);
    }
}

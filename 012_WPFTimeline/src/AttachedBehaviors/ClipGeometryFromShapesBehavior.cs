/*
 * Clips the attached element to the union of its own rendered rectangle and the bounds of every
 * visible, sized shape in ShapeList, so those shapes can draw outside the element's box without
 * being cut off. SetClip rebuilds the clip in several cases: the list is replaced or edited, a
 * listed shape changes size or visibility, the element itself resizes, or ClippingUpdateTrigger
 * changes value. Size and visibility handlers move between shapes as they enter and leave the
 * list. Until the behavior is attached, SetClip does nothing, and the first clip then comes from
 * the element's first SizeChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Shapes;
using WPFCommonControls.ExtensionMethods;

namespace WPFTimeline.AttachedBehaviors
{
    public class ClipGeometryFromShapesBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Holds the shapes whose bounds widen the clip. Replacing the collection moves the
        /// CollectionChanged, SizeChanged and IsVisibleChanged handlers from the old shapes to the
        /// new ones before the clip is rebuilt.
        /// </summary>
        public static readonly DependencyProperty ShapeListProperty =
            DependencyProperty.Register("ShapeList", typeof(ObservableCollection<System.Windows.Shapes.Shape>),
                typeof(ClipGeometryFromShapesBehavior), new PropertyMetadata(null, (OnShapeListPropertyChanged)));

        public ObservableCollection<System.Windows.Shapes.Shape> ShapeList
        {
            get { return (ObservableCollection<Shape>)GetValue(ShapeListProperty); }
            set { SetValue(ShapeListProperty, value); }
        }

        private static void OnShapeListPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClipGeometryFromShapesBehavior clipGeometryFromShapesBehavior =
                (ClipGeometryFromShapesBehavior)sender;

            if (e.OldValue != null)
            {
                (e.OldValue as ObservableCollection<System.Windows.Shapes.Shape>).CollectionChanged -=
                    clipGeometryFromShapesBehavior.OnShapeListChanged;
                foreach (Shape oldShape in (ObservableCollection<System.Windows.Shapes.Shape>)e.OldValue)
                {
                    oldShape.SizeChanged -= clipGeometryFromShapesBehavior.OnSizeChanged;
                    oldShape.IsVisibleChanged -= clipGeometryFromShapesBehavior.OnIsVisibleChanged;
                }
            }
            if (e.NewValue != null)
            {
                (e.NewValue as ObservableCollection<System.Windows.Shapes.Shape>).CollectionChanged +=
                    clipGeometryFromShapesBehavior.OnShapeListChanged;
                foreach (Shape newShape in (ObservableCollection<System.Windows.Shapes.Shape>)e.NewValue)
                {
                    newShape.SizeChanged += clipGeometryFromShapesBehavior.OnSizeChanged;
                    newShape.IsVisibleChanged += clipGeometryFromShapesBehavior.OnIsVisibleChanged;
                }
            }
            clipGeometryFromShapesBehavior.SetClip();
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so a caller that wants a rebuild
        /// flips the bool; setting true when it is already true does nothing.
        /// </summary>
        public static readonly DependencyProperty ClippingUpdateTriggerProperty =
            DependencyProperty.Register("ClippingUpdateTrigger", typeof(bool),
                typeof(ClipGeometryFromShapesBehavior),
                new PropertyMetadata(false, OnClippingUpdateTriggerChanged));

        public bool ClippingUpdateTrigger
        {
            get { return (bool)GetValue(ClippingUpdateTriggerProperty); }
            set { SetValue(ClippingUpdateTriggerProperty, value); }
        }

        private static void OnClippingUpdateTriggerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClipGeometryFromShapesBehavior behavior = (ClipGeometryFromShapesBehavior)sender;
            behavior.SetClip();
        }

        /// <summary>
        /// Hooks the added shapes, unhooks the removed ones, then rebuilds, so a shape that leaves
        /// the list stops triggering updates and no longer widens the clip.
        /// </summary>
        private void OnShapeListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var newItem in e.NewItems)
                {
                    (newItem as Shape).SizeChanged += OnSizeChanged;
                    (newItem as Shape).IsVisibleChanged += OnIsVisibleChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    (oldItem as Shape).SizeChanged -= OnSizeChanged;
                    (oldItem as Shape).IsVisibleChanged -= OnIsVisibleChanged;
                }
            }

            SetClip();
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetClip();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetClip();
        }

        private void SetClip()
        {
            if (AssociatedObject == null)
                return;
            // Nonzero fill over rectangles of the same winding yields their union. Starting with
            // the element's own rectangle keeps the whole element visible, so the shapes can only
            // add area.
            GeometryGroup fullClip = new GeometryGroup { FillRule = FillRule.Nonzero };
            fullClip.Children.Add(new RectangleGeometry(new Rect(AssociatedObject.RenderSize)));
            // A null ShapeList is treated as empty, which leaves the clip equal to the element's
            // own rectangle.
            foreach (Shape shape in ShapeList ?? new ObservableCollection<Shape>())
            {
                if (shape.IsVisible)
                {
                    Size renderSize = shape.RenderSize;
                    // A shape with a 0 by 0 render size adds nothing here; once it gets a real
                    // size, its SizeChanged rebuilds the clip with it included.
                    if (!renderSize.Equals(default(Size)))
                    {
                        // Bounds are taken with AssociatedObject as the reference so they share
                        // the clip's coordinate space.
                        Rect bounds = shape.GetBounds(AssociatedObject);
                        RectangleGeometry geometryGroup = new RectangleGeometry(bounds);
                        fullClip.Children.Add(geometryGroup);
                    }
                }
            }

            AssociatedObject.Clip = fullClip;
        }

        /// <summary>
        /// Watches the element's own size, since the base rectangle of the clip is its RenderSize.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += OnSizeChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= OnSizeChanged;
        }
    }
}

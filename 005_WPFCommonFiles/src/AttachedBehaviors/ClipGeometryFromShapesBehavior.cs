/*
 * Sets the associated element's Clip to the union of the element's own rectangle and the
 * rectangles of the visible shapes in ShapeList. SetClip rebuilds the whole geometry each time it
 * runs. It runs when ShapeList is replaced, when its items change, when a listed shape changes
 * size or visibility, when ClippingUpdateTrigger changes, and when the element itself is resized.
 * Size and visibility handlers follow the collection: shapes get them on entering the current
 * ShapeList and lose them on leaving it.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Shapes;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ClipGeometryFromShapesBehavior : Behavior<FrameworkElement>
    {
        #region ShapeListDependencyProperty

        /// <summary>
        /// Holds the shapes whose bounds are added to the clip; null is treated as an empty list in
        /// SetClip.
        /// </summary>
        public static readonly DependencyProperty ShapeListProperty = DependencyProperty.Register(
            nameof(ShapeList),
            typeof(ObservableCollection<Shape>),
            typeof(ClipGeometryFromShapesBehavior),
            new PropertyMetadata(null, OnShapeListPropertyChanged)
        );

        public ObservableCollection<Shape> ShapeList
        {
            get => (ObservableCollection<Shape>)GetValue(ShapeListProperty);
            set => SetValue(ShapeListProperty, value);
        }

        private static void OnShapeListPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Swaps the CollectionChanged subscription from the old collection to the new one.
            // Shapes already in the new collection get size and visibility handlers, and the clip
            // is rebuilt when the behaviour is attached.
            ClipGeometryFromShapesBehavior clipFromShapesBehavior = (ClipGeometryFromShapesBehavior)sender;

            if (e.OldValue != null)
            {
                ((ObservableCollection<Shape>)e.OldValue).CollectionChanged -= clipFromShapesBehavior.OnShapeListChanged;
                foreach (Shape shape in (ObservableCollection<Shape>)e.OldValue)
                {
                    shape.SizeChanged -= clipFromShapesBehavior.OnSizeChanged;
                    shape.IsVisibleChanged -= clipFromShapesBehavior.OnIsVisibleChanged;
                }
            }

            if (e.NewValue != null)
            {
                ((ObservableCollection<Shape>)e.NewValue).CollectionChanged += clipFromShapesBehavior.OnShapeListChanged;
                foreach (Shape shape in (ObservableCollection<Shape>)e.NewValue)
                {
                    shape.SizeChanged += clipFromShapesBehavior.OnSizeChanged;
                    shape.IsVisibleChanged += clipFromShapesBehavior.OnIsVisibleChanged;
                }

                // Before attachment there is no element to clip, so the first clip then waits for
                // the element's first SizeChanged.
                if (clipFromShapesBehavior.AssociatedObject != null)
                {
                    clipFromShapesBehavior.SetClip();
                }
            }
        }
        
        #endregion ShapeListDependencyProperty

        #region ClippingUpdateTriggerProperty

        /// <summary>
        /// The value itself is never read; because the changed callback fires only when the value
        /// actually changes, flipping it between true and false is what forces a rebuild, and
        /// setting the same value twice rebuilds once.
        /// </summary>
        public static readonly DependencyProperty ClippingUpdateTriggerProperty = DependencyProperty.Register(
            nameof(ClippingUpdateTrigger),
            typeof(bool),
            typeof(ClipGeometryFromShapesBehavior),
            new PropertyMetadata(false, OnClippingUpdateTriggerChanged)
        );

        public bool ClippingUpdateTrigger
        {
            get => (bool)GetValue(ClippingUpdateTriggerProperty);
            set => SetValue(ClippingUpdateTriggerProperty, value);
        }

        private static void OnClippingUpdateTriggerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ClipGeometryFromShapesBehavior)sender).SetClip();
        }

        #endregion ClippingUpdateTriggerProperty

        /// <summary>
        /// Keeps per-shape handlers in step with collection edits. A Reset carries no OldItems, so
        /// shapes cleared that way keep their handlers.
        /// </summary>
        private void OnShapeListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Shape shape in e.NewItems)
                {
                    shape.SizeChanged += OnSizeChanged;
                    shape.IsVisibleChanged += OnIsVisibleChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Shape shape in e.OldItems)
                {
                    shape.SizeChanged -= OnSizeChanged;
                    shape.IsVisibleChanged -= OnIsVisibleChanged;
                }
            }

            // Runs for every kind of collection change, including moves and replacements, since
            // any of them can change the set of rectangles.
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

        /// <summary>
        /// Rebuilds the clip from scratch. For example, a 200x100 element with one visible laid-out
        /// shape and one collapsed shape gets a group of two rectangles: the element's and the
        /// visible shape's.
        /// </summary>
        private void SetClip()
        {
            // Handlers from ShapeList can fire before attachment or after detaching, when there is
            // no element to clip.
            if (AssociatedObject == null)
            {
                return;
            }
            // The Nonzero fill rule joins the shapes and the element's rectangle, so where they
            // overlap the area stays in the clip.
            GeometryGroup clippingGeometry = new GeometryGroup { FillRule = FillRule.Nonzero };
            // Starting with the element's full RenderSize keeps the element's own area visible;
            // the shapes can only widen the clip.
            clippingGeometry.Children.Add(new RectangleGeometry(new Rect(AssociatedObject.RenderSize)));
            foreach (Shape shape in ShapeList ?? new ObservableCollection<Shape>())
            {
                // Hidden or collapsed shapes add nothing, and their IsVisibleChanged handler
                // rebuilds the clip when they reappear.
                if (shape.IsVisible)
                {
                    Size shapeSize = shape.RenderSize;
                    // A shape not yet laid out has a 0x0 RenderSize and is skipped; its
                    // SizeChanged after layout triggers a rebuild that includes it.
                    if (!shapeSize.Equals(default(Size)))
                    {
                        RectangleGeometry geometry = new RectangleGeometry(shape.GetBounds(AssociatedObject));
                        clippingGeometry.Children.Add(geometry);
                    }
                }
            }
            
               // Assigning a new geometry replaces any earlier Clip on the element, including one
               // set elsewhere.
               AssociatedObject.Clip = clippingGeometry;

        }

        /// <summary>
        /// The element's own resizes also drive SetClip, because the base rectangle uses its
        /// RenderSize.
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

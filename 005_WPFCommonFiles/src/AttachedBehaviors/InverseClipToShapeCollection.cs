/*
 * Clips the attached element so it is hidden under the visible shapes in ShapeList and shows
 * everywhere else. SetClip rebuilds the whole clip each time it runs. It is called when the
 * element resizes, when shapes are added or removed, when a listed shape resizes, and when
 * ClippingUpdateTrigger changes. Assigning ShapeList moves the CollectionChanged subscription from
 * the old collection to the new one.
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
	public class InverseClipToShapeCollection : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty ShapeListProperty = DependencyProperty.Register("ShapeList", typeof(ObservableCollection<Shape>), typeof(InverseClipToShapeCollection), new PropertyMetadata(null, OnShapeListPropertyChanged));

		public ObservableCollection<System.Windows.Shapes.Shape> ShapeList
		{
			get => (ObservableCollection<Shape>)GetValue(ShapeListProperty);
			set => SetValue(ShapeListProperty, value);
		}

		/// <summary>
		/// The value itself means nothing. Any change in either direction, such as toggling it from
		/// a binding, makes SetClip recompute the clip on demand.
		/// </summary>
		public static readonly DependencyProperty ClippingUpdateTriggerProperty = DependencyProperty.Register("ClippingUpdateTrigger", typeof(bool), typeof(InverseClipToShapeCollection), new PropertyMetadata(false, OnClippingUpdateTriggerChanged));

		public bool ClippingUpdateTrigger
		{
			get => (bool)GetValue(ClippingUpdateTriggerProperty);
			set => SetValue(ClippingUpdateTriggerProperty, value);
		}

		static void OnClippingUpdateTriggerChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((InverseClipToShapeCollection)sender).OnClippingUpdateTriggerChanged();
		}

		void OnClippingUpdateTriggerChanged()
		{
			SetClip();
		}

		static void OnShapeListPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((InverseClipToShapeCollection)sender).OnMarkerFlagListChanged(e);
		}

		void OnMarkerFlagListChanged(DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue != null)
			{
				((ObservableCollection<Shape>)e.OldValue).CollectionChanged -= OnShapeListChanged;
			}

			if (e.NewValue != null)
			{
				((ObservableCollection<Shape>)e.NewValue).CollectionChanged += OnShapeListChanged;
			}
		}

		void OnShapeListChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				// Each added shape's SizeChanged is subscribed so its cutout follows layout and
				// resizing. Removed shapes are unsubscribed so they stop triggering updates.
				foreach (Shape item in e.NewItems)
				{
					item.SizeChanged += OnSizeChanged;
				}
			}

			if (e.OldItems != null)
			{
				foreach (Shape item in e.OldItems)
				{
					item.SizeChanged -= OnSizeChanged;
				}
			}
			SetClip();
		}

		void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			SetClip();
		}

		void SetClip()
		{
			// A GeometryGroup fills with the EvenOdd rule by default. A point inside both the full
			// rectangle and one shape's bounds is therefore covered twice and left out of the
			// clip, which cuts the hole.
			GeometryGroup group = new GeometryGroup();

			// start with a rectangle of the entire area
			group.Children.Add(new RectangleGeometry(new Rect(AssociatedObject.RenderSize)));

			// cut out the areas for each of our items
			if (ShapeList != null)
			{
				foreach (Shape shape in ShapeList)
				{
					if (shape.Visibility == Visibility.Visible)
					{
						// A RenderSize of 0 by 0 means the shape has no rendered area yet, so it
						// adds no cutout.
						if (!shape.RenderSize.Equals(default(Size)))
						{
							RectangleGeometry rect = new RectangleGeometry(shape.GetBounds(AssociatedObject));
							group.Children.Add(rect);
						}
					}
				}
			}

			AssociatedObject.Clip = group;
		}

		protected override void OnAttached()
		{
			AssociatedObject.SizeChanged += OnSizeChanged;
		}
	}
}

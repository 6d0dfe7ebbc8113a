/*
 * Keeps a Popup aligned with its target by asking the Popup to reposition itself whenever a chosen
 * routed event fires, or a chosen dependency property changes, on RepositionTarget. OnSetup takes
 * the Popup and falls back to its PlacementTarget when RepositionTarget is not data-bound, then
 * hooks handlers on the target. OnCleanup unhooks them. When RepositionTarget changes, its
 * callback moves the handlers from the old target to the new one. Repositioning calls Popup's
 * non-public Reposition method by reflection, and setting PixelsPerFrame also triggers it through
 * the coerce callback.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonRoutines;
using System.Reflection;

namespace WPFTimeline.AttachedBehaviors
{
	internal class PopupPositioner : SafeBehavior<Popup>
	{
		public static readonly DependencyProperty RepositionTargetProperty;
		public static readonly DependencyProperty PixelsPerFrameProperty;

		/// <summary>
		/// Passed to AddHandler, so when true the routed-event handler also runs for events that
		/// are already marked handled.
		/// </summary>
		public bool HandledEventsToo { get; set; }

		/// <summary>
		/// Either trigger may be null; only a non-null one gets a handler.
		/// </summary>
		public RoutedEvent RepositionRoutedEvent { get; set; }

		public DependencyProperty RepositionDependencyProperty { get; set; }

		private Popup _attachedElement;

		public UIElement RepositionTarget
		{
			get => (UIElement)GetValue(RepositionTargetProperty);
			set => SetValue(RepositionTargetProperty, value);
		}

		protected override void OnSetup()
		{
			_attachedElement = AssociatedObject;

			// The PlacementTarget fallback is applied only when RepositionTarget is not bound,
			// because setting a local value would replace the binding.
			if (!System.Windows.Data.BindingOperations.IsDataBound(this, RepositionTargetProperty))
				RepositionTarget = _attachedElement.PlacementTarget;

			// Reattach to the current target even when its value did not change since cleanup.
			RemoveHandlers(RepositionTarget);
			AddHandlers(RepositionTarget);
		}

		protected override void OnCleanup()
		{
			RemoveHandlers(RepositionTarget);
		}

		private void AddHandlers(UIElement uielement)
		{
			if (uielement == null)
			{
				return;
			}

			if (RepositionRoutedEvent != null)
			{
				uielement.AddHandler(RepositionRoutedEvent, new RoutedEventHandler(RepositionHandler), HandledEventsToo);
			}
			if (RepositionDependencyProperty != null)
			{
				// Subscribes through the property descriptor for the element's runtime type;
				// RemoveHandlers resolves the same descriptor in order to unsubscribe.
				DependencyPropertyDescriptor.FromProperty(RepositionDependencyProperty, uielement.GetType()).AddValueChanged(uielement, RepositionHandler);
			}
		}

		private void RemoveHandlers(UIElement uielement)
		{
			if (uielement == null)
			{
				return;
			}

			if (RepositionRoutedEvent != null)
			{
				// A new delegate matches the one that was added, since delegates compare equal by
				// target and method.
				uielement.RemoveHandler(RepositionRoutedEvent, new RoutedEventHandler(RepositionHandler));
			}
			if (RepositionDependencyProperty != null)
			{
				DependencyPropertyDescriptor.FromProperty(RepositionDependencyProperty, uielement.GetType()).RemoveValueChanged(uielement, RepositionHandler);
			}
		}

		private static void OnRepositionTargetChanged(Object sender, DependencyPropertyChangedEventArgs e)
		{
			// Static callback; the sender is the behavior instance whose RepositionTarget changed.
			PopupPositioner pp = sender as PopupPositioner;
			// Old and new values are checked separately, so a change from null only adds handlers
			// and a change to null only removes them.
			if (e.OldValue != null)
			{
				pp.RemoveHandlers((UIElement)e.OldValue);
			}
			if (e.NewValue != null)
			{
				pp.AddHandlers((UIElement)e.NewValue);
			}
		}

		/// <summary>
		/// Serves both the routed event and the value-changed callback, since both pass a sender
		/// and EventArgs-compatible arguments.
		/// </summary>
		private void RepositionHandler(Object sender, System.EventArgs e)
		{
			RepositionPopup();
		}

		private void RepositionPopup()
		{
			// Does nothing until OnSetup has stored the popup.
			if (_attachedElement != null)
			{
				typeof(Popup).InvokeMember(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Reposition"), BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance, null, _attachedElement, null);
			}
		}

		public double PixelsPerFrame
		{
			get => (double)GetValue(PixelsPerFrameProperty);
			set => SetValue(PixelsPerFrameProperty, value);
		}

		static PopupPositioner()
		{
			RepositionTargetProperty = DependencyProperty.Register("RepositionTarget", typeof(UIElement), typeof(PopupPositioner), new PropertyMetadata(null, OnRepositionTargetChanged));

			PixelsPerFrameProperty = DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(PopupPositioner), new FrameworkPropertyMetadata(0d, OnPixelsPerFrameChanged, CoercePixelsPerFrameChanged));
		}

		private static void OnPixelsPerFrameChanged(Object sender, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Coercion serves only as a hook: once the popup is attached it repositions it, then
		/// returns the value unchanged.
		/// </summary>
		private static Object CoercePixelsPerFrameChanged(DependencyObject d, Object value)
		{
			PopupPositioner positioner = d as PopupPositioner;
			if (positioner != null && positioner._attachedElement != null)
			{
				positioner.OnPixelsPerFrameChanged();
			}
			return (double)value;
		}

		private void OnPixelsPerFrameChanged()
		{
			RepositionPopup();
		}
	}

}

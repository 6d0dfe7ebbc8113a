/*
 * Replaces the attached element's cursor with the Cursor property's value while a mouse button is
 * held, then restores the previous cursor on release. Each press saves the element's current
 * cursor in _origCursor, and the next release puts it back. OnDetaching removes both handlers that
 * OnAttached registered.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ChangeCursorOnMouseDownBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty CursorProperty = DependencyProperty.Register("Cursor",
                                                                                               typeof(Cursor),
                                                                                               typeof(
                                                                                               ChangeCursorOnMouseDownBehavior),
                                                                                               new PropertyMetadata(null));

		private FrameworkElement _attachedElement;
		private Cursor _origCursor;

		protected override void OnAttached()
		{
			_attachedElement = AssociatedObject;
			// Passing true for handledEventsToo makes these handlers run even when a child control
			// has already marked the mouse event handled, as a button does with its own clicks.
			_attachedElement.AddHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(_attachedElement_MouseDown), true);
			_attachedElement.AddHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(_attachedElement_MouseUp), true);
		}

		protected override void OnDetaching()
		{
			// RemoveHandler matches by target and method, so a new delegate instance still removes
			// the handler added in OnAttached.
			_attachedElement.RemoveHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(_attachedElement_MouseDown));
			_attachedElement.RemoveHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(_attachedElement_MouseUp));
		}

		private void _attachedElement_MouseDown(object sender, MouseButtonEventArgs e)
		{
			_origCursor = _attachedElement.Cursor;
			_attachedElement.Cursor = Cursor;
		}

		private void _attachedElement_MouseUp(object sender, MouseButtonEventArgs e)
		{
			_attachedElement.Cursor = _origCursor;
		}

		public Cursor Cursor
        {
            get => (Cursor) GetValue(CursorProperty);
			set => SetValue(CursorProperty, value);
		}
    }
}

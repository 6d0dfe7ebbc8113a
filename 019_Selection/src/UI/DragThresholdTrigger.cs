/*
 * Turns a press-and-move of one chosen mouse button on a FrameworkElement into action invocations
 * once the pointer has moved the system drag distance away from where the press began. MouseDown
 * records the start point and resets the shared path, MouseMove adds to that path and fires, and
 * MouseUp ends the drag. Actions receive a DragThresholdEventArgs carrying the start point, the
 * current point and a copy of the path.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace Selection.UI;

/// <summary>
/// Usage example:
///
/// <![CDATA[
/// <Ellipse>
///		<i:Interaction.Triggers>
///			<b:DragThresholdTrigger Button="Left">
///				<b:ChangePropertyAction Target="{Binding Path=Points}"
///										PropertyName="Points">
///					<b:ChangePropertyAction.Value>
///						<MultiBinding Converter="{StaticResource OffsetForCenteringConverter}">
///							<Binding Path="CurPos"/>
///							<Binding Source="{StaticResource bDragEllipseSizeMinusOneSize}"/>
///						</MultiBinding>
///					</b:ChangePropertyAction.Value>
///				</b:ChangePropertyAction>
///			</b:DragThresholdTrigger>
///		</i:Interaction.Triggers>
///	</Ellipse>
/// ]]>
/// </summary>
public class DragThresholdTrigger : TriggerBase<DependencyObject>
{
#region Button Property

	/// <summary>
	/// Define a dependency property to store the action property
	/// </summary>
	public static readonly DependencyProperty ButtonProperty =
		DependencyProperty.Register("Button", typeof(MouseButton), typeof(DragThresholdTrigger),
			new PropertyMetadata(MouseButton.Left));

	/// <summary>
	/// Only MouseDown checks this button; MouseUp ends the drag whichever button is released.
	/// </summary>
	public MouseButton Button
	{
		get => (MouseButton)GetValue(ButtonProperty);
		set => SetValue(ButtonProperty, value);
	}

#endregion

	/// <summary>
	/// Handlers are hooked only when the associated object is a FrameworkElement, so on any other
	/// DependencyObject the trigger never fires; with a null object it returns before calling
	/// base.OnAttached.
	/// </summary>
	protected override void OnAttached()
	{
		if (AssociatedObject == null)
		{
			return;
		}

		_associatedElement = AssociatedObject as FrameworkElement;

		if (_associatedElement != null)
		{
			_associatedElement.MouseDown += AssociatedObject_MouseDown;
			_associatedElement.MouseMove += AssociatedObject_MouseMove;
			_associatedElement.MouseUp += AssociatedObject_MouseUp;
		}

		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		if (AssociatedObject == null)
		{
			return;
		}

		// Handlers exist only if OnAttached found a FrameworkElement.
		if (_associatedElement != null)
		{
			_associatedElement.MouseDown -= AssociatedObject_MouseDown;
			_associatedElement.MouseMove -= AssociatedObject_MouseMove;
			_associatedElement.MouseUp -= AssociatedObject_MouseUp;
		}

		base.OnDetaching();
	}

	private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
	{
		if (e.ChangedButton == Button)
		{
			isMouseDown = true;
			// Positions are taken relative to the associated element, so the start and every later
			// point share one origin. Clearing here drops the previous drag's path, which MouseUp
			// leaves in place.
			_startMousePos = Mouse.GetPosition(_associatedElement);
			_dragPoints.Clear();
			_dragPoints.Add(_startMousePos);
		}
	}

	private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
	{
		isMouseDown = false;
	}

	private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
	{
		if (isMouseDown)
		{
			var currentMousePos = Mouse.GetPosition(_associatedElement);
			_dragPoints.Add(currentMousePos);

			// Either axis alone can pass the threshold. With a system value of 4 and a start of
			// (10,10), a move to (13,14) fires because the Y change is 4. Once past the threshold,
			// every later move fires again with a longer path, not just the first.
			if (Math.Abs(currentMousePos.X - _startMousePos.X) >= SystemParameters.MinimumHorizontalDragDistance ||
			    Math.Abs(currentMousePos.Y - _startMousePos.Y) >= SystemParameters.MinimumVerticalDragDistance)
			{
				// Points are copied into a fresh collection, so the actions keep a snapshot that
				// later Add or Clear calls on _dragPoints do not change.
				var eventArgs = new DragThresholdEventArgs
				{
					DragStartPos = _startMousePos,
					DragCurPos = currentMousePos,
					DragPoints = new PointCollection()
				};

				foreach (var point in _dragPoints)
				{
					eventArgs.DragPoints.Add(point);
				}

				InvokeActions(eventArgs);
			}
		}
	}

	private readonly PointCollection _dragPoints = new PointCollection();
	private          Point           _startMousePos;

	// The bool lets us distinguish between a mouse leave and mouse up.
	private bool isMouseDown;
	private FrameworkElement _associatedElement;
}

using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Selection.UI;

/// <summary>
/// Usage example:
///
/// <![CDATA[
/// <Ellipse>
///		<i:Interaction.Triggers>
///			<b:MouseClickTrigger Button="Left">
///				<b:ChangePropertyAction Target="{Binding Path=ShowCorrectButton}" PropertyName="IsChecked" Value="true"/>
///			</b:MouseClickTrigger>
///		</i:Interaction.Triggers>
///	</Ellipse>
/// ]]>
/// </summary>
public class MouseClickTrigger : TriggerBase<DependencyObject>
{
#region Button Property

	/// <summary>
	/// Define a dependency property to store the action property
	/// </summary>
	public static readonly DependencyProperty ButtonProperty =
		DependencyProperty.Register("Button", typeof(MouseButton), typeof(MouseClickTrigger),
			new PropertyMetadata(MouseButton.Left));

	public MouseButton Button
	{
		get => (MouseButton)GetValue(ButtonProperty);
		set => SetValue(ButtonProperty, value);
	}

#endregion

	protected override void OnAttached()
	{
		if (AssociatedObject == null)
		{
			return;
		}

		// Only FrameworkElement hosts are hooked; other objects attach silently without firing.
		_associatedElement = AssociatedObject as FrameworkElement;

		if (_associatedElement != null)
		{
			// Preview events are used so the press is seen even if a child handles the bubbling
			// event.
			_associatedElement.PreviewMouseDown += AssociatedObject_MouseDown;
			_associatedElement.PreviewMouseUp += AssociatedObject_MouseUp;
		}

		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		if (_associatedElement == null)
		{
			return;
		}

		_associatedElement.PreviewMouseDown -= AssociatedObject_MouseDown;
		_associatedElement.PreviewMouseUp -= AssociatedObject_MouseUp;

		base.OnDetaching();
	}

	private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
	{
		// Only presses directly on this element count, not ones on its children.
		if (e.ChangedButton == Button && e.OriginalSource == _associatedElement)
		{
			_mouseDown = true;
		}
	}

	private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
	{
		// When the mouse goes back up, see if the key down
		// was on this UI element and also if the
		// MouseDown was on the element as well.
		if (_mouseDown && e.ChangedButton == Button && e.OriginalSource == _associatedElement)
		{
			// A release elsewhere leaves _mouseDown set, so a later release on the element can
			// complete the click.
			_mouseDown = false;
			InvokeActions(null);
		}
	}

	private bool _mouseDown;

	private FrameworkElement _associatedElement;
}

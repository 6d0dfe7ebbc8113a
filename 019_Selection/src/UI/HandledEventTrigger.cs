using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Selection.UI;

/// <summary>
/// This EventTrigger gives you the option to turn off bubbling for any
/// routed events.  Note that in 'preview' events, setting Handled to true
/// means that the 'bubbled' events will not be generated for this
/// event, which is the opposite of regular events (that set Handled=true
/// turns off tunneling).
///
/// Use like this:
///
///	<e:HandledEventTrigger EventName="PreviewMouseLeftButtonDown" Handled="True">
///		<i:InvokeCommandAction Command="{Binding TheCommand}"
///                               CommandParameter="{Binding CommandParameter}">
///		</i:InvokeCommandAction>
///	</e:HandledEventTrigger >
///
/// I used this (in combination with the InvokeCommandAction of 'Command', not MethodName)
/// to get a simple dialog box moving around.  By calling this command whenever the window is clicked,
/// and setting the Window's position to that value, the window can be moved around.  However,
/// we need to stop the bubbling of the event, or else the call to Command will also bubble up and try to
/// move the window to the wrong place.
///
/// </summary>
internal class HandledEventTrigger : Microsoft.Xaml.Behaviors.EventTrigger
{
#region Handled Property

	public static readonly DependencyProperty HandledProperty =
		DependencyProperty.Register("Handled", typeof(bool), typeof(HandledEventTrigger),
			new PropertyMetadata(false));

	public bool Handled
	{
		get => (bool)GetValue(HandledProperty);
		set => SetValue(HandledProperty, value);
	}

#endregion

	protected override void OnEvent(System.EventArgs eventArgs)
	{
		if (eventArgs is RoutedEventArgs routedEventArgs)
		{
			// The routed event's Handled is overwritten with this property before the actions run,
			// so false also clears a Handled already set by earlier handlers.
			bool oldHandledValue = Handled;
			bool newHandledValue = oldHandledValue;
			routedEventArgs.Handled = oldHandledValue;
		}

		base.OnEvent(eventArgs);
	}
}

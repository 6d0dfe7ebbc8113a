/*
 * Lets the arrow keys move the system mouse cursor while the window has focus. The first arrow
 * press moves the cursor at once and starts a timer with a 250 ms delay. Every tick moves the
 * cursor again and drops the interval to 25 ms, which gives a key-repeat feel. The timer stops
 * once no arrow key is held. Holding Alt makes each step 10 pixels instead of 1.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;

namespace Selection.UI
{
  class ArrowKeysToMousePositionBehavior : Behavior<Window>
  {
    const int SmallPixelChange = 1;
    const int LargePixelChange = 10;

    /// <summary>
    /// Its IsEnabled flag shows whether repeating is already running, which keeps repeated KeyDown
    /// events from restarting it.
    /// </summary>
    readonly DispatcherTimer _timer = new DispatcherTimer();

    protected override void OnAttached()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
      AssociatedObject.PreviewKeyUp += AssociatedObject_PreviewKeyUp;
      _timer.Tick += _timer_Tick;
    }

    void _timer_Tick(object sender, EventArgs e)
    {
      UpdateMousePositionFromArrowKeyState();
      // After the first tick the interval is shortened, so continued holding moves the cursor
      // quickly.
      _timer.Interval = TimeSpan.FromMilliseconds(25);
    }

    void UpdateMousePositionFromArrowKeyState()
    {
      var mousePosition = MouseUtils.GetMousePosition();
      var originalPosition = mousePosition;

      var upKeyDown = Keyboard.IsKeyDown(Key.Up);
      var downKeyDown = Keyboard.IsKeyDown(Key.Down);
      var leftKeyDown = Keyboard.IsKeyDown(Key.Left);
      var rightKeyDown = Keyboard.IsKeyDown(Key.Right);
      int pixelChange = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) ? LargePixelChange : SmallPixelChange;

      // Opposite keys held together cancel each other on that axis, leaving it unchanged.
      if (upKeyDown && !downKeyDown)
      {
        mousePosition.Y -= pixelChange;
      }
      else if (downKeyDown && !upKeyDown)
      {
        mousePosition.Y += pixelChange;
      }

      if (leftKeyDown && !rightKeyDown)
      {
        mousePosition.X -= pixelChange;
      }
      else if (rightKeyDown && !leftKeyDown)
      {
        mousePosition.X += pixelChange;
      }

      // Set the mouse position if any of the keys are down and the position has changed
      if (originalPosition != mousePosition)
      {
        MouseUtils.SetMousePosition(mousePosition);
      }
    }

    protected override void OnDetaching()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
      AssociatedObject.PreviewKeyUp -= AssociatedObject_PreviewKeyUp;
    }

    private bool isAnyArrowKeyDown()
    {
      return
        Keyboard.IsKeyDown(Key.Up) ||
        Keyboard.IsKeyDown(Key.Down) ||
        Keyboard.IsKeyDown(Key.Left) ||
        Keyboard.IsKeyDown(Key.Right);
    }

    void AssociatedObject_PreviewKeyUp(object sender, KeyEventArgs e)
    {
      // Stops only when no arrow key is still held, so releasing one of two held keys keeps the
      // movement going.
      if (!this.isAnyArrowKeyDown())
      {
        _timer.Stop();
      }
    }

    void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Keyboard auto-repeat sends repeated KeyDown events; checking IsEnabled keeps them from
      // resetting the 250 ms start delay.
      if (_timer.IsEnabled == false && this.isAnyArrowKeyDown())
      {
        UpdateMousePositionFromArrowKeyState();
        _timer.Interval = TimeSpan.FromMilliseconds(250);
        _timer.Start();
      }
    }
  }
}

using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// Tells a space tap from a space hold, and notes Enter, for KeyPressInterceptorBehavior. A hold
	/// starts with the first auto-repeat of the space key, so the system's keyboard delay is what
	/// makes a press longer than a tap. Keys typed into a text box, and keys
	/// that no command listens for, are left to the other controls.
	/// </summary>
	public class KeyPressInterceptor
	{
		private bool _spaceIsDown;
		private bool _spaceHoldStarted;

		public event EventHandler SpaceWasPressed;

		public event EventHandler EnterWasPressed;

		public event EventHandler SpaceHoldStarted;

		public event EventHandler SpaceHoldCompleted;

		/// <summary>
		/// Takes one key down or key up; returns true when the key was claimed here.
		/// </summary>
		public bool KeyPressHandled(Key key, object originalSource, bool isRepeat, bool isUp)
		{
			if (originalSource is TextBoxBase)
			{
				return false;
			}

			if (key == Key.Enter && EnterWasPressed != null)
			{
				if (!isUp && !isRepeat)
				{
					EnterWasPressed(this, EventArgs.Empty);
				}
				return true;
			}

			if (key != Key.Space || (SpaceWasPressed == null && SpaceHoldStarted == null && SpaceHoldCompleted == null))
			{
				return false;
			}

			if (isUp)
			{
				if (_spaceHoldStarted)
				{
					SpaceHoldCompleted?.Invoke(this, EventArgs.Empty);
				}
				else if (_spaceIsDown)
				{
					SpaceWasPressed?.Invoke(this, EventArgs.Empty);
				}
				_spaceIsDown = false;
				_spaceHoldStarted = false;
			}
			else if (!isRepeat)
			{
				_spaceIsDown = true;
				_spaceHoldStarted = false;
			}
			else if (_spaceIsDown && !_spaceHoldStarted)
			{
				_spaceHoldStarted = true;
				SpaceHoldStarted?.Invoke(this, EventArgs.Empty);
			}
			return true;
		}
	}
}

/*
 * Gets a window of one type from a factory on the first read of Window and keeps it until
 * Shutdown, setting its parent on each read when a parent provider is given; with lifetime
 * management on, the Closed handler drops the reference, so the next read asks the factory for a
 * fresh window.
 */
using System;
using System.Diagnostics;
using Identity.Product.UI;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services.Impl;

internal class WindowAccess<T> where T : IWindow
{
	private IWindow _window;

	private readonly IWindowFactory _wndFactory;

	private readonly WindowType _windowType;

	private readonly Func<nint> _parentWindowProvider;

	private readonly bool _managedWnd;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public T Window
	{
		get
		{
			if (_window == null)
			{
				_window = _wndFactory.GetWindow(_windowType);
				if (_managedWnd)
				{
					_window.Closed += delegate
					{
						_window.ViewModel = null;
						_window = null;
					};
				}
			}
			if (_parentWindowProvider != null)
			{
				nint parentHwnd = _parentWindowProvider();
				// A zero handle leaves the current parent in place, and an unchanged handle is not
				// assigned again.
				if (!parentHwnd.Equals(IntPtr.Zero) && !parentHwnd.Equals(_window.ParentHwnd))
				{
					_window.ParentHwnd = parentHwnd;
				}
			}
			return (T)_window;
		}
	}

	public bool HasWindow => _window != null;

	public WindowAccess(IWindowFactory wndFactory, WindowType windowType, Func<nint> parentWindowProvider, bool autoManageWindowLifetime = true)
	{
		_wndFactory = wndFactory;
		_windowType = windowType;
		_parentWindowProvider = parentWindowProvider;
		_managedWnd = autoManageWindowLifetime;
	}

	public void Shutdown(Outcome outcome = Outcome.Yes)
	{
		if (HasWindow)
		{
			_window.ModalResult = outcome;
			_window.Shutdown();
			_window.ViewModel = null;
			_window = null;
		}
	}
}

using System;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Creates a level of abstraction between Camtasias' main window and the content
	/// surfacing editor contained within.
	/// </summary>
	public interface IEventManager {

		/// <summary>
		/// Called when the Show methods are called on the Window object.
		/// </summary>
		event EventHandler<ShowWindowEventArgs> ShowWindow;

		/// <summary>Intercepts the WndProc message of WM_NCHITTEST
		/// This is need to overide the Zone V thead that is taking over the main thread
		/// </summary>
		event EventHandler<NonClientHitTestArgs> NonClientHitTest;

		/// <summary>
		/// Detects when the language input is changed on the keyboard.
		/// </summary>
		event EventHandler<InputLanguageChangedEventArgs> InputLanguageChanged;
	}
}

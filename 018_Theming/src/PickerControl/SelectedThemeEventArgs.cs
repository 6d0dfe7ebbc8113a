/*
 * Carries the newly selected theme, which may be null, to listeners.
 */
using System;
using Theming.Model;

namespace Theming.PickerControl
{
	public class SelectedThemeEventArgs : EventArgs
	{
		public ITheme Theme { get; set; }
	}
}

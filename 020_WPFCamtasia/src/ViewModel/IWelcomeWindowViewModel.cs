/*
 * Welcome window view model contract: it opens a project by path and raises a tutorials-changed
 * event.
 */
using System;

namespace WPFCamtasia.ViewModel
{
	public interface IWelcomeWindowViewModel
	{
		event EventHandler TutorialsChanged;

		void OpenProject(string path);
	}
}

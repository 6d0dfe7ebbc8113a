/*
 * Reports whether the template manager is open and starts a templated project through a string
 * callback.
 */
using System;

namespace WPFCamtasia.Project
{
	public interface ITemplateManagerLauncher
	{
		bool IsTemplateManagerOpen { get; }

		void NewProjectFromTemplate(Action<string> openTemplateProjectFunction);
	}
}

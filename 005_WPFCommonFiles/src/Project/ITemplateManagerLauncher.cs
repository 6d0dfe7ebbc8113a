/*
 * Exposes an open flag and a call that takes an Action<string> callback and a selected template
 * path.
 */
using System;

namespace WPFCommonFiles.Project;

public interface ITemplateManagerLauncher
{
    bool IsTemplateManagerOpen { get; }

    void NewProjectFromTemplate(Action<string> openTemplateProjectFunction, string templatePathSelected);
}

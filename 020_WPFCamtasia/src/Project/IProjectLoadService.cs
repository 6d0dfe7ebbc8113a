/*
 * Loads a project by file name and display name, returns a bool, and offers start and completion
 * events.
 */
using System;

namespace WPFCamtasia.Project
{
    public interface IProjectLoadService
    {
        event EventHandler ProjectLoadStarted;
        event EventHandler ProjectLoadComplete;
        bool LoadProject(string fileName, string displayName);
    }
}

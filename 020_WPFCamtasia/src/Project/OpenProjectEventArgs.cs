/*
 * Event data that carries a project file name, plus a flag that handlers set to report whether the
 * project was opened; the flag starts false.
 */
using System;

namespace WPFCamtasia.Project
{
    public class OpenProjectEventArgs : EventArgs
    {
        public OpenProjectEventArgs(string projectFileName)
        {
            ProjectFileName = projectFileName;
        }

        public string ProjectFileName { get; }

        public bool IsProjectOpened { get; set; } = false;
    }
}

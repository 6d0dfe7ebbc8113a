/*
 * Reports the project's new file name, whether it is a recovery file or a template, and its
 * original file path.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ProjectFileNameChangedEventArgs : EventArgs
    {
        public string ProjectFileName { get; set; }
        public bool IsRecoveryFile { get; set; }
        public string OriginalFilePath { get; set; }
        public bool IsTemplate { get; set; }
    }
}

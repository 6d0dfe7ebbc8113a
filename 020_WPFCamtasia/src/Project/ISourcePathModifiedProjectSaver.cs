using System;
using WPFCommonFiles;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// ISourcePathModifiedProjectSaver provides an API for how the
    /// project saver should perform a SaveSourcePathModifed operation.
    /// It provides a unit-testable interface to examine the internal
    /// behaviors without relying on an external test double.
    /// </summary>
    public interface ISourcePathModifiedProjectSaver
    {
        /// <summary>
        /// The copy function takes two strings and returns a string; each source file is copied
        /// through it. The corruption handler is called when the project is found corrupted during
        /// save.
        /// </summary>
        void Save(
            bool isSave,
            string fileName,
            string projectFileFolder,
            HandleProjectCorruptedOnSaveFunction handleProjectCorrupted,
            Func<string, string, string> modifySourceFilePath);
    }
}

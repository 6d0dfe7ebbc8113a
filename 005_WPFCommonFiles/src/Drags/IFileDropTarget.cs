/*
 * Receives a sequence of file name strings to import.
 */
using System.Collections.Generic;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Drags
{
    public interface IFileDropTarget
    {
        void ImportFiles(IEnumerable<string> files);
    }
}

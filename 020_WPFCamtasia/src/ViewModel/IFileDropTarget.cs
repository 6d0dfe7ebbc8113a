/*
 * Contract letting a view model receive a sequence of file names to import.
 */
using System.Collections.Generic;
using System.Windows;

namespace WPFCamtasia.ViewModel
{
    public interface IFileDropTarget
    {
        void ImportFiles(IEnumerable<string> files);
    }
}

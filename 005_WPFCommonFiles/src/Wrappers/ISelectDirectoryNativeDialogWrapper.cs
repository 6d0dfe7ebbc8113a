/*
 * Opens a folder browser from an initial folder, optionally owned by a given WPF Window.
 */
using System.Windows;

namespace WPFCommonFiles.Wrappers;

public interface ISelectDirectoryNativeDialogWrapper
{
    string OpenBrowseForFolder(string initialFolder);
    string OpenBrowseForFolder(string initialFolder, Window window);


}

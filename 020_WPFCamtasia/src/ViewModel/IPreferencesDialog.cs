/*
 * Abstracts a folder-browse dialog, given an owner window and starting folder.
 */
using System.Windows;

namespace WPFCamtasia.ViewModel
{
    public interface IPreferencesDialog
    {
        string OpenBrowseForFolder(Window parentWindow, string initialFolder);
    }
}

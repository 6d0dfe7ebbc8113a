/*
 * Shows a single-select open-file dialog filtered to .tscproj files and returns the chosen path. A
 * chosen name without that extension brings up an error box instead, and it, like cancelling,
 * returns null. The other methods are standalone extension checks for a project, a zipped project
 * and two template formats. Each lower-cases Path.GetExtension and compares it with one fixed
 * extension.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using WPFCamtasia.Interfaces;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Helpers
{
    public class OpenProjectHelper : IOpenProjectHelper
	{
        public string OpenProjectPrompt(string MRUOpenProjectPath)
        {
            // Opens in the remembered folder only if it still exists; otherwise InitialDirectory
            // is left empty for the dialog's own default.
            OpenFileDialog openFileDialog = new OpenFileDialog
                                                {
                                                    InitialDirectory =
                                                        Directory.Exists(MRUOpenProjectPath)
                                                            ? MRUOpenProjectPath
                                                            : string.Empty,
                                                    Multiselect = false,
                                                    Filter = string.Format(Resources.IDS_Open_Project_Filter, "*.tscproj"),
                                                    FilterIndex = 0,
                                                };

            if (openFileDialog.ShowDialog() == true)
            {
                // The chosen name is checked again; one without the .tscproj extension shows an
                // error box with logging turned off, and the method falls through to return null.
                if (HasValidProjectExtension(openFileDialog.FileName))
                {
                    // Forces a collection of every generation before handing back the path.
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                    return openFileDialog.FileName;
                }

                ReusableDialog.ShowModal(new MessageBoxContent(
                        Resources.IDS_OpenProject_Invalid_Extension_Title,
                        Resources.IDS_OpenProject_Invalid_Extension_Text,
                        MessageBoxImage.Error),
                    enableLogging: false);
            }

            return null;
        }

        public bool HasValidZippedProjectExtension(string fileName)
        {
            // Lower-casing makes each check case-insensitive, so "Demo.ZIP" matches; a name with
            // no extension gives an empty string and false.
            string extension = Path.GetExtension(fileName).ToLower();
            return extension.CompareTo(".zip") == 0;
        }

        public bool HasValidProjectExtension(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLower();
            return extension.CompareTo(".tscproj") == 0;
        }

        public bool HasValidProjectTemplateExtension(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLower();
            return extension.CompareTo(".camtemplate") == 0;
        }

        public bool HasValidTemplateFileExtension(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLower();
            return extension.CompareTo(".tsctemplate") == 0;
        }
	}
}

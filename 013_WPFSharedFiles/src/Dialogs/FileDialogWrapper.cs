/*
 * Wraps a Win32 FileDialog behind IFileDialogWrapper. A subclass builds the concrete dialog in
 * CreateFileDialog, the properties forward to it, and ShowDialog displays it. Until
 * CreateFileDialog runs, or after ResetFileDialog, setters do nothing and getters return null (0
 * for FilterIndex).
 */
using Microsoft.Win32;
using SystemInterface.IO;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace WPFSharedFiles.Dialogs
{
   [ExcludeFromCodeCoverage]
   public abstract class FileDialogWrapper : IFileDialogWrapper
   {
      /// <summary>
      /// Subclasses store the dialog they build in FileDialog here, as OpenFileDialogWrapper does.
      /// </summary>
      public abstract void CreateFileDialog();

      protected FileDialog? FileDialog
      {
         get;
         set;
      }

      public string FileName
      {
         get => FileDialog?.FileName;
         set
         {
            if (FileDialog is not null)
            {
               FileDialog.FileName = value;
            }
         }
      }

      public string Filter
      {
         get => FileDialog?.Filter;
         set
         {
            if (FileDialog is not null)
            {
               FileDialog.Filter = value;
            }
         }
      }

      public int FilterIndex
      {
         get => FileDialog?.FilterIndex ?? 0;
         set
         {
            if (FileDialog is not null)
            {
               FileDialog.FilterIndex = value;
            }
         }
      }

      /// <summary>
      /// Sets the initial directory for the dialog to the given directory path if it exists, or to an empty string if it does not.
      /// </summary>
      /// <param name="pathWrap"></param>
      /// <param name="directoryWrap"></param>
      /// <param name="directoryPath"></param>
      public void SetInitialDirectory(IPath pathWrap, IDirectory directoryWrap, string directoryPath)
      {
         // If resolving the path or the existence check throws, the catch clears the initial
         // directory instead of letting the call fail.
         try
         {
            string sanitizedPath = pathWrap.GetFullPath(directoryPath);
            InitialDirectory = directoryWrap.Exists(sanitizedPath) ? sanitizedPath : string.Empty;
         }
         catch
         {
            InitialDirectory = string.Empty;
         }
      }

      public string InitialDirectory
      {
         get => FileDialog?.InitialDirectory;
         // Private so the value can only arrive through SetInitialDirectory's existence check.
         private set
         {
            if (FileDialog is not null)
            {
               FileDialog.InitialDirectory = value;
            }
         }
      }

      public string Title
      {
         get => FileDialog?.Title;
         set
         {
            if (FileDialog is not null)
            {
               FileDialog.Title = value;
            }
         }
      }

      public string[] FileNames => FileDialog?.FileNames;

      /// <summary>
      /// Drops the dialog, so CreateFileDialog must run again before the next ShowDialog.
      /// </summary>
      public void ResetFileDialog()
      {
         FileDialog = null;
      }

      public bool ShowDialog()
      {
         // With no dialog, the null-conditional call yields null and result.Value throws
         // InvalidOperationException.
         var result = ((CommonDialog)FileDialog)?.ShowDialog();

         return result.Value;
      }

      /// <summary>
      /// Same as ShowDialog() but with window as the dialog's owner.
      /// </summary>
      public bool ShowDialog(Window window)
      {
         var result = ((CommonDialog)FileDialog)?.ShowDialog(window);

         return result.Value;
      }
   }
}

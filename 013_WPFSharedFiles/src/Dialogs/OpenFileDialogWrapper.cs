/*
 * Builds a Win32 OpenFileDialog for the shared wrapper and adds its Multiselect option. Call
 * CreateFileDialog before using the inherited properties.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;

namespace WPFSharedFiles.Dialogs
{
   [ExcludeFromCodeCoverage]
   public class OpenFileDialogWrapper : FileDialogWrapper, IOpenFileDialogWrapper
   {
      public bool Multiselect
      {
         // Reads false when no dialog exists or it is not an OpenFileDialog.
         get => FileDialog is OpenFileDialog dlg && dlg.Multiselect;
         set
         {
            if (FileDialog is OpenFileDialog dlg) 
            {
               dlg.Multiselect = value;
            }
         }
      }

      public override void CreateFileDialog()
      {
         FileDialog = new OpenFileDialog();
      }
   }
}

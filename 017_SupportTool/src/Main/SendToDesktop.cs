/*
 * Delivers files by moving each one to the current user's desktop, replacing any file of the same
 * name, then reports the moved names through its status text. It returns Success whenever it
 * finishes; a failed delete or move throws instead of returning Fail.
 */
using System;
using System.IO;
using SupportTool.Collection;

namespace SupportTool.Main
{
    class SendToDesktop : ISender
    {
        public string StatusHeader { get; private set; }
        public string StatusMessage { get; private set; }

        public SendToDesktop()
        {
            StatusHeader = Resources.SavingHeader;
            StatusMessage = Resources.SavingMessage;
        }

        public SendResult SendFiles(params string[] files)
        {
            string multipleFilesName = string.Empty;

            foreach (var file in files)
            {
                var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var fileInfo = new FileInfo(file);
                var destinationPath = Path.Combine(desktopPath, fileInfo.Name);
                if (File.Exists(destinationPath))
                {
                    File.Delete(destinationPath);
                }

                File.Move(file, destinationPath);
                // Names are joined with commas, e.g. a.zip and b.zip give "a.zip, b.zip".
                multipleFilesName += string.IsNullOrEmpty(multipleFilesName) ? fileInfo.Name : ", " + fileInfo.Name;
            }

            StatusHeader = Resources.SavedHeader;
            StatusMessage = string.Format(Resources.SavedMessage, multipleFilesName);

            return SendResult.Success;
        }
    }
}

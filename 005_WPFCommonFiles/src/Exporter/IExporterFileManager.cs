/*
 * Declares the file work of an export: temporary production files and folders, moving a file with
 * retries, checking the output file, and making or removing the exporter folder. MoveFileWithRetry
 * and ValidateFile report their outcome as a bool.
 */
using System;
using System.IO;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Storage;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public interface IExporterFileManager
    {
        string CreateTempProductionFile(string directory, string extension);
        string CreateTempProductionDirectory();
        string CreateTempBatchDirectory();
        void DeleteTempDirectory(string directory);
        bool MoveFileWithRetry(string oldPath, string newPath);
        bool ValidateFile(string directory, string fileName, bool isExportToSmartPlayer);
        void CreateExporterFolder(string exporterFolder);
        void DeleteExporterFolderNoException(string exporterFolder);
    }
}

/*
 * Serializes an object to indented JSON with null values omitted and writes it into an existing
 * directory through the storage abstraction. Success or failure is returned as a bool rather than
 * thrown.
 */
using System;
using System.IO;
using NeverTranslateNS;
using Newtonsoft.Json;
using SharedManagedTypes.IOHelpers;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class JsonFileWriter<T>
    {
        private readonly IHardDriveStorage _hardDriveStorage;

        public JsonFileWriter(IHardDriveStorage hardDriveStorage)
        {
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
        }
        public bool SerializeToFile(string targetDirectory, string fileName, T dataObject)
        {
            // The directory is never created here, and a missing one returns false before any
            // serialization happens.
            if (!_hardDriveStorage.DirectoryExist(targetDirectory))
            {
                return false;
            }

            var dataContent = JsonConvert.SerializeObject(dataObject, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.Indented
            });

            // An empty object serializes to "{}", and that result is treated as nothing to write.
            if (string.IsNullOrEmpty(dataContent) || dataContent.Equals(NeverTranslateClass.NeverTranslate("{}")))
            {
                return false;
            }

            var path = Path.Combine(targetDirectory, fileName);

            // The result of the storage write is passed straight through, so false means the
            // storage layer refused the write.
            if (!_hardDriveStorage.WriteStringToFile(path, dataContent))
            {
                return false;
            }
            return true;
        }
    }
}

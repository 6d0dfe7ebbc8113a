/*
 * Builds a recording file name without asking the user. A timestamp name from TrecNameGenerator is
 * placed under the configured default output folder. The unique-name creator then turns that into
 * the path that is returned.
 */
using System;
using System.IO;
using CamtasiaRecorder.Options;
using SystemInterface.IO;
using WPFSharedFiles;
using IUniqueNameCreator = SharedManagedTypes.IUniqueNameCreator;

namespace CamtasiaRecorder.FileManager
{
    public class AutoFileNameGenerationRule : IRecordingFileNameRule
    {
        #region Fields

        readonly IUniqueNameCreator _uniqueNameCreator;
        readonly RecorderOptions _options;

        #endregion
        #region Construction/Destruction

        public AutoFileNameGenerationRule(IUniqueNameCreator uniqueNameCreator, RecorderOptions options)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _options = options ?? throw new ArgumentNullException(nameof(options));
        }

        #endregion
        
        #region IRecordingFileNameRule Members
        
        public string CreateFileName()
        {
            // This uses the current local time and the current culture's general date format, so
            // the same moment gives different names on machines with different locales.
            var baseName = TrecNameGenerator.Generate(DateTime.Now, System.Globalization.CultureInfo.CurrentCulture);
            var fullName = Path.Combine(_options.Get<string>(OptionIds.DefaultOutputFolder).Value, baseName);

            // This rule never touches the file system itself; the uniqueness of the returned path
            // depends entirely on the unique-name creator.
            return _uniqueNameCreator.GetUniqueFileName(fullName);
        }
        #endregion
    }
}

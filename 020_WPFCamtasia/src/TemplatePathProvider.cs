using System;
using WPFCamtasia.Packaging;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Templates;

using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia
{
  /// <summary>
  /// Gives the folder the user's templates are kept in, under the given features folder.
  /// </summary>
  public class TemplatePathProvider : IPathProvider, ITemplatePathProvider
  {
    public TemplatePathProvider(string fileDirectory)
    {
      if (string.IsNullOrEmpty(fileDirectory))
      {
        throw new ArgumentException(NeverTranslate($"{nameof(fileDirectory)} should not be null or empty"));
      }

      FilePath = System.IO.Path.Combine(fileDirectory, PackagingDefines.TemplatesFolderName);
    }

    public string FilePath { get; }

    /// <summary>
    /// Templates keep no backup file, so this is always null.
    /// </summary>
    public string BackupFilePath { get; }
  }
}

/*
 * Lists the folders where identity data is cached: a shared Identity folder under the program-data
 * path, and a versioned folder under the common application data directory. GetCacheFolders
 * creates only the first folder when it is missing, and it returns both paths in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SystemInterface.IO;
using WPFSharedFiles.Paths;

namespace IdentityIntegration
{
   public class IdentityCache : IIdentityCache
   {
      private const string IdentityFolder = "Identity";
      private readonly IDirectory _directory;
      /// <summary>
      /// Computed once, when the type is first used, from the program-data path.
      /// </summary>
      public static string CacheFolder { get; } = Path.Combine(CamtasiaPathProvider.ProgramData, IdentityFolder);

      public IdentityCache(IDirectory directory)
      {
         _directory = directory ?? throw new ArgumentNullException(nameof(directory));
      }

      private string GetVersionedCacheFolder(int version)
      {
         return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ObsaDex", NeverTranslateNS.NeverTranslateClass.NeverTranslate($"Camtasia Studio {version}"), IdentityFolder);
      }

      public IEnumerable<string> GetCacheFolders()
      {
         if (!_directory.Exists(CacheFolder))
         {
            _directory.CreateDirectory(CacheFolder);
         }

         return new[]
         {
            CacheFolder,
            GetVersionedCacheFolder(25)
         };
      }
   }
}

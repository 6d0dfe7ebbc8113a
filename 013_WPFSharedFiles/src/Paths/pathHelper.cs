using System.Text;

namespace WPFSharedFiles.Paths
{
   /// <summary>
   ///    The main class that provides services used for Manipulating path names.
   /// </summary>
   public class PathHelper : IPathHelper
   {
      /// <summary>
      /// Returns the long name for a file path
      /// </summary>
      /// <param name="path">The file path to get the long path for</param>
      /// <returns>The long path to the file, if it couldn't be determined it will return the original path</returns>
      public string GetLongPath(string path)
      {
         // 32768 characters matches the largest extended-length path Windows supports, so the
         // buffer is not normally too small.
         var buffer = new StringBuilder(32768);
         uint pathLen = ObsaDex.Win32.Paths.GetLongPathName(path, buffer, (uint)buffer.Capacity);

         // Zero signals failure, and in that case the input is returned unchanged rather than
         // throwing an error.
         if (pathLen > 0)
         {
            return buffer.ToString();
         }

         return path;
      }
   }
}

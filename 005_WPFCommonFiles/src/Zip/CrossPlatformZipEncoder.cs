/*
 * UTF-8 encoding whose GetBytes(string) turns backslashes into forward slashes, so "a\b.txt" is
 * encoded as "a/b.txt".
 */
using System.Text;
namespace SharedManagedTypes.Zip
{
    public class CrossPlatformZipEncoder : UTF8Encoding
    {
        public CrossPlatformZipEncoder() : base(true)
        { }
        public override byte[] GetBytes(string s)
        {
            s = s.Replace("\\", "/");
            return base.GetBytes(s);
        }
    }
}

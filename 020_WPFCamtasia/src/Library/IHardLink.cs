/*
 * Single-method contract for creating a hard link, returning a bool.
 */
namespace WPFCamtasia.Library
{
    public interface IHardLink
    {
        bool CreateHardLink(string linkPath, string targetPath);
    }
}

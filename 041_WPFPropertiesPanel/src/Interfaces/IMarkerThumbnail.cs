/*
 * Declares a per-marker image store, where thumbnails are read and written by marker ObjectId.
 */
using InteropDependencies;
using System.Windows.Media;

namespace WPFPropertiesPanel.Interfaces
{
    public interface IMarkerThumbnail
    {
        ImageSource GetThumbnail(ObjectId markerId);

        void SetThumbnail(ImageSource bitmap, ObjectId markerId); 
    }
}

/*
 * Shows, minimizes and closes a media preview window. audioOnly defaults to false and init
 * defaults to true.
 */
namespace WPFCommonFiles.Preview
{
    public interface IPreviewWindowManager
    {
        bool IsPreviewing { get; }

        void ShowPreviewWindow(string mediaPath, string previewTitle, bool audioOnly = false, bool init = true);

        void ClosePreviewWindow();

        void MinimizePreview();
    }
}

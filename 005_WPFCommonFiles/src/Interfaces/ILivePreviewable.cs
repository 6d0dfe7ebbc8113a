namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// A view model that previews the item under the pointer in a drop-down before it is chosen.
    /// </summary>
    public interface ILivePreviewable
    {
        bool IsLivePreviewActive { get; set; }
        void RunLivePreview(object livePreviewItem);
        /// <summary>
        /// Puts the live values back to the chosen ones when the preview ends.
        /// </summary>
        void SyncLiveProperties();
    }
}

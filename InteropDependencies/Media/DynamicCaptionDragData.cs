namespace InteropDependencies.Media
{
    /// <summary>
    /// A dynamic caption style being dragged, named by its style.
    /// </summary>
    public class DynamicCaptionDragData
    {
        public string StyleName { get; set; }
    }
}

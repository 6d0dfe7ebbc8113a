namespace InteropDependencies.CursorClick
{
    /// <summary>
    /// The click edit state at the playhead for one mouse button.
    /// </summary>
    public struct CursorClickEditInfo
    {
        public bool CanAddOrRemoveClicks { get; set; }

        public bool IsPlayheadOverClick { get; set; }

        public bool HasPreviousClickTime { get; set; }

        public bool HasNextClickTime { get; set; }
    }
}

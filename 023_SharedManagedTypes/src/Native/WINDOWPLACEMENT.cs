namespace SharedManagedTypes.Native
{
    /// <summary>
    /// Mirrors the native window placement struct; field order and types are its layout, so do not
    /// reorder, add or remove fields.
    /// </summary>
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}

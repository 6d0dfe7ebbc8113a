namespace ObsaDex.Win32
{
    /// <summary>
    /// Win32 virtual-key codes (VK_), as KeyInterop.VirtualKeyFromKey gives them. The callers only convert
    /// to and from the code, so no code is named here.
    /// </summary>
    public enum VirtualKeys
    {
    }
}

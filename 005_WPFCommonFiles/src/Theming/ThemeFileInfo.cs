namespace Theming
{
    /// <summary>
    /// A theme's file: its name in the themes folder and the serialized theme it holds.
    /// </summary>
    public class ThemeFileInfo
    {
        public string FileName { get; set; }

        public string FileContents { get; set; }
    }
}

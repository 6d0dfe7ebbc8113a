namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Media bin settings: list or thumbnail view, and the list's shown and sorted columns as
    /// bit flags.
    /// </summary>
    public class BinConfig
    {
        public bool ShowListView { get; set; }
        public int ColumnDisplayFlag { get; set; }
        public int ColumnSortFlag { get; set; }
        public int ColumnSortDescending { get; set; }
    }
}

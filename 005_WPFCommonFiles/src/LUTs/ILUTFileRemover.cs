namespace WPFCommonFiles.LUTs
{
    /// <summary>
    /// Each remover is bound to one LUT file.
    /// </summary>
    public interface ILUTFileRemover
    {
        /// <summary>
        /// Removes the LUT file associated with query object from the user LUT directory.
        /// </summary>
        /// <returns>True if file successfully removed, otherwise false.</returns>
        bool Remove();
    }
}

namespace WPFCommonFiles.PlaceholderMedia
{
    public interface IPlaceholderMedia
    {
        /// <summary>
        /// Both methods act on the currently selected placeholder, so nothing changes without a
        /// selection.
        /// </summary>
        void ChangeSelectedPlaceholderName(string newName);

        void ChangeSelectedPlaceholderNote(string note);
    }
}

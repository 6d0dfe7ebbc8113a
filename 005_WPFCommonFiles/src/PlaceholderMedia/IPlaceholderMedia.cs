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

        /// <summary>
        /// The selected placeholder's state, or null when the engine has none to report.
        /// </summary>
        PlaceholderMediaPropertiesEventArgs GetPlaceholderMediaPropertiesArgs();
    }
}

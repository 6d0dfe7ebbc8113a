namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// Stores whether the user clicked Ok and the file name they chose.
    /// FileName will be set to string.Empty if they Cancel or close the dialog.
    /// </summary>
    public class SaveAsResult
    {
        /// <summary>
        /// Result is true only if the user confirmed the dialog.
        /// </summary>
        public bool Result { get; }

        public string FileName { get; }

        /// <summary>
        /// Use this overload for results with no file, such as a cancel; the name defaults to
        /// empty.
        /// </summary>
        public SaveAsResult(bool result) : this(result, string.Empty)
        {
        }

        public SaveAsResult(bool result, string fileName)
        {
            Result = result;
            FileName = fileName;
        }
    }
}

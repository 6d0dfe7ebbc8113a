namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Which steps of speech-to-text training the user has finished.
    /// </summary>
    public class ImproveSpeechConfig
    {
        public bool MicSetupDone { get; set; }
        public bool ProfileTrainingDone { get; set; }
        public bool AddWordsDone { get; set; }
    }
}

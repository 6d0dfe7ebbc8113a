namespace InteropDependencies.SpeechToText
{
    /// <summary>
    /// Which part of the project speech-to-text transcribes, and whether it runs locally.
    /// </summary>
    public enum SpeechToTextOption
    {
        FullSequence,
        Local,
        NotSelected,
        Selection
    }
}

using SpeechToTextOption = InteropDependencies.SpeechToText.SpeechToTextOption;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Speech-to-text entry points in the host, which are available only once IsReady is true.
    /// </summary>
    public interface ISpeechToTextGate : IUncertain
    {
        /// <summary>
        /// Check this first, so the command is offered only when speech to text can be applied.
        /// </summary>
        bool CanApplySpeechToText();

        /// <summary>
        /// A simple pass onto the core stream bridge when we need to convert Speech To Text
        /// </summary>
        void ApplySpeechToText(SpeechToTextOption useEntireTimeline);
        bool IsSpeechEngineReady();

        /// <summary>
        /// A simple pass onto the core stream bridge when we need to show the Speech properties
        /// </summary>
        void ShowSpeechProperties();
        bool CanShowImproveSpeechToText();
        void AddWordToSpeechDictionary(string text);
        bool ShowAddRemoveWordsDialog();
        bool ShowProfileTrainingDialog();
        bool ShowMicSetupDialog();
        /// <summary>
        /// Reports whether the current selection holds any audio, which speech to text needs.
        /// </summary>
        bool HasSelectedAudioMedia();
    }
}

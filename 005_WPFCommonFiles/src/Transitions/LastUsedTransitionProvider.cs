using NeverTranslateNS;

namespace WPFCommonFiles.Transitions
{
    /// <summary>
    /// The default is "Fade", used until a transition is picked.
    /// </summary>
    public class LastUsedTransitionProvider
    {
        /// <summary>
        /// This value is persisted in applications, so translations are not permitted!
        /// </summary>
        public string LastUsedTransition { get; set; } = NeverTranslateClass.NeverTranslate("Fade");
    }
}

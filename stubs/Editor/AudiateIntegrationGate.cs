// Stand-in for the native engine's gate to the linked audio editor (Audiate): the engine holds no
// media and opens no session, so no selection is compatible, none holds linked metadata and no edit
// is in progress; the editor's Audiate panel asks this when it is made.
namespace Editor
{
    /// <summary>
    /// What the audio editor integration gate (through <see cref="GateProxy"/>) answers.
    /// </summary>
    public class AudiateIntegration
    {
        public bool IsEditingInAudiate() => false;

        public bool IsEditingInAudiateNewMetadata() => false;

        public bool IsTimelineSelectionAudiateCompatible() => false;

        public bool SingleMediaSelectedHasMetadata() => false;

        public bool SingleMediaSelectedHasNewMetadata() => false;

        public bool SingleSelectedAudioMediaDoesNotHaveAudiateMetadata(bool includeGroups) => false;
    }
}

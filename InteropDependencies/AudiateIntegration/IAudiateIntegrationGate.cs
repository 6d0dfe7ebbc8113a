using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// The engine's gate for linking timeline audio with the external voice editor: it creates and
    /// ends editing sessions, answers questions about the selected media's link metadata and raises
    /// the events of a running session.
    /// </summary>
    public interface IAudiateIntegrationGate
    {
        /// <summary>
        /// Raised when link metadata is added to a media.
        /// </summary>
        event EventHandler<AudiateStateChangedEventArgs> AudiateMetaDataAdded;

        /// <summary>
        /// Raised when link metadata is removed from a media.
        /// </summary>
        event EventHandler<AudiateStateChangedEventArgs> AudiateMetaDataRemoved;

        /// <summary>
        /// Raised when support asks for the data of the active session.
        /// </summary>
        event EventHandler<CopyActiveSessionDataForSupportEventArgs> CopyActiveSessionDataForSupport;

        /// <summary>
        /// Raised when the external editor sent back an updated edit list.
        /// </summary>
        event EventHandler<EditListUpdatedEventArgs> EditListUpdated;

        /// <summary>
        /// Raised when the engine needs the linked media flattened to a file.
        /// </summary>
        event EventHandler<FlattenMediaEventArgs> FlattenMedia;

        /// <summary>
        /// Raised for each message the integration wants written to its log.
        /// </summary>
        event EventHandler<LogMessageEventArgs> LogMessage;

        /// <summary>
        /// Raised when the linked session ends.
        /// </summary>
        event EventHandler<SessionTerminatedEventArgs> SessionTerminated;

        /// <summary>
        /// Starts a session for the selected media, or continues the one that is running. Returns null
        /// when no session could be made.
        /// </summary>
        AudiateSessionPayload CreateOrContinueSession();

        AudiateEditInfo GetAudiateEditInfo();

        bool IsEditingInAudiate();

        bool IsEditingInAudiateNewMetadata();

        bool IsTimelineSelectionAudiateCompatible();

        void RemoveAudiateMetaData();

        bool SingleMediaSelectedHasMetadata();

        bool SingleMediaSelectedHasNewMetadata();

        bool SingleSelectedAudioMediaDoesNotHaveAudiateMetadata(bool includeGroups);

        void UnlinkFromAudiate();
    }
}

using System;
using ProjectLoadingErrorReactionType = InteropDependencies.Project.ProjectLoadingErrorReactionType;

namespace WPFCommonFiles
{
    /// <summary>
    /// Used to communicate a mecontinue/cancel when the MediaBeingAdded background task is aborted
    /// </summary>
    public class ProjectLoadErrorReactionEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for ProjectLoadErrorReactionEventArgs
        /// </summary>
        /// <param name="errorReactionType">The error reaction, continue or cancel</param>
        public ProjectLoadErrorReactionEventArgs(ProjectLoadingErrorReactionType errorReactionType)
        {
            // The reaction is fixed at construction so handlers cannot change the user's choice
            // after it is made.
            ErrorReactionType = errorReactionType;
        }

        /// <summary>
        /// The error reaction, continue or cancel
        /// </summary>
        public ProjectLoadingErrorReactionType ErrorReactionType { get; }
    }
}

/*
 * Covers project loading and frames: events report load progress and load-error reactions, a
 * setter chooses modal loading, and two methods either save a frame to a thumbnail path or return
 * it as a BitmapSource.
 */
using WPFCommonFiles.DataTypes;
using System;

namespace WPFCommonFiles.Interfaces
{
    public interface IProjectGate
    {
        event EventHandler<ProjectLoadProgressEventArgs> ProjectLoadProgress;
        event EventHandler<ProjectLoadErrorReactionEventArgs> ProjectLoadErrorReaction;
        void SetLoadProjectsModally(bool loadProjectsModally);
        void SaveProjectFrame(string projectPath, string thumbnailDestinationPath, double width, double height);
        AuthoringClientPlatform GetAuthoringClientPlatform();
        System.Windows.Media.Imaging.BitmapSource GetProjectFrame(double width, double height, bool selectionOnly);
    }
}

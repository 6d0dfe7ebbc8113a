/*
 * Starts a drag of one team library file asset from an asset view, packing its name, identifier,
 * placeholder duration, dimensions, hash and local file path into serialized drag data. It sets
 * the shared DragState flags before the drag and records afterwards whether a drop happened, so
 * other code can read them while the drag runs and after it ends. The file manager comes in
 * through a dependency property, and the asset comes from the associated element's DataContext.
 */
using System.Windows;
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using InteropDependencies.Media;
using WPFCommonFiles.Drags;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public class TeamAssetStartDragDropBehavior : StartDragDropBehavior
    {
        public ITeamLibraryFileManager TeamLibraryFileManager
        {
            get { return (ITeamLibraryFileManager)GetValue(TeamLibraryFileManagerProperty); }
            set { this.SetValue(TeamLibraryFileManagerProperty, value); }
        }

        /// <summary>
        /// Registered with no default metadata, so the value stays null until a binding or setter
        /// supplies a file manager.
        /// </summary>
        public static readonly DependencyProperty TeamLibraryFileManagerProperty =
            DependencyProperty.Register("TeamLibraryFileManager",
                                            typeof(ITeamLibraryFileManager), typeof(TeamAssetStartDragDropBehavior));

        /// <summary>
        /// Virtual so a subclass can supply the asset another way; it yields null when the
        /// DataContext is not an AssetViewModel.
        /// </summary>
        protected virtual AssetViewModel AssetVM => this.AssociatedObject.DataContext as AssetViewModel;

        protected override void MouseDragDrop()
        {
            // A missing view model, an asset outside the team library, or an asset being renamed
            // in either view starts no drag.
            if (this.AssetVM == null
                || !this.AssetVM.InTeamLibrary
                || this.AssetVM.IsRenamingInSearchView
                || this.AssetVM.IsRenamingInTreeView)
            {
                return;
            }

            // Folders never produce drag data; only single file assets are dragged.
            if (this.AssetVM.IsFolder)
            {
                return;
            }

            // TeamAssetDropped is reset first so a result left by an earlier drag is not read
            // while this one is running.
            DragState.IsTeamAssetDragging = true;
            DragState.TeamAssetDropped = false;
            // GetAssetFilePath may throw here (TeamLibraryFileManager throws for paths outside the
            // team library folder), which ends the method before StartDragDrop is called.
            var dragInfo = new DragDataInfo
            {
                DragSource = DragSource.TeamAsset,
                TeamAssetDragData = new TeamAssetDragData
                {
                    ItemName = this.AssetVM.ItemName,
                    Identifier = TeamLibraryHelper.AssetIdentifier(this.AssetVM),
                    PlaceholderDurationInSeconds = this.AssetVM.ItemDuration / this.AssetVM.FrameRate,
                    Dimensions = new Size(this.AssetVM.ItemDimensions.Item1, this.AssetVM.ItemDimensions.Item2),
                    Hash = this.AssetVM.AssetHash,
                    FilePath = this.TeamLibraryFileManager.GetAssetFilePath(this.AssetVM),
                }
            };
            string dragData = DragDataSerializer.Serialize(dragInfo);
            DragDropEffects effects = StartDragDrop(dragData, 1);
            // Any effect other than None counts as a drop.
            DragState.TeamAssetDropped = effects != DragDropEffects.None;
            DragState.IsTeamAssetDragging = false;
        }

    }
}

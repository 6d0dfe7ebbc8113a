/*
 * Copies user preset folders into the application data folder by passing each of eight fixed
 * folder pairs to a generic migrator. The pairs are built once in the constructor, so the gate's
 * folder paths are read at construction, not when Migrate runs.
 */
using InteropDependencies.ApplicationInfo;
using SharedManagedTypes.UserDataMigration;
using System;
using System.Collections.Generic;
using WPFCommonFiles.UserDataMigration;

namespace WPFCamtasia.Presets
{
    public class PresetsMigrator : IUserDataMigrator
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IGenericMigrator _genericMigrator;

        /// <summary>
        /// Items 1 contains user data folder name, item2 is the name of the folder within the program data folder.
        /// </summary>
        public IEnumerable<(string, string)> UserFolders { get; }

        public PresetsMigrator(IProgramInfoGate programInfoGate, IGenericMigrator genericMigrator)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _genericMigrator = genericMigrator ?? throw new ArgumentNullException(nameof(genericMigrator));
            // This list sets the order in which Migrate handles folders. Each second item is read
            // from the gate right now, so later changes to the gate's values are not picked up.
            UserFolders = new List<(string, string)>
            {
                ("Annotations", _programInfoGate.GetFolderForUserCallouts()),
                ("AudioEffects", _programInfoGate.GetFolderForUserAudioEffects()),
                ("CursorEffects", _programInfoGate.GetFolderForUserCursorEffects()),
                ("LeftClickCursorEffects", _programInfoGate.GetFolderForUserLeftClickCursorEffects()),
                ("RightClickCursorEffects", _programInfoGate.GetFolderForUserRightClickCursorEffects()),
                ("Behaviors", _programInfoGate.GetFolderForUserBehaviorEffects()),
                ("VisualEffects", _programInfoGate.GetFolderForUserVisualEffects()),
                ("DynamicCaptions", _programInfoGate.GetFolderForUserDynamicCaptions()),
            };
        }

        /// <summary>
        /// Copies user presets into application data folder
        /// </summary>
        public void Migrate()
        {
            foreach (var userFolder in UserFolders)
            {
                // The order is swapped: the program data folder (Item2) goes first and the user
                // data folder name (Item1) second. An exception from the migrator ends the loop,
                // so later folders are not migrated.
                _genericMigrator.Migrate(userFolder.Item2, userFolder.Item1);
            }
        }
    }
}

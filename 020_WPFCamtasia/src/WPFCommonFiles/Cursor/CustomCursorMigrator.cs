/*
 * Moves custom cursors from an earlier install into the current user data as one IUserDataMigrator
 * step. Migrate builds the old folder path from the program info and hands it, with the
 * "CustomCursors" name, to the generic migrator, which does the actual copying. The event
 * aggregator is kept from construction but plays no part in Migrate.
 */
using System;
using System.IO;
using Prism.Events;
using WPFCommonFiles.UserDataMigration;
using InteropDependencies.ApplicationInfo;
using SharedManagedTypes.UserDataMigration;

namespace WPFCommonFiles.Cursor
{
    public class CustomCursorMigrator : IUserDataMigrator
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IGenericMigrator _genericMigrator;
        private readonly IEventAggregator _eventAggregator;

        public CustomCursorMigrator(IProgramInfoGate programInfoGate, IGenericMigrator genericMigrator, 
            IEventAggregator eventAggregator)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _genericMigrator = genericMigrator ?? throw new ArgumentNullException(nameof(genericMigrator));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public void Migrate()
        {
            // The old location is the "Custom" subfolder under the folder returned for custom
            // cursor packs.
            var previousCustomCursorsFolder = Path.Combine(_programInfoGate.GetCustomCursorPacksFolder(), "Custom");
            
            _genericMigrator.Migrate(previousCustomCursorsFolder, "CustomCursors");
        }
    }
}

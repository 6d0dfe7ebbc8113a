/*
 * Migrates existing LUT user data into the current user LUT folder through a generic migrator and
 * announces success. Migrate passes the folder path and the "LUTs" key to the migrator. It
 * publishes LUTsMigrated only when the migrator returns true, so subscribers can react to the
 * newly migrated files.
 */
using InteropDependencies.ApplicationInfo;
using Prism.Events;
using SharedManagedTypes.UserDataMigration;
using System;
using WPFCommonFiles.UserDataMigration;

namespace WPFCommonFiles.LUTs
{
    public class LUTsMigrator : IUserDataMigrator
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IGenericMigrator _genericMigrator;
        private readonly IEventAggregator _eventAggregator;

        public LUTsMigrator(IProgramInfoGate programInfoGate, IGenericMigrator genericMigrator, IEventAggregator eventAggregator)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _genericMigrator = genericMigrator ?? throw new ArgumentNullException(nameof(genericMigrator));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public void Migrate()
        {
            var destinationPath = _programInfoGate.GetLUTsUserFolder();
            // When the migrator returns false, no event is published.
            if (_genericMigrator.Migrate(destinationPath, "LUTs"))
            {
                _eventAggregator.GetEvent<LUTsMigrated>().Publish();
            }
        }
    }
}

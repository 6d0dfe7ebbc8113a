/*
 * Holds the updater settings, loads them from and saves them to an "Updater" registry subkey, and
 * raises events when the enable flag or the ring changes. Load assigns through the properties, so
 * it raises those events whenever a loaded value differs from the current one.
 */
using WPFCommonFiles.Helpers;
using WPFSharedFiles.DeploymentTool;
using SystemInterface.Microsoft.Win32;
using TorroTro;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Updater
{
    public class UpdaterConfig : IUpdaterConfig
    {
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;

        public UpdaterConfig(IDeploymentSwitchProvider deploymentSwitchProvider)
        {
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
        }
        
        public bool ShowExtraUpdateStates { get; set; }

        public bool EnableLocalUpdateResponse { get; set; }

        private bool _enableAutomaticUpdateCheck;
        public bool EnableAutomaticUpdateCheck
        {
            get { return _enableAutomaticUpdateCheck; }
            set
            {
                // Setting the same value again raises no event.
                if (_enableAutomaticUpdateCheck == value) { return; }
                _enableAutomaticUpdateCheck = value;
                OnEnableAutomaticUpgradeCheckChanged(new EnableAutomaticUpdateCheckChangedEventArgs(_enableAutomaticUpdateCheck));
            }
        }
        public event EventHandler<EnableAutomaticUpdateCheckChangedEventArgs> EnableAutomaticUpdateCheckChanged;

        protected void OnEnableAutomaticUpgradeCheckChanged(EnableAutomaticUpdateCheckChangedEventArgs e)
        {
            EnableAutomaticUpdateCheckChanged?.Invoke(this, e);
        }

        private Ring _updateRing;
        public Ring UpdateRing
        {
            get { return _updateRing; }
            set
            {
                // As with the enable flag, the event fires only on a real change.
                if (_updateRing == value) { return; }
                _updateRing = value;
                OnUpdateRingChanged(new UpdateRingChangedEventArgs(_updateRing));
            }
        }

        public event EventHandler<UpdateRingChangedEventArgs> UpdateRingChanged;

        protected void OnUpdateRingChanged(UpdateRingChangedEventArgs e)
        {
            UpdateRingChanged?.Invoke(this, e);
        }

        public void Load(IRegistryKey editorKey)
        {
            var key = CreateSubKey(editorKey);
            // A missing value defaults to 1, so automatic checks start enabled. Any stored value
            // above zero means true, for example 0 gives false and 2 gives true. Convert.ToInt32
            // throws on a stored string that is not a number.
            EnableAutomaticUpdateCheck = Convert.ToInt32(key.GetValue(RegistryIdentifiers.ENABLE_AUTOMATIC_UPDATE_CHECK, 1)) > 0;
            // These two default to 0, so they are off when the value is absent.
            ShowExtraUpdateStates = Convert.ToInt32(key.GetValue(RegistryIdentifiers.SHOW_EXTRA_UPDATE_STATES, 0)) > 0;
            EnableLocalUpdateResponse = Convert.ToInt32(key.GetValue(RegistryIdentifiers.ENABLE_LOCAL_UPDATE_RESPONSE, 0)) > 0;
            // The deployment switch's default ring is parsed with Ring.Release as the fallback.
            var defaultUpdateRing = EnumHelper.ParseOrDefault(_deploymentSwitchProvider.DefaultUpdateRing(), Ring.Release);
            // The registry ring is read only when ring selection is allowed. Otherwise the
            // deployment default is used and any stored ring is ignored. The "as string" cast
            // yields null for a value that is not a string.
            UpdateRing = _deploymentSwitchProvider.IsUpdateRingSelectionAllowed() ? EnumHelper.ParseOrDefault(key.GetValue(RegistryIdentifiers.UPDATE_RING) as string, defaultUpdateRing) : defaultUpdateRing;
        }

        public void Save(IRegistryKey editorKey)
        {
            var key = CreateSubKey(editorKey);
            // Flags are written as 1 or 0 to match how Load reads them.
            key.SetValue(RegistryIdentifiers.ENABLE_AUTOMATIC_UPDATE_CHECK, EnableAutomaticUpdateCheck ? 1 : 0);
            key.SetValue(RegistryIdentifiers.SHOW_EXTRA_UPDATE_STATES, ShowExtraUpdateStates ? 1 : 0);
            key.SetValue(RegistryIdentifiers.ENABLE_LOCAL_UPDATE_RESPONSE, EnableLocalUpdateResponse ? 1 : 0);
            // The ring is stored by its enum name, which is the string form Load parses back.
            key.SetValue(RegistryIdentifiers.UPDATE_RING, UpdateRing.ToString());
        }

        private IRegistryKey CreateSubKey(IRegistryKey editorKey)
        {
            // The subkey is opened writable, because Save writes through the same key. If the open
            // returns null, the subkey is created.
            var key = editorKey.OpenSubKey("Updater", true);
            if (key == null)
            {
                key = editorKey.CreateSubKey("Updater");
            }
            return key;
        }
    }
}

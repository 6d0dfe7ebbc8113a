/*
 * Answers deployment feature switches by reading values from the product key under the local
 * machine registry hive. Each switch is a DWORD that counts as on when it is greater than zero. A
 * missing key, a missing value or a SecurityException also counts as on. DefaultUpdateRing reads a
 * string value from the same key, but yields null when it cannot be read.
 */
using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;
using System;
using System.Security;
using EditionConstantsCS;

namespace WPFSharedFiles.DeploymentTool
{
    public class DeploymentSwitchProvider : IDeploymentSwitchProvider
    {
        const string CrashReportingRegKey = "AllowCrashReporting";
        const string AssetServiceRegKey = "AllowAssetService";
        const string AudiateRegKey = "AllowAudiate";
        const string RecordingRegKey = "AllowRecording";
        const string CheckForUpdatesRegKey = "AllowCheckForUpdates";
        const string UpdateRingSelectionRegKey = "AllowUpdateRingSelection";
        const string DefaultUpdateRingRegKey = "DefaultUpdateRing";
        const string C2PAAIContentLabelingRegKey = "AllowC2PAAIContentLabeling";
        const string AgenticAlwaysAllowRegKey = "AllowAgenticAlwaysAllow";
        const bool DefaultSwitchValue = true;

        private readonly IRegistry _registry;

        public DeploymentSwitchProvider(IRegistry registry)
        {
            // A null registry is rejected here, so the readers below use it without checks.
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        /// <summary>
        /// Indicates whether crash reporting is allowed.
        /// </summary>
        /// <returns>true if crash reporting is allowed.</returns>
        public bool IsCrashReportingAllowed()
        {
            return IsDWORDOptionEnabled(CrashReportingRegKey);
        }

        public bool ShowAssetService() => IsDWORDOptionEnabled(AssetServiceRegKey);

        public bool ShowAudiate() => IsDWORDOptionEnabled(AudiateRegKey);

        public bool IsRecordingEnabled() => IsDWORDOptionEnabled(RecordingRegKey);

        public bool IsCheckForUpdatesAllowed() => IsDWORDOptionEnabled(CheckForUpdatesRegKey);

        public bool IsUpdateRingSelectionAllowed() => IsDWORDOptionEnabled(UpdateRingSelectionRegKey);

        public bool IsC2PAAIContentLabelingEnabled() => IsDWORDOptionEnabled(C2PAAIContentLabelingRegKey);

        public bool HasAgenticAlwaysAllowCapability() => IsDWORDOptionEnabled(AgenticAlwaysAllowRegKey);

        public string DefaultUpdateRing()
        {
            try
            {
                using (IRegistryKey registryKey = _registry.LocalMachine.OpenSubKey(RegistryKeyPathProvider.CamtasiaRegistryKeyPath))
                {
                    // Returns null when the key is absent, or when the value is missing or is not
                    // a string.
                    return registryKey?.GetValue(DefaultUpdateRingRegKey) as string;
                }
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        private bool IsDWORDOptionEnabled(string valueName)
        {
            try
            {
                using (IRegistryKey registryKey = _registry.LocalMachine.OpenSubKey(RegistryKeyPathProvider.CamtasiaRegistryKeyPath))
                {
                    // Example: a stored 0 gives false, 1 or 2 gives true, and a negative number
                    // gives false. A missing value or key becomes 1, so the switch is on. A value
                    // that Convert.ToInt32 cannot parse throws an exception other than
                    // SecurityException, and that exception reaches the caller.
                    return (registryKey != null ? Convert.ToInt32(registryKey.GetValue(valueName, 1)) : 1 ) > 0;
                }
            }
            catch (SecurityException)
            {
                return DefaultSwitchValue;
            }
        }

    }
}

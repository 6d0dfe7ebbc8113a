using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;
using System;
using System.Security;
using EditionConstantsCS;

namespace WPFCommonFiles.DeploymentTool
{
    /// <summary>
    /// Reads deployment switches from the HKLM application key.
    /// </summary>
    public class DeploymentSwitchProvider : IDeploymentSwitchProvider
    {
        const string CrashReportingRegKey = "AllowCrashReporting";
        const bool DefaultSwitchValue = true;

        private readonly IRegistry _registry;

        public DeploymentSwitchProvider(IRegistry registry)
        {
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

        private bool IsDWORDOptionEnabled(string valueName)
        {
            try
            {
                using (IRegistryKey registryKey = _registry.LocalMachine.OpenSubKey(RegistryKeyPathProvider.CamtasiaRegistryKeyPath))
                {
                    // A missing key or value counts as enabled (1), and any positive number
                    // enables the option, while zero or a negative number disables it.
                    return (registryKey != null ? Convert.ToInt32(registryKey.GetValue(valueName, 1)) : 1 ) > 0;
                }
            }
            catch (SecurityException)
            {
                // When the registry cannot be read, this falls back to allowed rather than
                // failing.
                return DefaultSwitchValue;
            }
        }

    }
}

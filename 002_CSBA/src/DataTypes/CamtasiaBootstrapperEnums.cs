using System;
using System.Diagnostics.CodeAnalysis;

namespace CSBA.DataTypes
{
    /// <summary>
    /// Specifies the state of the bootstrapper. These are the
    /// different panes that the Burn engine can Plan() on.
    /// </summary>
    public enum InstallState
    {
        /// <summary>
        /// None is zero, so a default or unset field reads as no state; the later members count on
        /// from 1 in order.
        /// </summary>
        None = 0,
        Install,
        Uninstall,
        Modify,
        Change,
        Progress,
        Finished,
        ErrorMessage,
        CSIsRunning,
        Options
    }

    /// <summary>
    /// Which targets available
    /// </summary>
    public static class CamtasiaURLTargets
    {
        /// <summary>
        /// URL target tokens; they are matched as exact lowercase text.
        /// </summary>
        public const string TSC_URL_PRODUCT_CAMTASIA_STUDIO = "camtasiastudio";
        public const string TSC_URL_TARGET_CAMSTUDIO_NET_INSTALL_FAILURE = "netinstallfailure";
    }

    /// <summary>
    /// [Flags] means you can do bitmask operations.
    /// </summary>
    [Flags]
    public enum RunningApplication
    {
        /// <summary>
        /// Each app has its own bit, so several running apps can be ORed, e.g. Editor|Recorder =
        /// 0x06; 0x01 is unused.
        /// </summary>
        None = 0x00,
        Editor = 0x02,
        Recorder = 0x04,
        PPTAddin = 0x08
    };

}

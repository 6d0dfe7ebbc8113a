/*
 * Maps an InstallState to the taskbar progress style. Every active state shows normal progress,
 * while None, Finished and any value outside the enum hide the indicator. The conversion is
 * one-way, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Shell;
using CamtasiaInstallerUI.DataTypes;

namespace CamtasiaInstallerUI.Converters;

public class InstallStateToTaskbarItemProgressStateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The value must be a boxed InstallState; any other type throws on the cast.
        switch ((InstallState)value)
        {
            case InstallState.Install:
            case InstallState.Uninstall:
            case InstallState.Modify:
            case InstallState.Change:
            case InstallState.Progress:
            case InstallState.ErrorMessage:
            case InstallState.CSIsRunning:
            case InstallState.Options:
                return TaskbarItemProgressState.Normal;
            case InstallState.None:
            case InstallState.Finished:
                return TaskbarItemProgressState.None;
            // Integers cast to InstallState that match no member land here and hide the indicator
            // instead of throwing.
            default:
                return TaskbarItemProgressState.None;
        }
    }

    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

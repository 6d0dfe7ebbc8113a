/*
 * Builds a RunningApplication value by checking three named mutexes and OR-ing in a flag for each
 * one reported as running. None means no check found its mutex running.
 */
using CamtasiaInstallerUI.DataTypes;
using EditionConstantsCS;

namespace CamtasiaInstallerUI.Helpers;

public static class CamtasiaRunningHelper
{
    public static RunningApplication DetectCamtasia()
    {
        var apps = RunningApplication.None;
        if (MutexRunningChecker.IsRunning(ProductSingleInstanceMutexes.EDITOR_INSTANCE_MUTEX))
        {
            apps |= RunningApplication.Editor;
        }
        // This mutex name is a literal, while the other two come from
        // ProductSingleInstanceMutexes.
        if (MutexRunningChecker.IsRunning("PPTADDIN_MUTEX_77A4DE04-C665-44BE-96EF-B210524DDAD4"))
        {
            apps |= RunningApplication.PPTAddin;
        }

        if (MutexRunningChecker.IsRunning(ProductSingleInstanceMutexes.WPFRECORDER_INSTANCE_MUTEX))
        {
            apps |= RunningApplication.WPFRecorder;
        }

        return apps;
    }
}

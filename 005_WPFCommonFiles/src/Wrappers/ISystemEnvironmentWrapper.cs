/*
 * Wraps reading the OS version and exiting the application with an exit code.
 */
using System;

namespace WPFCommonFiles.Wrappers;

public interface ISystemEnvironmentWrapper
{
    Version GetOSVersion();
    void ExitApplication(int exitCode);
}

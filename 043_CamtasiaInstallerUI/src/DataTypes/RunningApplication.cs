/*
 * Bit flags combined with |, so several detected apps fit in one value; for example,
 * Editor|WPFRecorder equals 18.
 */
using System;

namespace CamtasiaInstallerUI.DataTypes;

[Flags]
public enum RunningApplication
{
    None = 0,
    Editor = 2,
    PPTAddin = 8,
    WPFRecorder = 16,
}

/*
 * Two small contracts. One shows a restart prompt and returns the answer as a bool. The other lets
 * code request that the main window close by raising an event.
 */
using System;

namespace CamtasiaInstallerUI.Windows;

public interface IWindowDisplayer
{
    bool ShowRestartWindow();
}

public interface IWindowEventAggregator
{
    event EventHandler CloseMainWindowRequested;
    void RequestCloseMainWindow();
}

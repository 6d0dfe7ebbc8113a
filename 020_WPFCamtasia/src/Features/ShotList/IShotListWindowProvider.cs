/*
 * Contracts for a shot list window host and for a monitor that updates its URL.
 */
using System;

namespace WPFCamtasia.Features.ShotList
{
    public interface IShotListWindowProvider
    {
        void Show();
        void Activate();

        void DispachAction(Action action);

        event EventHandler Closed;

        void SetScriptingObject(ShotListScriptingObject shotListScriptingObject);
    }
    public interface IShotListURLMonitor
    {
        void UpdateURL();
    }
}

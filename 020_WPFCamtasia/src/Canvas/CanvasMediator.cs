/*
 * Relays canvas attach, detach, minimize and restore requests from whoever calls a Request method
 * to whoever subscribes to the matching event. Each Request method raises its own event with this
 * mediator as sender and empty args. When nothing is subscribed, the call does nothing. Callers
 * and listeners share only this object, so neither needs a reference to the other.
 */
using WPFCommonFiles.Canvas;
using Camtasia.IoC;

namespace WPFCamtasia.Canvas
{
    [Export]
    public class CanvasMediator : ICanvasMediator
    {
        #region ICanvasMediator

        public event System.EventHandler RestoreDetachedCanvasRequested;
        public event System.EventHandler MinimizeDetachedCanvasRequested;
        public event System.EventHandler AttachCanvasRequested;
        public event System.EventHandler DetachCanvasRequested;
        public event System.EventHandler AttachCanvasAndCloseWindowRequested;

        public void RequestRestoreDetachedCanvas()
        {
            RestoreDetachedCanvasRequested?.Invoke(this, System.EventArgs.Empty);
        }

        public void RequestMinimizeDetachedCanvas()
        {
            MinimizeDetachedCanvasRequested?.Invoke(this, System.EventArgs.Empty);
        }

        public void RequestAttachCanvas()
        {
            AttachCanvasRequested?.Invoke(this, System.EventArgs.Empty);
        }

        public void RequestDetachCanvas()
        {
            DetachCanvasRequested?.Invoke(this, System.EventArgs.Empty);
        }

        public void RequestAttachCanvasAndCloseWindow()
        {
            AttachCanvasAndCloseWindowRequested?.Invoke(this, System.EventArgs.Empty);
        }

        #endregion
    }
}

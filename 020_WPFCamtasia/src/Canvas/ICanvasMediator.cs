/*
 * Mediates canvas attach, detach, minimize and restore requests: each parameterless Request method
 * has a matching EventHandler event that listeners subscribe to.
 */
using System;

namespace WPFCamtasia.Canvas
{
    public interface ICanvasMediator
    {
        event EventHandler RestoreDetachedCanvasRequested;
        event EventHandler MinimizeDetachedCanvasRequested;
        event EventHandler AttachCanvasRequested;
        
        event EventHandler DetachCanvasRequested;
        
        event EventHandler AttachCanvasAndCloseWindowRequested;
        
        void RequestRestoreDetachedCanvas();
        void RequestMinimizeDetachedCanvas();
        void RequestAttachCanvas();
        void RequestDetachCanvas();
        void RequestAttachCanvasAndCloseWindow();
    }
}

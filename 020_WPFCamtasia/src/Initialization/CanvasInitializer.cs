using System;
using WPFCamtasia.Canvas;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.Initialization
{
    /// <summary>
    /// Puts the canvas back as the window settings keep it: a canvas kept detached is detached again
    /// at startup.
    /// </summary>
    public class CanvasInitializer : ICanvasInitializer
    {
        private readonly ICanvasMediator _canvasMediator;
        private readonly WindowPositioningConfig _windowPositioningConfig;

        public CanvasInitializer(ICanvasMediator canvasMediator, WindowPositioningConfig windowPositioningConfig)
        {
            _canvasMediator = canvasMediator ?? throw new ArgumentNullException(nameof(canvasMediator));
            _windowPositioningConfig = windowPositioningConfig ?? throw new ArgumentNullException(nameof(windowPositioningConfig));
        }

        public void InitializeCanvasState()
        {
            if (_windowPositioningConfig.CanvasDetached)
            {
                _canvasMediator.RequestDetachCanvas();
            }
        }
    }
}

/*
 * Wraps an existing element in a new DetachedWindow that takes its view model, resize mode and
 * title from DetachedWindowProperties.
 */
using System.Windows;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.DetachableContainer;

public class DetachedWindowCreator : IDetachedWindowCreator
{
    public IWindow CreateDetachedWindow(FrameworkElement content, DetachedWindowProperties detachedWindowProperties, Point initialScreenPosition)
    {
        // Left and Top are honored because of the Manual startup location. Width and Height copy
        // the element's ActualWidth and ActualHeight, which are zero until the element has been
        // laid out.
        var detachedWindow = new DetachedWindow(detachedWindowProperties.WindowViewModel)
        {
		              WindowStartupLocation = WindowStartupLocation.Manual,
					  Left = initialScreenPosition.X,
                      Top = initialScreenPosition.Y,
                      Width = content.ActualWidth,
                      Height = content.ActualHeight,
                      ResizeMode = detachedWindowProperties.ResizeMode,
                      Content = content,
                      Title = detachedWindowProperties.WindowTitle,
        };

        return detachedWindow;
    }
}

using System.Collections.Generic;
using System.Drawing;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Interface for getting information about the screens
    /// </summary>
    public interface IScreenInfoProvider
    {
        /// <summary>
        /// Gets the bounds of the virtual screen
        /// </summary>
        Rectangle VirtualScreen { get; }

        /// <summary>
        /// Gets the list of screens (instances of <see cref="Rectangle"/>)
        /// </summary>
        List<Rectangle> AllScreens { get; }
    }
}

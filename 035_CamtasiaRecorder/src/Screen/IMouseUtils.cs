using System.Windows;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Utility interface for getting and 
    /// setting mouse position 
    /// </summary>
    public interface IMouseUtils
    {
        /// <summary>
        /// Gets the system mouse position
        /// </summary>
        /// <returns>Mouse position</returns>
        Point GetMousePosition();

        /// <summary>
        /// Sets the system mouse position 
        /// </summary>
        /// <param name="pt">Mouse position</param>
        void SetMousePosition(Point pt);
    }
}

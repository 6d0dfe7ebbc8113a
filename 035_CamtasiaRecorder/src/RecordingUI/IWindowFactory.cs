using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interface for creating WPF Windows/UI 
    /// </summary>
    public interface IWindowFactory
    {
        /// <summary>
        /// T must derive from Window.
        /// </summary>
        T Create<T>() where T : Window;
    }
}

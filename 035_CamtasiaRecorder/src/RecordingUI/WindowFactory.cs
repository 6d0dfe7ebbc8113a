/*
 * Creates windows by type through a delegate passed in at construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    [ExcludeFromCodeCoverage]
    public class WindowFactory : IWindowFactory
    {
        private readonly RecorderWindowCreatorFunc _recorderWindowCreator;

        public WindowFactory(RecorderWindowCreatorFunc recorderWindowCreator)
        {
            _recorderWindowCreator = recorderWindowCreator;
        }

        public T Create<T>() where T : Window
        {
            // The delegate gets the requested type and its result is cast back to T, so a returned
            // object of another type throws InvalidCastException.
            return (T)_recorderWindowCreator(typeof(T));
        }
    }
}

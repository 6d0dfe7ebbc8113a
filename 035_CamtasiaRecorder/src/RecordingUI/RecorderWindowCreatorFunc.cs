using System;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Creates an instance of a type of window for the purpose of a 
    /// new recording session instance. 
    /// </summary>
    /// <param name="type">The type of window</param>
    /// <returns>A new window</returns>
    public delegate Window RecorderWindowCreatorFunc(Type type);
}

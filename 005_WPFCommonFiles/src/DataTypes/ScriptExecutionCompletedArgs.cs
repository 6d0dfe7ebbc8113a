using System;

namespace WPFCommonFiles.DataTypes;

/// <summary>
/// Carries the result of one script run. The two durations keep server run time apart from client
/// UI update time.
/// </summary>
public class ScriptExecutionCompletedArgs : EventArgs
{
    /// <summary>
    /// The Audiate server's response to the js command
    /// </summary>
    public string Response { get; set; }

    /// <summary>
    /// the original js command that was executed, used for logging purposes
    /// </summary>
    public string Script { get; set; }

    /// <summary>
    /// how long the server took to run the script on its end
    /// </summary>
    public TimeSpan ExecutionTime { get; set; }

    /// <summary>
    /// how long the client took to process the server's response and update the UI
    /// </summary>
    public TimeSpan UIUpdateTime { get; set; }
}

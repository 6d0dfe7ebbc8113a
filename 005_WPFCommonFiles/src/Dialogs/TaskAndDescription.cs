/*
 * Pairs a function that starts one unit of work with the label shown while it runs.
 */
using System;
using System.Threading.Tasks;

namespace WPFCommonFiles.Dialogs;

public class TaskAndDescription
{
    /// <summary>
    /// Invoked only when its step is reached, so the work starts late.
    /// </summary>
    public Func<Task> TaskFunc { get; set; }
    public string Description { get; set; }

    public TaskAndDescription(Func<Task> taskFunc, string description)
    {
        TaskFunc = taskFunc;
        Description = description;
    }
}

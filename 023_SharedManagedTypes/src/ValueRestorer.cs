using System;

namespace SharedManagedTypes
{
    /// <summary>
    /// Runs an action and then puts a flag back to the value it had before, even when the action
    /// throws. Callers set the flag inside the action to guard against re-entry while it runs.
    /// </summary>
    public static class ValueRestorer
    {
        public static void CallAction(ref this bool value, Action action)
        {
            var previous = value;
            try
            {
                action();
            }
            finally
            {
                value = previous;
            }
        }
    }
}

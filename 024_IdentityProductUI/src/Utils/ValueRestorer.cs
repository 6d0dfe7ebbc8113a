using System;

namespace Identity.Product.UI.Utils
{
    /// <summary>
    /// Runs an action and then puts a flag back to the value it had before, even when the action
    /// throws. Callers set the flag inside the action to guard against re-entry while it runs.
    /// The product UI's own copy of SharedManagedTypes.ValueRestorer, which it does not reference.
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

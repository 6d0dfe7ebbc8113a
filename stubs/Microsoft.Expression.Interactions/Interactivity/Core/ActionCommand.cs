// Stands in for Microsoft.Expression.Interactivity.Core.ActionCommand, the older name of Microsoft.Xaml.Behaviors.Core.ActionCommand.
using System;

namespace Microsoft.Expression.Interactivity.Core
{
    public class ActionCommand : Microsoft.Xaml.Behaviors.Core.ActionCommand
    {
        public ActionCommand(Action action)
            : base(action)
        {
        }
    }
}

// Stands in for Microsoft.Practices.Prism.Commands.DelegateCommand, the older name of Prism.Commands.DelegateCommand.
using System;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand : global::Prism.Commands.DelegateCommand
    {
        public DelegateCommand(Action executeMethod)
            : base(executeMethod)
        {
        }
    }
}

/*
 * Creates a transition kind list item holding the kind, a display name the helper derives from the
 * enum member's name, and a command that runs the given action and can always execute.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    public class TransitionKindFactory : ITransitionKindFactory
    {
        public TransitionKindItem Create(TransitionKind transitionKind, Action setTransitionKindSelectedAction)
        {
            return new TransitionKindItem()
            {
                KindVal = transitionKind,
                StringVal = TransitionTypeHelper.DisplayNameFromInternalName(transitionKind.ToString()),
                SetTransitionKindSelectedCommand = new RelayCommand(setTransitionKindSelectedAction, () => true),
            };
        }
    }
}

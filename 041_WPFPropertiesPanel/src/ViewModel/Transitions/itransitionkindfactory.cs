using System;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    /// <summary>
    /// Builds the selectable item for a single transition kind.
    /// </summary>
    public interface ITransitionKindFactory
    {
        /// <summary>
        /// Creates an individual Transition which contains information regarding enum value of underlying Transition, as well as the associated string,
        /// and a command to set the transition.
        /// </summary>
        /// <param name="transitionKind">Underlying transition enum value</param>
        /// <param name="setTransitionKindSelectedAction">Action that will be invoked upon the user selecting the underlying transition.</param>
        /// <returns>Inidividual TransitionKindItem</returns>
        TransitionKindItem Create(TransitionKind transitionKind, Action setTransitionKindSelectedAction);
    }
}

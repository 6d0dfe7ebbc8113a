/*
 * Merges several transition providers into one. Each Provide call queries every inner provider
 * again, in enumeration order, and concatenates their results into a new list without removing
 * duplicates. With no providers, the list is empty.
 */
using System.Collections.Generic;

#nullable enable

namespace WPFCommonFiles.Transitions.Data
{
    public class CompositeTransitionProvider : ITransitionProvider
    {
        private readonly IEnumerable<ITransitionProvider> _transitionProviders;

        public CompositeTransitionProvider(IEnumerable<ITransitionProvider> transitionProviders)
        {
            _transitionProviders = transitionProviders;
        }

        public IEnumerable<Transition> Provide()
        {
            var transitions = new List<Transition>();

            foreach (var transitionProvider in _transitionProviders)
            {
                transitions.AddRange(transitionProvider.Provide());
            }

            return transitions;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Services;

namespace WPFCommonFiles.Transitions.Data
{
    /// <summary>
    /// The transitions the editor offers: the built-in ones, then those the add-on loader registers
    /// with the engine, loaded when they are first asked for.
    /// </summary>
    public class TransitionManager : ITransitionManager
    {
        private readonly IAddOnLoader<Transition> _transitionAddOnLoader;
        private bool _loaded;

        public TransitionManager(IAddOnLoader<Transition> transitionAddOnLoader)
        {
            _transitionAddOnLoader = transitionAddOnLoader ?? throw new ArgumentNullException(nameof(transitionAddOnLoader));
        }

        public IEnumerable<Transition> Transitions
        {
            get
            {
                if (!_loaded)
                {
                    _transitionAddOnLoader.Load();
                    _loaded = true;
                }

                return new LegacyTransitionProvider().Provide().Concat(_transitionAddOnLoader.AddOns);
            }
        }
    }
}

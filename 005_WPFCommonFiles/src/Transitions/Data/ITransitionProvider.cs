using System.Collections.Generic;

namespace WPFCommonFiles.Transitions.Data
{
    /// <summary>
    /// A source of the transitions the editor offers.
    /// </summary>
    public interface ITransitionProvider
    {
        IEnumerable<Transition> Provide();
    }
}

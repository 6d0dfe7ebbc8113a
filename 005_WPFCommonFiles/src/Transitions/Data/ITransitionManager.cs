/*
 * Exposes the available Transition items as an enumerable.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Transitions.Data;

public interface ITransitionManager
{
    IEnumerable<Transition> Transitions { get; }
}

/*
 * Keeps a registry of transition view models keyed by id, and every read and write happens under
 * one lock. Adding an id that is already present throws, as Dictionary.Add does. Removing an
 * unknown id is ignored, and looking one up returns null.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;

namespace WPFTimeline.Transitions
{
    public class TransitionProvider : ITransitionProvider
    {
        /// <summary>
        /// Every public member reads or writes this dictionary under _transitionLock.
        /// </summary>
        Dictionary<ObjectId, TransitionViewModel> TransitionDictionary { get; set; }
        readonly object _transitionLock = new object();

        public TransitionProvider()
        {
            TransitionDictionary = new Dictionary<ObjectId, TransitionViewModel>();
        }

        public void AddTransition(ObjectId transitionId, TransitionViewModel transition)
        {
            lock (_transitionLock)
            {
                TransitionDictionary.Add(transitionId, transition);
            }
        }

        /// <summary>
        /// Drops every entry, including ghosts registered under negative ids.
        /// </summary>
        public void ResetAll()
        {
            lock (_transitionLock)
            {
                TransitionDictionary.Clear();
            }
        }

        public void RemoveTransition(ObjectId transitonId)
        {
            lock (_transitionLock)
            {
                // The ContainsKey guard makes removing an unknown id a no-op.
                if (TransitionDictionary.ContainsKey(transitonId))
                {
                    TransitionDictionary.Remove(transitonId);
                }
            }
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown id.
        /// </summary>
        public TransitionViewModel TransitionFromId(ObjectId transitionId)
        {
            lock (_transitionLock)
            {
                TransitionViewModel result = null;
                if (TransitionDictionary.ContainsKey(transitionId))
                {
                    result = TransitionDictionary[transitionId];
                }

                return result;
            }
        }

        /// <summary>
        /// The Where/Select runs inside the lock and the result is copied, so enumerating the
        /// result needs no lock.
        /// </summary>
        public IEnumerable<TransitionViewModel> SelectedTransition()
        {
            lock (_transitionLock)
            {
                return TransitionDictionary.Where(key => key.Value.IsSelected).Select(key => key.Value).ToList();
            }
        }
    }
}

/*
 * Keeps a lock-guarded map from ObjectId to transition view models, which callers can add to,
 * remove from, clear, look up by id and scan for selected entries. Every method takes the same
 * lock, so calls from different threads never touch the dictionary at once.
 */
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.ViewModel.TransitionViewModel
{
    public class TransitionProvider
    {
        Dictionary<ObjectId, TransitionViewModel> TransitionDictionary { get; set; }
        // For accessing TransitionDictionary
        private object _transitionLock = new object();

        public TransitionProvider()
        {
            TransitionDictionary = new Dictionary<ObjectId, TransitionViewModel>();
        }

        /// <summary>
        /// Dictionary.Add throws on an id that is already present, so an id can be added again only
        /// after it is removed or reset.
        /// </summary>
        internal void AddTransition(ObjectId transitionId, TransitionViewModel transition)
        {
            lock (_transitionLock)
            {
                TransitionDictionary.Add(transitionId, transition);
            }
        }

        public void ResetAll()
        {
            lock (_transitionLock)
            {
                TransitionDictionary.Clear();
            }
        }

        /// <summary>
        /// An unknown id is ignored rather than throwing.
        /// </summary>
        internal void RemoveTransition(ObjectId transitonId)
        {
            lock (_transitionLock)
            {
                if (TransitionDictionary.ContainsKey(transitonId))
                {
                    TransitionDictionary.Remove(transitonId);
                }
            }
        }


        /// <summary>
        /// Returns null when the id is not present.
        /// </summary>
        public virtual TransitionViewModel TransitionFromId(ObjectId transitionId)
        {
            lock (_transitionLock)
            {
                TransitionViewModel transition = null;
                if (TransitionDictionary.ContainsKey(transitionId))
                {
                    transition = TransitionDictionary[transitionId];
                }
                return transition;
            }
        }

        /// <summary>
        /// ToList builds a new list inside the lock, so callers can iterate it after the lock is
        /// released even while others change the dictionary.
        /// </summary>
        internal List<TransitionViewModel> SelectedTransition()
        {
            lock (_transitionLock)
            {
                return (from key in TransitionDictionary where (key.Value.IsSelected) select key.Value).ToList();
            }
        }

    }
}

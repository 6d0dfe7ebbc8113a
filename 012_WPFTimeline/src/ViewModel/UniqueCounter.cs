/*
 * Hands out non-negative numbers and takes them back for reuse, using a list of flags where index
 * i is true while number i is in use.
 */
using System.Collections.ObjectModel;

namespace WPFTimeline.ViewModel
{
    internal class UniqueCounter
    {
        private ObservableCollection<bool> _uniqueNumbers { get; set; }
        public UniqueCounter()
        {
            // Initialize the list with true for the first element
            _uniqueNumbers = new ObservableCollection<bool> { true };
        }

        public long GetFreshNumber()
        {
            long freshNumber = -1;
            for (int i = 0; i < _uniqueNumbers.Count; i++)
            {
                if (_uniqueNumbers[i] == false)
                {
                    freshNumber = i;
                    _uniqueNumbers[i] = true;
                    break;
                }
            }

            if (freshNumber == -1)
            {
                // With no free slot, the next number is the list length. Starting from {true}, the
                // first call returns 1 and the second returns 2, because 0 begins marked as used.
                freshNumber = _uniqueNumbers.Count;
                _uniqueNumbers.Add(true);
            }
            
            return freshNumber;
        }

        public void FreeNumber(long uniqueNum)
        {
            // Marks the number free, so a later GetFreshNumber reuses the lowest freed number
            // first. A value never reached by the list throws from the collection indexer.
            _uniqueNumbers[(int)uniqueNum] = false;
        }
    }
}

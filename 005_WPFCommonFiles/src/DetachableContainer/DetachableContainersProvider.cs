/*
 * Keeps detachable container view models by ID and exposes them read-only. Registering an ID again
 * replaces the earlier view model through the indexer instead of throwing as Dictionary.Add would.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.DetachableContainer
{
    public class DetachableContainersProvider : IDetachableContainersProvider
    {
        private Dictionary<DetachableContainerID, IDetachableContainerViewModel> _detachableContainers = new();
        public IReadOnlyDictionary<DetachableContainerID, IDetachableContainerViewModel> DetachableContainers => _detachableContainers;

        public void RegisterDetachableContainer(
            DetachableContainerID detachableContainerID,
            IDetachableContainerViewModel detachableContentViewModel
        )
        {
            _detachableContainers[detachableContainerID] = detachableContentViewModel;
        }
    }
}

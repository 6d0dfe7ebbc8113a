using System.Collections.Generic;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.DetachableContainer
{
    /// <summary>
    /// Registry of detachable view models, looked up by container ID.
    /// </summary>
    public interface IDetachableContainersProvider
    {
        /// <summary>
        /// This property will store all the ViewModels that
        /// implement IDetachableContainer interface.
        /// </summary>
        IReadOnlyDictionary<DetachableContainerID, IDetachableContainerViewModel> DetachableContainers { get; }

        /// <summary>
        /// This method will register the ViewModel passed as
        /// parameter under the given container ID.
        /// </summary>
        void RegisterDetachableContainer(DetachableContainerID detachableContainerID,
            IDetachableContainerViewModel detachableContentViewModel);
    }
}

using InteropDependencies;
using System.Collections.Generic;


namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Contract for selecting media and transitions on the active media host.
    /// </summary>
    public interface IMediaSelector
    {
        /// <summary>
        /// Sets IsSelected to the value of <c>selected</c> for the media 
        /// related to the <c>mediaId.</c>
        /// </summary>
        /// <param name="mediaId"><see cref="ObjectId"/></param>
        /// <param name="selected">True to select the media, false to deselect the media.</param>
        /// <param name="multiple">True to select multiple media. False to deselect all previously selected media.</param>
        void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple);

        /// <summary>
        /// Sets a list of media as selected or deselected.
        /// </summary>
        /// <param name="mediaIds"></param>
        /// <param name="selected"></param>
        void SetAreMultipleMediasSelected(List<ObjectId> mediaIds, bool selected);

        /// <summary>
        /// Sets IsSelected to the value of <c>selected</c> for the 
        /// <see cref="TransitionViewModel"/> related to the <c>id.</c>
        /// </summary>
        /// <param name="transitionId"><see cref="TransitionViewModel.TransitionId"/></param>
        /// <param name="selected">True to select the transition, false to deselect the transition.</param>
        /// <param name="multiple">True to select multiple medias/transitions. False to deselect all previously selected media/transitions.</param>
        void SetIsTransitionSelected(ObjectId transitionId, bool selected, bool multiple);

        /// <summary>
        /// Sets a list of transitions as selected or deselected.
        /// </summary>
        /// <param name="transitionIds">The list of transitions ids.</param>
        /// <param name="selected">Whether to select or deselect the list.</param>
        void SetAreMultipleTransitionsSelected(List<ObjectId> transitionIds, bool selected);


        /// <summary>
        /// Clears the selection of all media and transitions on the active mediaHost
        /// </summary>
        void ClearSelection();
    }
}

/*
 * Animations panel with favorite lookup; a tab is chosen by the AnimationTab enum or the int
 * index.
 */
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.ViewModel
{
    public interface IToolPanelAnimationsManager : IFavoriteItemsFinder
    {
        void ShowAnimationTab(AnimationTab tab);
        int CurrentAnimationTab { get; set; }
        void Initialize();
    }
}

/*
 * View model holding the source content and width of one onboarding tooltip, both set through
 * SetProperty; the width starts at 310.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Onboarding;
public class OnboardingToolTipViewModel : ViewModelBase
{
   #region Fields
   private string _sourceContent;
   private int _width = 310;
   #endregion

   #region Constructor
   public OnboardingToolTipViewModel(string sourceContent)
   {
      SourceContent = sourceContent;
   }
   #endregion

   #region Properties

   public string SourceContent
   {
      get => _sourceContent;
      set => SetProperty(ref _sourceContent, value);
   }

   public int Width
   {
      get => _width;
      set => SetProperty(ref _width, value);
   }
   #endregion
}

/*
 * Empty view model for dynamic captions: it holds no state and defines no behavior.
 */
namespace WPFCamtasia.DynamicCaption
{
    public class DynamicCaptionViewModel
    {
        #region Public Methods

        public DynamicCaptionViewModel()
        {
        }

        #endregion

        #region Internal Methods
        #endregion
    }
}

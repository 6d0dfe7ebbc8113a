using CamtasiaGeneration.Constants;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.ViewModel;

public class SplashScreenViewModel : ViewModelBase, ISplashScreenViewModel
{
    #region Data members

    private string _splashScreenText = string.Empty;

    public string CopyrightText
    {
        // The year comes from the build timestamp in UTC, not the current clock, so the text stays
        // the same however long after the build the program runs.
        get { return string.Format(Resources.IDS_Splash_Copyright, GeneratedConstants.BuildDateTimeUTC.Year); }
    }

    public string SplashScreenText
    {
        get { return _splashScreenText; }

        set
        {
            SetProperty(ref _splashScreenText, value);
        }
    }

    #endregion
}

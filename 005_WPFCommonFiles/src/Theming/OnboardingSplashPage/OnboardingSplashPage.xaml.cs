using System.Windows;
using System.Windows.Controls;

using Newtonsoft.Json;

using WPFCommonFiles.DataTypes;

using NeverTranslateNS;

namespace Theming.OnboardingSplashPage
{
    public partial class OnboardingSplashPage : Grid
    {
        /// <summary>
        /// This function creates an instance of an OnboardingSplashPage.
        /// </summary>
        public OnboardingSplashPage()
        {
            // Loads the XAML, which defines an empty Grid.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a user control whose layout comes entirely from its XAML; the class adds no
 * state or behavior of its own.
 */
using System.Windows.Controls;

namespace WPFCamtasia.AssetService
{
    /// <summary>
    /// Interaction logic for AssetServiceCategory.xaml
    /// </summary>
    public partial class AssetServiceCategory : UserControl
    {
        #region Public Properties
        #endregion

        #region Private Properties
        #endregion

        #region Construction + Destruction
        public AssetServiceCategory()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        #endregion

        #region Overriding Methods
        #endregion

        #region Private + Internal Methods
        #endregion
    }
}

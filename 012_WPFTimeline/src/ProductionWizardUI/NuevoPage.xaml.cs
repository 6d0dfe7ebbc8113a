/*
 * Page code-behind that builds a NuevoViewModel from the given INuevo and makes it the
 * DataContext; ViewModel reads back null if DataContext holds another type.
 */
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;

namespace WPFTimeline.ProductionWizardUI
{
    public partial class NuevoPage
    {
        public NuevoViewModel ViewModel
        {
            get { return DataContext as NuevoViewModel; }
            set { DataContext = value; }
        }

        public NuevoPage(INuevo nuevo)
        {
            InitializeComponent();
            ViewModel = new NuevoViewModel(nuevo);
        }
    }
}

/*
 * Shows a page whose data context is a view model built from the given object.
 */
using System.Windows.Documents;

using InteropDependencies.Nuevo;
using WPFCommonFiles.ViewModel;

namespace WPFCommonFiles.UI
{

	public partial class NuevoPage : AdornerDecorator
	{
		public NuevoPage(INuevo nuevo)
		{
			InitializeComponent();

			ViewModel = new NuevoViewModel(nuevo);
		}

		public NuevoViewModel ViewModel
		{
			// Yields null if DataContext holds another type.
			get { return DataContext as NuevoViewModel; }
			set { DataContext = value; }
		}
	}
}

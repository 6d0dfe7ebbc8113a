/*
 * An export item that also holds further export items in an observable collection for binding.
 */
using System.Collections.ObjectModel;

namespace WPFCommonFiles.Production
{
	public class MoreItemsViewModel : ExportItem
	{
		public ObservableCollection<ExportItem> Items { get; } = new ObservableCollection<ExportItem>();
	}
}

/*
 * Property-change notifier that exposes raising the event for a named property.
 */
using System.ComponentModel;

namespace WPFCamtasia.ViewModel
{
	public interface IPropertyChangeBase : INotifyPropertyChanged
	{
		void OnPropertyChanged(string propertyName);
	}
}

using System;
using System.ComponentModel;
using System.Globalization;

namespace WPFCamtasia.Sorting
{
	/// <summary>
	/// This implementation allows one to use a delegate to do the grouping. The delegate takes an object of type T and returns 
	/// the Group that the item is part of.
	/// </summary>
	/// <remarks>See http://support.microsoft.com/kb/943491.</remarks>
	public class DelegateGroupDescription<T> : GroupDescription
	{
		private readonly Func<T, object> _groupFunction;

		public DelegateGroupDescription(Func<T, object> groupFunction)
		{
			_groupFunction = groupFunction;
		}

		public override object GroupNameFromItem(object item, int level, CultureInfo culture)
		{
			// Every item is cast to T, so the grouped collection must hold only T items. The
			// delegate's result becomes the group name.
			return _groupFunction((T)item);
		}
	}
}

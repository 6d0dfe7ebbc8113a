/*
 * Finds a marker view model by id in an observable collection, returning the first match or null
 * if none matches.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.ViewModel.MarkerViewModel
{
    public static class MarkerExtensions
    {
        public static MarkerViewModel MarkerWithId(this ObservableCollection<MarkerViewModel> collec, ObjectId markerId)
        {
            return collec.FirstOrDefault(x => x.MarkerId == markerId);
        }
    }
}

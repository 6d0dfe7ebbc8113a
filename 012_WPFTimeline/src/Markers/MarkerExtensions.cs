/*
 * Finds the marker with a given id in a marker collection by a linear scan, returning the first
 * match or null when none matches.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.Markers
{
    public static class MarkerExtensions
    {
        public static MarkerViewModel MarkerWithId(this ObservableCollection<MarkerViewModel> collec, ObjectId markerId)
        {
            return collec.FirstOrDefault(x => x.MarkerId == markerId);
        }
    }
}

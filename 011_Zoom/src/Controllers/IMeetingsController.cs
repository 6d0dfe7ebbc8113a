/*
 * Declares clearing meetings, refreshing them for a search duration, and cancelling the running
 * task.
 */
using System.Threading.Tasks;
using Zoom.DataTypes;

namespace Zoom.Controllers
{
    public interface IMeetingsController
    {
        void ClearMeetings();
        Task RefreshMeetingsAsync(SearchDuration searchDuration);
        Task CancelRunningTaskAsync();
    }
}

using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using Zoom.DataTypes;
using Zoom.Model;
using Zoom.ZoomAPI;
using System.Linq;
using System;

namespace Zoom.Controllers
{
    /// <summary>
    /// Class in charge of managing meetings retrieved from Zoom Cloud.
    /// This class works with an <see cref="IMeetingsModel"/> to update
    /// the state to the view.
    /// </summary>
    public class MeetingsController : IMeetingsController
    {
        private readonly IMeetingsModel _meetingsModel;

        private readonly RecordingsAPI _recordingsAPI;

        private CancellationTokenSource _currentRetrieveMeetingsCancellationToken = null;
        private Task _currentRetrieveMeetingsTask = null;

        public MeetingsController(IMeetingsModel meetingsModel, RecordingsAPI recordingsAPI)
        {
            _meetingsModel = meetingsModel ?? throw new ArgumentNullException(nameof(meetingsModel));
            _recordingsAPI = recordingsAPI ?? throw new ArgumentNullException(nameof(recordingsAPI));
        }

        public void ClearMeetings()
        {
            _meetingsModel.ClearMeetings();
        }

        public async Task RefreshMeetingsAsync(SearchDuration searchDuration)
        {
            try
            {
                // End existing tasks, so they don't override changes we've made.
                await CancelRunningTaskAsync();

                // Create a new token source
                _currentRetrieveMeetingsCancellationToken = new CancellationTokenSource();

                // Set only by the callback; if it stays false, the state becomes NoMeetingResults
                // below.
                bool hasMeetingsAdded = false;
                // Old results are cleared first so this search never adds to the previous list.
                ClearMeetings();

                _meetingsModel.ResultState = ResultState.Initializing;
                _meetingsModel.IsRetrievingMeetings = true;

                // Empty lists are ignored, so the state moves to HasMeetings only when there is
                // something to show.
                var callback = new Action<System.Collections.Generic.List<MeetingWithRecordings>>((meetingsFetched) =>
                {
                    if (meetingsFetched.Any())
                    {
                        hasMeetingsAdded = true;

                        _meetingsModel.ResultState = ResultState.HasMeetings;

                        _meetingsModel.UpdateWithNewMeetings(meetingsFetched);
                    }
                });

                _currentRetrieveMeetingsTask = _recordingsAPI.GetMeetingsAsync(searchDuration, callback, _currentRetrieveMeetingsCancellationToken.Token);

                // Wait for task to finish
                await _currentRetrieveMeetingsTask;
                // Cleared so a later CancelRunningTaskAsync neither cancels nor awaits a finished
                // fetch.
                _currentRetrieveMeetingsTask = null;

                _meetingsModel.IsRetrievingMeetings = false;

                // Update state in case there aren't any recordings.
                if (!hasMeetingsAdded)
                {
                    _meetingsModel.ResultState = ResultState.NoMeetingResults;
                }
            }
            catch (HttpRequestException)
            {
                // An HTTP failure is shown as offline; meetings added before the failure stay in
                // the model.
                _meetingsModel.ResultState = ResultState.Offline;
                _meetingsModel.IsRetrievingMeetings = false;
            }
            catch (OperationCanceledException)
            {
                // Do nothing because this just means we've canceled the current http requests.
            }
            finally
            {
                _currentRetrieveMeetingsCancellationToken?.Dispose();
                _currentRetrieveMeetingsCancellationToken = null;
            }
        }

        /// <summary>
        /// Cancels the fetch in progress and waits for it to end, so its callback can no longer
        /// update the model. Does nothing when no fetch is running.
        /// </summary>
        public async Task CancelRunningTaskAsync()
        {
            if (_currentRetrieveMeetingsTask != null)
            {
                _currentRetrieveMeetingsCancellationToken?.Cancel();

                try
                {
                    await _currentRetrieveMeetingsTask;

                }
                catch (OperationCanceledException)
                {
                    // Do nothing because this just means we've canceled the current http requests.
                }
                catch (HttpRequestException)
                {
                    // Do nothing because this just means we've canceled the current http requests.
                }
                finally
                {
                    _currentRetrieveMeetingsCancellationToken?.Dispose();
                    _currentRetrieveMeetingsCancellationToken = null;

                    _currentRetrieveMeetingsTask = null;
                    // Reset here because the canceled RefreshMeetingsAsync swallows the
                    // cancellation without clearing this flag.
                    _meetingsModel.IsRetrievingMeetings = false;
                }
            }
        }
    }
}

/*
 * Collects the user's meetings with recordings over a chosen search duration and hands them to a
 * callback one date window at a time. GetMeetingsAsync splits the date range into windows of at
 * most 30 days, newest first. GetAllMeetingsBetweenDatesAsync follows page tokens within one
 * window. GetMeetingsBetweenDatesAsync fetches and maps a single page, keeping only meetings whose
 * recordings are all completed. A flag on the instance makes a second call return at once while
 * one is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PluginCommon.Utils;
using Zoom.Authentication;
using Zoom.DataTypes;
using Zoom.Helpers;

namespace Zoom.ZoomAPI {
	public class RecordingsAPI {
		private const string StatusCompleted = "completed";

		private readonly IZoomAuthenticationManager _zoomAuthenticationManager;
		private readonly IRequestHelper _requestHelper;
		private bool _retrievalInProgress = false;

		public RecordingsAPI(IZoomAuthenticationManager zoomAuthenticationManager, IRequestHelper requestHelper) {
			_zoomAuthenticationManager =
				zoomAuthenticationManager ?? throw new ArgumentNullException("zoomAuthenticationManager");
			_requestHelper = requestHelper ?? throw new ArgumentNullException("requestHelper");
		}

		public async Task GetMeetingsAsync(SearchDuration searchDuration,
			Action<List<MeetingWithRecordings>> onMeetingsFetched, CancellationToken cancellationToken) {
			// A call made while another is running returns without fetching anything or invoking
			// the callback.
			if(_retrievalInProgress)
				return;

			try {
				_retrievalInProgress = true;
				List<MeetingWithRecordings> meetingsWithRecordings = new List<MeetingWithRecordings>();

				(DateTime startDate, DateTime endDate) =
					SearchDurationHelper.GetDateRangeFromSelectedSearchDuration(searchDuration);

				// get recordings for 30 day periods
				// fetch recordings starting from endDate, requesting 30 days at aa time
				DateTime startDateForThisCall;
				// Each window ends one day before the previous window's start. Example with
				// numbered days: endDate 100 and startDate 40 give windows 70–100, then 40–69
				// (69−30=39 is clamped to 40). Then dt=39 is not after 40, so the loop ends.
				for(DateTime dt = endDate; dt > startDate; dt = startDateForThisCall.AddDays(-1))
				{
					if(cancellationToken.IsCancellationRequested) {
						_retrievalInProgress = false;
						cancellationToken.ThrowIfCancellationRequested();
					}

					// Zoom.API has a 30-day limit/page request
					startDateForThisCall = dt.AddDays(-30);

					if(startDateForThisCall < startDate)
						startDateForThisCall = startDate; // we're at the end

                    List<MeetingWithRecordings> meetingsForRange = new List<MeetingWithRecordings>();
                    var meetingsForThisCall =
                        await GetAllMeetingsBetweenDatesAsync(startDateForThisCall, dt);
                    meetingsForRange.AddRange(meetingsForThisCall);

					// Empty windows are not reported, so the callback may run fewer times than
					// there are windows, or never.
					if (meetingsForRange.Any())
						onMeetingsFetched(meetingsForRange);
                }
			} finally {
				_retrievalInProgress = false;
			}
		}

		private async Task<List<MeetingWithRecordings>> GetAllMeetingsBetweenDatesAsync(DateTime startDate,
			DateTime endDate) {
			List<MeetingWithRecordings> result = new List<MeetingWithRecordings>();

			// Starts empty so the first request carries no page token. A null or empty token
			// returned by a page ends the loop.
			string nextPageToken = string.Empty;
			do {
				var (token, meetings) = await GetMeetingsBetweenDatesAsync(startDate, endDate, nextPageToken);
				nextPageToken = token;
				result.AddRange(meetings);
			} while(!string.IsNullOrEmpty(nextPageToken));

			return result;
		}


		private async Task<(string nextPageToken, List<MeetingWithRecordings> meetings)>
			GetMeetingsBetweenDatesAsync(DateTime startDate, DateTime endDate, string nextPageToken) {
			var result = (string.Empty, new List<MeetingWithRecordings>());

			// Only the calendar date is sent; the time of day in the window bounds is dropped.
			var from = startDate.ToString("yyyy-MM-dd");
			var to = endDate.ToString("yyyy-MM-dd");

			var url = Endpoints.UserRecordingUrl(from, to, nextPageToken);
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);

			// A token is requested for every page rather than once per search.
			String authToken = await _zoomAuthenticationManager.GetAccessTokenAsync();
			request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken);

			// A non-success status code throws; a body without meetings yields an empty
			// page.
			var response = await _requestHelper.GetHttpClient().SendAsync(request);
			response.EnsureSuccessStatusCode();
			
			var responseContent =
				JsonConvert.DeserializeObject<ZoomMeetingsResponse>(await response.Content.ReadAsStringAsync());

			// Returning here gives an empty token, which also ends paging in
			// GetAllMeetingsBetweenDatesAsync.
			if(responseContent == null || responseContent?.Meetings == null) {
				return result;
			}

			foreach(var m in responseContent.Meetings)
			{
				MeetingWithRecordings meeting = new MeetingWithRecordings
				{
					Topic = m.Topic,
					Uuid = m.Uuid,
					Id = m.Id,
					StartTime = m.StartTime,
					Recordings = new List<Recording>()
				};

				foreach(var rf in m.RecordingFiles)
				{
					// A missing file size becomes 0 and a missing end time becomes the default
					// value of its type. Extensions are lowercased.
					meeting.Recordings.Add(new Recording
					{
						FileId = rf.Id,
						FileSize = rf.FileSize.GetValueOrDefault(0),
						RecordingStart = rf.RecordingStart,
						RecordingEnd = rf.RecordingEnd.GetValueOrDefault(),
						RecordingType = rf.RecordingType,
						FileExtension = rf.FileExtension.ToLower(),
						FileType = rf.FileType,
						DownloadURL = rf.DownloadUrl,
						Status = rf.Status
					});
				}

				// Keeps the meeting only if no recording has a status other than "completed"
				// (compared case-insensitively). A meeting with no recording files is therefore
				// kept.
				if (!meeting.Recordings.Any(r => !r.Status.Equals(StatusCompleted, StringComparison.CurrentCultureIgnoreCase))) {
					result.Item2.Add(meeting);
				}
			}

			result.Item1 =
				string.IsNullOrEmpty(responseContent.NextPageToken) ? string.Empty : responseContent.NextPageToken;

			return result;
		}
	}
}

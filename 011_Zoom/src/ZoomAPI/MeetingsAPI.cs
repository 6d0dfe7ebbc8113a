/*
 * Fetches the recordings of one meeting by id and returns the response body as raw text. Each call
 * requests a fresh bearer token and builds the URL straight from the ZoomApiUrl setting. The
 * request goes through a new HttpClient that is disposed when the call ends. The status code is
 * not checked, so an error body is returned like any other.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Zoom;
using Zoom.Authentication;

namespace Zoom.ZoomAPI
{
    public class MeetingsAPI
    {
        private readonly IZoomAuthenticationManager _zoomAuthenticationManager;

        public MeetingsAPI(IZoomAuthenticationManager zoomAuthenticationManager)
        {
            _zoomAuthenticationManager = zoomAuthenticationManager ?? throw new ArgumentNullException("zoomAuthenticationManager");
        }

        public async Task<string> GetRecordingsAsync(long meetingID)
        {
            var token = await _zoomAuthenticationManager.GetAccessTokenAsync();

            string url = $"{Properties.Settings.Default.ZoomApiUrl}/v2/meetings/{meetingID}/recordings";
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using (var client = new HttpClient())
            {
                var response = await client.SendAsync(request);

                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}

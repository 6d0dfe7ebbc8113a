using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ObsaDex.Api.Common;

namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// What the operations of <see cref="PresentationApiClient"/> share: the HTTP client, the base URL,
    /// the serializer settings, and the turning of values into URL text and of bodies into objects.
    /// </summary>
    public abstract class PresentationApiBase : AbstractApiBase
    {
        private static readonly Lazy<JsonSerializerSettings> _settings = new Lazy<JsonSerializerSettings>(() => new JsonSerializerSettings(), true);

        /// <summary>
        /// Protected and named so, because <see cref="AbstractApiBase.BaseUrl"/> finds it by name on
        /// the concrete client and keeps it ending with '/'.
        /// </summary>
        protected string _baseUrl;

        /// <summary>
        /// Owned by the caller: no operation disposes it.
        /// </summary>
        protected readonly HttpClient _httpClient;

        protected PresentationApiBase(PresentationApiConfiguration configuration, HttpClient httpClient)
            : base(configuration)
        {
            _httpClient = httpClient;
        }

        protected JsonSerializerSettings JsonSerializerSettings
        {
            get { return _settings.Value; }
        }

        protected readonly struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                Object = responseObject;
                Text = responseText;
            }

            public T Object { get; }

            public string Text { get; }
        }

        protected static Task<string> ReadAsStringAsync(HttpContent content, CancellationToken cancellationToken)
        {
            return content.ReadAsStringAsync(cancellationToken);
        }

        /// <summary>
        /// The body is read as text first, so the text is at hand for the exception when it is not
        /// the JSON of <typeparamref name="T"/>. An empty body or the literal null gives a null object.
        /// </summary>
        protected virtual async Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(HttpResponseMessage response, IReadOnlyDictionary<string, IEnumerable<string>> headers, CancellationToken cancellationToken)
        {
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }

            var responseText = await ReadAsStringAsync(response.Content, cancellationToken).ConfigureAwait(false);
            try
            {
                var typedBody = JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                return new ObjectResponseResult<T>(typedBody, responseText);
            }
            catch (JsonException exception)
            {
                var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                throw new PresentationApiClientException(message, (int)response.StatusCode, responseText, headers, exception);
            }
        }

        /// <summary>
        /// Text of a path, query or header value: enums by their wire name, booleans in lower case,
        /// everything else in the given culture; null gives an empty string.
        /// </summary>
        protected string ConvertToString(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return "";
            }

            if (value is Enum)
            {
                var name = Enum.GetName(value.GetType(), value);
                if (name != null)
                {
                    var field = value.GetType().GetTypeInfo().GetDeclaredField(name);
                    var attribute = field?.GetCustomAttribute<EnumMemberAttribute>();
                    return attribute?.Value ?? name;
                }

                return Convert.ToString(Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), cultureInfo), cultureInfo);
            }

            if (value is bool)
            {
                return Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
            }

            return Convert.ToString(value, cultureInfo);
        }
    }
}

/*
 * Serves as a base for API clients. It builds outgoing HTTP requests with an Authorization header
 * taken from the shared configuration. It also exposes BaseUrl, which uses reflection to read and
 * write a private string field named _baseUrl on the concrete subclass.
 */
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ObsaDex.Api.Common
{
    public abstract class AbstractApiBase
    {
        private readonly AbstractApiConfiguration _configuration;
        protected AbstractApiBase(AbstractApiConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// The resolver is awaited on every call, so each request gets the current header value; a
        /// null result leaves the request without an Authorization header.
        /// </summary>
        protected virtual async Task<HttpRequestMessage> CreateHttpRequestMessageAsync(CancellationToken cancellationToken)
        {
            var authHeaderParameter = await _configuration.AuthHeaderParameterResolver();
            var request = new HttpRequestMessage();
            if (authHeaderParameter != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue(_configuration.AuthHeaderScheme, authHeaderParameter);
            }
            return request;
        }

        public virtual string? BaseUrl
        {
            get
            {
                FieldInfo? baseUrlMember = GetBaseUrlPropFromConcrete();
                // A missing field makes FieldType null, which fails the string check, so the
                // getter returns null instead of throwing.
                if (baseUrlMember?.FieldType != typeof(string))
                    return null;
                return (string?)baseUrlMember.GetValue(this);
            }
            set
            {
                FieldInfo? baseUrlMember = GetBaseUrlPropFromConcrete();
                if (baseUrlMember?.FieldType != typeof(string))
                    return;
                var val = value != null && !value.EndsWith("/", StringComparison.InvariantCulture) ? value + "/" : value;
                baseUrlMember?.SetValue(this, val);
            }
        }

        private FieldInfo? GetBaseUrlPropFromConcrete()
        {
            // GetType() returns the runtime type, and these binding flags do not find private
            // fields of base classes, so _baseUrl must be declared on the concrete class itself.
            return GetType().GetField("_baseUrl", BindingFlags.Instance | BindingFlags.NonPublic);
        }
    }
}

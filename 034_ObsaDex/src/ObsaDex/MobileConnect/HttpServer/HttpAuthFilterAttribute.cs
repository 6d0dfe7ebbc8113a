using Microsoft.AspNetCore.Mvc;

namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Resolves HttpAuthFilter from the service container, so its repository and signature
    /// dependencies come from Listen's registrations.
    /// </summary>
    public sealed class HttpAuthFilterAttribute : TypeFilterAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpAuthFilterAttribute"/> class.
        /// </summary>
        public HttpAuthFilterAttribute()
            : base(typeof(HttpAuthFilter))
        {
        }
    }
}

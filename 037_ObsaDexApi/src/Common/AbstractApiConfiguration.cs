/*
 * Holds authentication settings for API clients: an async resolver that supplies the Authorization
 * header parameter, and the scheme name, both set once at construction.
 */
namespace ObsaDex.Api.Common
{
    public abstract class AbstractApiConfiguration
    {
        protected AbstractApiConfiguration(Func<Task<string?>>? authHeaderParameterResolver = null, string authHeaderScheme = DefaultAuthHeaderScheme)
        {
            // When no resolver is given, the default one yields null, so requests carry no
            // Authorization header.
            AuthHeaderParameterResolver = authHeaderParameterResolver ?? DefaultAuthHeaderParameterResolver;
            AuthHeaderScheme = authHeaderScheme;
        }

        public Func<Task<string?>> AuthHeaderParameterResolver { get; private set; }
        public static readonly Func<Task<string?>> DefaultAuthHeaderParameterResolver = () => Task.FromResult<string?>(null);
        public string AuthHeaderScheme { get; private set; }

        public const string DefaultAuthHeaderScheme = "Bearer";
    }
}

/*
 * Contract for asynchronously obtaining sign-in tokens, either plain or domain-restricted, with
 * one overload taking a session authorization restriction string.
 */
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public interface ISignInTokenApi
    {
        Task<ObsaDexSignInToken> GetSignInTokenAsync();

        Task<ObsaDexSignInToken> GetDomainRestrictedSigninTokenAsync();

        Task<ObsaDexSignInToken> GetDomainRestrictedSigninTokenAsync(
            string sessionAuthorizationRestriction
        );
    }
}

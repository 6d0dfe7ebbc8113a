/*
 * Declares a single call that fetches instance information.
 */
using ObsaDex.Api.PresentationApi;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

public interface IInstanceInformationApi
{
    Task<InstanceInformation> GetInstanceInformationAsync();
}

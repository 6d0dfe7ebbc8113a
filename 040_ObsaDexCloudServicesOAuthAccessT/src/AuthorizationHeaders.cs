using System.Collections.Generic;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// Request headers, by name, that authorize a call to a cloud service.
/// </summary>
public class AuthorizationHeaders : Dictionary<string, string>
{
}

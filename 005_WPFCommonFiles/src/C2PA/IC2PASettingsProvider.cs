/*
 * Declares C2PA settings: the labeling policy, a service base URL, and an access token given both
 * directly and as a function.
 */
using System;
using ObsaDex.Luma;

namespace WPFCommonFiles.C2PA
{
    public interface IC2PASettingsProvider
    {
        AIContentLabelingPolicy GetAIContentLabelingPolicy();
        string GetContentCredentialsServiceBaseUrl();
        string GetAccessToken();
        Func<string> GetAccessTokenProviderFunc();
    }
}

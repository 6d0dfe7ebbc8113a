/*
 * Works out the content labeling settings on every request. The labeling policy follows a
 * deployment switch. The credentials service URL follows the current server environment. The
 * access token comes from the identity service. Because nothing is cached, switching environment
 * or signing in or out changes the next result. GetAccessToken is an override, so this class also
 * acts as the base token-provider type.
 */
using System;
using NeverTranslateNS;
using InteropDependencies.DevStageLive;
using WPFCommonFiles.Identity;
using WPFSharedFiles.DeploymentTool;
using ObsaDex.Luma;
using Routines.Utils;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCommonFiles.C2PA;

public class C2PASettingsProvider : IC2PAAccessTokenProvider, IC2PASettingsProvider
{
    private readonly IServerEnvironmentManager _serverEnvironmentManager;
    private readonly IIdentityService _identityService;
    private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;

    public C2PASettingsProvider(
        IServerEnvironmentManager serverEnvironmentManager,
        IIdentityService identityService,
        IDeploymentSwitchProvider deploymentSwitchProvider)
    {
        _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
        _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
        _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
    }

    public AIContentLabelingPolicy GetAIContentLabelingPolicy()
    {
        // Only two outcomes exist: the switch off gives DontLabel, and the switch on always gives
        // AlwaysLabelAsAIContent.
        if (!_deploymentSwitchProvider.IsC2PAAIContentLabelingEnabled())
        {
            return AIContentLabelingPolicy.DontLabel;
        }
        return AIContentLabelingPolicy.AlwaysLabelAsAIContent;
    }

    public string GetContentCredentialsServiceBaseUrl()
    {
        var serverEnvironment = _serverEnvironmentManager.ServerEnvironment;
        // Any environment other than Dev, Stage or Live throws NotSupportedException instead of
        // falling back to a default URL.
        return serverEnvironment switch
        {
            ServerEnvironment.Dev => NeverTranslateClass.NeverTranslate("https://credentials-dev.example/content-credentials/api/v1"),
            ServerEnvironment.Stage => NeverTranslateClass.NeverTranslate("https://credentials-stage.example/content-credentials/api/v1"),
            ServerEnvironment.Live => NeverTranslateClass.NeverTranslate("https://credentials.example/content-credentials/api/v1"),
            _ => throw new NotSupportedException(NeverTranslateClass.NeverTranslate($"The server environment '{serverEnvironment}' is not supported.")),
        };
    }

    public override string GetAccessToken()
    {
        // A signed-out user gets an empty string rather than null.
        if (!_identityService.IsSignedIn())
        {
            return string.Empty;
        }

        // The decrypted credential is first copied into a new string, and only then is the
        // decrypted buffer cleared. Reversing these steps would copy a cleared buffer.
        var accessTokenDecrypted = _identityService.GetAccessToken()?.GetDecryptedCredential();
        string accessToken = new string(accessTokenDecrypted);
        SecureCredential.ClearDecryptedCredential(accessTokenDecrypted);
        return accessToken;
    }

    public Func<string> GetAccessTokenProviderFunc()
    {
        // The delegate is bound to this instance, so each invocation fetches the current token
        // instead of a snapshot taken here.
        return this.GetAccessToken;
    }
}

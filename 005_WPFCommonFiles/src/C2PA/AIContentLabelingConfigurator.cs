/*
 * Sends the AI content labeling settings to two consumers: the editor interop and any
 * AIExporterSettings handed in. The settings are the labeling policy, the content credentials
 * service base URL and an access-token source. The editor is configured once during construction
 * and again on each call to ConfigureAIContentLabelingSettings. Each call reads the values fresh
 * from the settings provider; nothing is cached here.
 */
using System;
using ObsaDex.Luma;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;

namespace WPFCommonFiles.C2PA;

public class AIContentLabelingConfigurator : IAIContentLabelingConfigurator
{
    private readonly IC2PASettingsProvider _c2paSettingsProvider;
    private readonly IC2PAAccessTokenProvider _c2paAccessTokenProvider;
    private readonly IEditorInterop _editorInterop;

    public AIContentLabelingConfigurator(
        IC2PASettingsProvider c2paSettingsProvider,
        IC2PAAccessTokenProvider c2paAccessTokenProvider,
        IEditorInterop editorInterop)
    {
        _c2paSettingsProvider = c2paSettingsProvider ?? throw new ArgumentNullException(nameof(c2paSettingsProvider));
        _c2paAccessTokenProvider = c2paAccessTokenProvider ?? throw new ArgumentNullException(nameof(c2paAccessTokenProvider));
        _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));

        // This runs after all three fields are assigned because it uses the settings provider and
        // the interop. If the provider throws, for example on an unsupported server environment,
        // construction fails.
        ConfigureAIContentLabelingSettings();
    }

    public void ConfigureAIExporterSettings(AIExporterSettings exporterSettings)
    {
        if (exporterSettings == null)
        {
            throw new ArgumentNullException(nameof(exporterSettings));
        }
        exporterSettings.SetAIContentLabelingPolicy(_c2paSettingsProvider.GetAIContentLabelingPolicy());
        exporterSettings.SetContentCredentialsServiceBaseUrl(_c2paSettingsProvider.GetContentCredentialsServiceBaseUrl());
        // The exporter gets the token provider wrapped by AccessTokenProviderBridge, while the
        // editor gets the settings provider's own Func<string>.
        exporterSettings.SetC2PAAccessTokenProvider(AccessTokenProviderBridge.GetProviderFunc(_c2paAccessTokenProvider));
    }

    public void ConfigureAIContentLabelingSettings()
    {
        _editorInterop.SetAIContentLabelingSettings(
            _c2paSettingsProvider.GetAIContentLabelingPolicy(),
            _c2paSettingsProvider.GetContentCredentialsServiceBaseUrl(),
            _c2paSettingsProvider.GetAccessTokenProviderFunc());
    }
}

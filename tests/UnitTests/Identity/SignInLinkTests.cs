using System.IO;
using System.Web;
using Editor;
using Identity.Product.Services.Model;
using IdentityIntegration;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using UnitTests.Recorder;
using WPFCamtasia.Initialization;
using WPFCommonFiles.EnvironmentTargeting;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using Xunit;

namespace UnitTests.Identity
{
    /// <summary>
    /// Sign-in's first step: the links that 031's content provider makes over the engine's URL
    /// launcher gate, both made as the editor's composition and identity service make them.
    /// </summary>
    public class SignInLinkTests
    {
        [Fact]
        public void TheSignInAndRedirectLinksAreAbsoluteAndTheRedirectCarriesTheProgramsLaunchAddress()
        {
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var container = EditorComposition.CreateContainer(engine.Gates);
            // The identity library's classes, as AddIdentity registers them (its identity service names WPF types).
            container.RegisterAssemblies(typeof(IdentityObjectFactory).Assembly);
            // The server environment manager reads the editor interop, whose members carry WPF types.
            container.RegisterInstance(CallRecorder.Create<IServerEnvironmentManager>().Proxy);
            var links = container.Resolve<IIdentityObjectFactory>().CreateContentProvider(container.Resolve<IUrlLauncherGate>(), container.Resolve<IRegistrationGate>(), new UserProfile());

            Assert.True(links.GetSignInLink().IsAbsoluteUri);
            var redirect = links.GetRedirectLink();
            Assert.True(redirect.IsAbsoluteUri);
            Assert.Equal(AuthenticationProtocolParameters.FormattedRedirectUri, HttpUtility.ParseQueryString(redirect.Query)["launchurl"]);
        }
    }
}

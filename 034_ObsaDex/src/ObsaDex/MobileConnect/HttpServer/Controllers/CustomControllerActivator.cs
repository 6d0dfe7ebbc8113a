/*
 * Builds Web API controllers for incoming requests by matching the descriptor's controller type
 * against four known controllers and constructing the matching one by hand. Each controller's
 * constructor arguments are pulled from the injected resolver at creation time, so every interface
 * they need must be resolvable before that controller is first requested. A type outside the four
 * ends in an InvalidOperationException, with no fallback to a default activator.
 */
using System;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;


namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
	public class CustomControllerActivator : IHttpControllerActivator
	{
		private readonly ICustomDependencyResolver _dependencyResolver;

		public CustomControllerActivator(ICustomDependencyResolver dependencyResolver)
		{
			_dependencyResolver = dependencyResolver;
		}

		public IHttpController Create(
			HttpRequestMessage request,
			HttpControllerDescriptor controllerDescriptor,
			Type controllerType)
		{
			// The match uses exact type equality, so a subclass of a listed controller is not
			// matched here.
			if (controllerDescriptor.ControllerType == typeof(FileTransferController))
			{
				return CreateFileTransferController();
			}

			if (controllerDescriptor.ControllerType == typeof(HandshakeController))
			{
				return CreateHandshakeController();
			}

			if (controllerDescriptor.ControllerType == typeof(InfoController))
			{
				return CreateInfoController();
			}

			if (controllerDescriptor.ControllerType == typeof(VersionController))
			{
				return CreateVersionController();
			}

			// Reached for any controller type not matched by the four checks above.
			throw new InvalidOperationException($"Cannot create a controller for type {controllerDescriptor.ControllerType.FullName}. Ensure this controller and its dependencies are registered with the CustomDependencyContainer instance.");
		}

		private FileTransferController CreateFileTransferController()
		{
			// Dependencies are resolved again on each call, in this order, so if one cannot be
			// resolved the controller is never constructed.
			var fileTransferListener = _dependencyResolver.Resolve<IFileTransferListener>();
			var allowList = _dependencyResolver.Resolve<IFileAllowList>();
			var streamCopier = _dependencyResolver.Resolve<IStreamCopier>();

			return new FileTransferController(fileTransferListener, allowList, streamCopier);
		}
		private HandshakeController CreateHandshakeController()
		{
			var serverEventListener = _dependencyResolver.Resolve<IServerEventListener>();

			return new HandshakeController(serverEventListener);
		}

		private InfoController CreateInfoController()
		{
			var serverInfoProvider = _dependencyResolver.Resolve<IServerInfoProvider>();

			return new InfoController(serverInfoProvider);
		}

		private VersionController CreateVersionController()
		{
			var versionProvider = _dependencyResolver.Resolve<IVersionProvider>();

			return new VersionController(versionProvider);
		}
	}
}

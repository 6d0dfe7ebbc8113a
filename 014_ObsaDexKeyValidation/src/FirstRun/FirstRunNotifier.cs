/*
 * Runs first-run notifications in the background and reports their progress and outcome through
 * the StatusChanged event. The constructor makes sure a dependency container exists with a
 * background task registered, then checks its arguments and builds a FirstRunApi. Each
 * Send...Async call validates its input and wraps the matching FirstRunApi call in a function that
 * produces FirstRunEventArgs. It hands that function to a background task resolved from the
 * container, whose Done, StillWorkingUpdate and Error events are all turned into StatusChanged
 * raises. A handler must be subscribed before a send is started.
 */
using System;
using ObsaDex.KeyValidation.Validation;
using ObsaDex.KeyValidation.SystemApis;
using ObsaDex.DependencyInjection;
using ObsaDex.KeyValidation;
using ResolutionFailedException = Unity.ResolutionFailedException;

namespace ObsaDex.KeyValidation.FirstRun
{
	public class FirstRunNotifier
	{
		private const string PARAM_URL_PROVIDER = "urlProvider";
		private const string PARAM_API_PUBLIC_KEY = "apiPublicKey";
		private const string PARAM_API_SECRET_KEY = "apiSecretKey";
		private const string EVENT_STATUS_CHANGED = "StatusChanged";
		private const string CLASS_FIRST_RUN_REQUEST = "FirstRunRequest";
		private const string PROPERTY_UNIQUE_IDENTIFIER = "UniqueIdentifier";
		private const string PROPERTY_PRODUCT_NAME = "ProductName";
		private const string PROPERTY_PRODUCT_VERSION = "ProductVersion";

		public event EventHandler<FirstRunEventArgs> StatusChanged;
		private readonly FirstRunApi _firstRunApi;
		
		public FirstRunNotifier(IUrlProvider urlProvider, string apiPublicKey, string apiSecretKey)
		{
			// Runs before the argument checks, so the container is set up even when the
			// constructor then throws.
			EnsureDependenciesAreSetup();

			if (urlProvider == null)
			{
				throw new ArgumentNullException(String.Format("{0} cannot be null", PARAM_URL_PROVIDER));
			}

			if (String.IsNullOrWhiteSpace(apiPublicKey))
			{
				throw new ArgumentException(String.Format("{0} must be specified.", PARAM_API_PUBLIC_KEY));
			}

			if (String.IsNullOrWhiteSpace(apiSecretKey))
			{
				throw new ArgumentException(String.Format("{0} must be specified.", PARAM_API_SECRET_KEY));
			}

			_firstRunApi = new FirstRunApi(urlProvider, apiPublicKey, apiSecretKey);
		}

		/// <summary>
		/// Creates the shared container only if none is set. The default BackgroundTask is
		/// registered only when resolving the interface fails, so an implementation the host
		/// registered beforehand is kept.
		/// </summary>
		private static void EnsureDependenciesAreSetup()
		{
			if (Dependency.DependencyContainer == null)
				Dependency.DependencyContainer = new UnityContainerAdapter();

			try
			{
				Dependency.DependencyContainer.Resolve<IBackgroundTask<FirstRunEventArgs>>();
			}
			catch (ResolutionFailedException)
			{
				Dependency.DependencyContainer.RegisterType<IBackgroundTask<FirstRunEventArgs>, BackgroundTask<FirstRunEventArgs>>();
			}
		}

		public void SendFirstRunWithKeyAsync(FirstRunRequest firstRunRequest, int stillWorkingUpdateFrequencyInMilliseconds)
		{
			ValidateParameters(firstRunRequest, stillWorkingUpdateFrequencyInMilliseconds);

			Func<FirstRunEventArgs> methodToCall = () => new FirstRunEventArgs(_firstRunApi.SendFirstRunWithKey(firstRunRequest));

			CallFirstRunAsync(stillWorkingUpdateFrequencyInMilliseconds, methodToCall);
		}

		public void SendFirstRunWithoutKeyAsync(FirstRunRequest firstRunRequest, int stillWorkingUpdateFrequencyInMilliseconds)
		{
			ValidateParameters(firstRunRequest, stillWorkingUpdateFrequencyInMilliseconds);

			Func<FirstRunEventArgs> methodToCall = () => new FirstRunEventArgs(_firstRunApi.SendFirstRunWithoutKey(firstRunRequest));

			CallFirstRunAsync(stillWorkingUpdateFrequencyInMilliseconds, methodToCall);
		}

		/// <summary>
		/// Resolves a task for this call and wires its events before the work is started. Done args
		/// pass through unchanged, while still-working ticks carry no data and are reported as
		/// StillWorking.
		/// </summary>
		private void CallFirstRunAsync(int stillWorkingUpdateFrequencyInMilliseconds, Func<FirstRunEventArgs> func)
		{
			var backgroundTask = Dependency.DependencyContainer.Resolve<IBackgroundTask<FirstRunEventArgs>>();
			backgroundTask.Done += (sender, args) => OnStatusChangedEvent(args);
			backgroundTask.Error += TaskError;
			backgroundTask.StillWorkingUpdate += (sender, args) => OnStatusChangedEvent(new FirstRunEventArgs(FirstRunResult.StillWorking));
			backgroundTask.DoWorkWithStillWorkingUpdatesAndRetries(func, stillWorkingUpdateFrequencyInMilliseconds);
		}

		/// <summary>
		/// Throws InvalidOperationException when StatusChanged has no handler, since results are
		/// delivered only through it. An update frequency below -1 is rejected; -1 and any
		/// non-negative value pass.
		/// </summary>
		private void ValidateParameters(FirstRunRequest firstRunRequest, int stillWorkingUpdateFrequencyInMilliseconds)
		{
			if (StatusChanged == null)
			{
				throw new InvalidOperationException(String.Format("{0} event handler must be set", EVENT_STATUS_CHANGED));
			}

			if (String.IsNullOrWhiteSpace(firstRunRequest.UniqueIdentifier))
			{
				throw new ArgumentException(String.Format("{0}.{1} cannot be null or empty", CLASS_FIRST_RUN_REQUEST, PROPERTY_UNIQUE_IDENTIFIER));
			}

			if (String.IsNullOrWhiteSpace(firstRunRequest.ProductName))
			{
				throw new ArgumentException(String.Format("{0}.{1} cannot be null or empty", CLASS_FIRST_RUN_REQUEST, PROPERTY_PRODUCT_NAME));
			}

			if (String.IsNullOrWhiteSpace(firstRunRequest.ProductVersion))
			{
				throw new ArgumentException(String.Format("{0}.{1} cannot be null or empty", CLASS_FIRST_RUN_REQUEST, PROPERTY_PRODUCT_VERSION));
			}

			if (stillWorkingUpdateFrequencyInMilliseconds < -1)
			{
				throw new ArgumentException("Still working update frequency must be -1 or higher");
			}
		}

		protected virtual void OnStatusChangedEvent(FirstRunEventArgs args)
		{
			if (StatusChanged != null)
			{
				StatusChanged(this, args);
			}
		}

		/// <summary>
		/// Turns the task's exception into an ErrorResult via WebErrorParser, then reports it with
		/// the exception text attached.
		/// </summary>
		private void TaskError(object sender, ExceptionEventArgs args)
		{
			var result = WebErrorParser.ParseResult(sender, args);
			OnStatusChangedEvent(new FirstRunEventArgs(result, args.Exception));
		}
	}
}

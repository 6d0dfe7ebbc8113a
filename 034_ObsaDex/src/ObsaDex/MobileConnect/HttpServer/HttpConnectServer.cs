/*
 * Hosts the mobile connection HTTPS endpoint on http.sys and turns controller callbacks into
 * public events. Listen builds and starts the web application and registers this instance as both
 * IServerEventListener and IFileTransferListener, so the controllers call back into it. It also
 * registers singletons for server info, version, allow list, identifier repository and call
 * signature. Each callback method raises the matching event with the server as sender. Close stops
 * and disposes the application and can be called repeatedly; Dispose calls it once.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Server.HttpSys;
using Microsoft.Extensions.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class HttpConnectServer : IConnectServer, IDisposable, IFileTransferListener, IServerEventListener
    {
        private bool _disposed;

        private WebApplication? _webApplication;

        private readonly ICertificateLocator _certificateLocator;
        
        /// <summary>
        /// Set by Listen and reused by GetConnectionData, so connection data reports port 0 until
        /// Listen has run.
        /// </summary>
        private int _port;

        private readonly IServerInfoProvider _provider;

        public string CertificatePublicKey { get; }

        public event EventHandler<FileCompleteEventArgs>? FileComplete;
        public event EventHandler<TransferProgressEventArgs>? Progress;
        public event EventHandler<FileCanceledEventArgs>? FileCanceled;
        public event EventHandler? CodeScanned;
        public event EventHandler<ServerErrorEventArgs>? ServerError;
        public event EventHandler<TransferStartedEventArgs>? TransferStarted;
        public event EventHandler<TransferFaultedEventArgs>? TransferFaulted;

        public HttpConnectServer(string appId, string friendlyName, string certificatePublicKey, int maxImageDimension)
        {
            _provider = new ServerInfoProvider(appId, friendlyName, maxImageDimension);
            CertificatePublicKey = certificatePublicKey;
            _certificateLocator = new CertificateLocator();
        }

        public string GetConnectionData()
        {
            // With port 8443, for example, the result is the adapter address followed by ":8443".
            var address = NetworkAdapter.GetInterNetworkAddress();
            return $"{address}:{_port}";
        }

        public void SetFriendlyName(string friendlyName)
        {
            // The provider instance is the same singleton InfoController reads, so the change
            // shows in the next v1/info response without restarting.
            _provider.FriendlyName = friendlyName;
        }

        public void SetMaxImageDimension(int maxDimension)
        {
            _provider.MaxImageDimension = maxDimension;
        }

        public bool IsCertificateInstalled()
        {
            return _certificateLocator.IsFuseCertificateInstalled(CertificatePublicKey);
        }

        public void Listen(int port)
        {
            _port = port;
            
            var appBuilder = WebApplication.CreateBuilder();
            
            // Uses http.sys. Using Kestrel is technically an option and _mostly_ works, however
            // currently requests that bypass the controller (e.g. requests invalid HTTPS traffic)
            // time out rather than replying with a 505.
            appBuilder.WebHost.UseHttpSys(option =>
            {
                // The + wildcard binds the prefix for any host name on the given port.
                option.UrlPrefixes.Add($"https://+:{_port}/");
                // No more than five concurrent connections are accepted, and upload bodies are
                // unlimited in size.
                option.MaxConnections = 5;
                option.MaxRequestBodySize = long.MaxValue;
            });
            
            appBuilder.Services
                .AddControllers()
                .AddApplicationPart(typeof(HttpConnectServer).Assembly)
                .AddJsonOptions(options => options.JsonSerializerOptions.PropertyNamingPolicy = null);
                
            appBuilder.Services.AddSingleton<IServerEventListener>(this);
            // Because _provider is typed as IServerInfoProvider, this registers under that
            // interface, which is what InfoController requests.
            appBuilder.Services.AddSingleton(_provider);
            appBuilder.Services.AddSingleton<IVersionProvider>(new VersionProvider());
            appBuilder.Services.AddSingleton<IFileTransferListener>(this);
            appBuilder.Services.AddSingleton<IFileAllowList>(new FileAllowList());
            appBuilder.Services.AddSingleton<IIdentifierRepository>(new IdentifierRepository());
            appBuilder.Services.AddSingleton<ICallSignature>(new CallSignature());
            
            appBuilder.Services.AddHealthChecks();  
            
            _webApplication = appBuilder.Build();
            // Every route sits under "/solvofen", for example "/solvofen/v1/info".
            _webApplication.UsePathBase("/solvofen");
            // Health checks are mapped as an endpoint rather than a controller, so the auth filter
            // does not apply to them.
            _webApplication.MapHealthChecks("/health");
            _webApplication.MapControllers();

            try
            {
                // Blocking on StartAsync surfaces startup failures as AggregateException, which
                // the catch below unpacks.
                _webApplication.StartAsync().Wait();
            }
            catch (AggregateException aggregateException)
            {
                // Flatten unwraps nested aggregates. The first HttpSysException or
                // InvalidOperationException found is reported through ServerError and Listen
                // returns without throwing; any other mix is rethrown unchanged.
                foreach (var exception in aggregateException.Flatten().InnerExceptions)
                {
                    switch (exception)
                    {
                        // There's no documentation on the Https exceptions that can be thrown by http.sys
                        // so we have to be "exception" agnostic in here.
                        case HttpSysException:
                        // Eat any scenarios where someone tries to add the same listener twice and listener
                        // is a singleton.
                        case InvalidOperationException:
                            ServerException(exception);
                            return;
                    }
                }

                // Rethrows the original AggregateException with its stack trace intact.
                throw;
            }
        }

        public void Close()
        {
            // The null check and reset make Close a no-op before Listen or on repeated calls.
            if (_webApplication != null)
            {
                _webApplication.StopAsync().GetAwaiter().GetResult();
                _webApplication.DisposeAsync().GetAwaiter().GetResult();
                _webApplication = null;
            }
        }
        /// <summary>
        /// The controllers call these during request handling, so event handlers run on request
        /// threads rather than on the thread that called Listen.
        /// </summary>
        public void SetProgress(string outputPath, float progress, string transferId)
        {
            Progress?.Invoke(this, new TransferProgressEventArgs(outputPath, progress, transferId));
        }
        public void FileWrittenTo(string path, string transferId)
        {
            FileComplete?.Invoke(this, new FileCompleteEventArgs(path, transferId));
        }
        public void Canceled(string path, string transferId)
        {
            FileCanceled?.Invoke(this, new FileCanceledEventArgs(path, transferId));
        }
        public void UserScannedCode()
        {
            CodeScanned?.Invoke(this, EventArgs.Empty);
        }
        public void ServerException(Exception exception)
        {
            ServerError?.Invoke(this, new ServerErrorEventArgs(exception));
        }
        public void TransferHasStarted(TransferStartedEventArgs eventArgs)
        {
            TransferStarted?.Invoke(this, eventArgs);
        }
        public void TransferWasFaulted(TransferFaultedEventArgs eventArgs)
        {
            TransferFaulted?.Invoke(this, eventArgs);
        }
        
        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called on <see cref="Dispose()"/> to free all resources and set the object
        /// to an disposed state.
        /// </summary>
        /// <param name="disposing">indicates of the method call comes from Dispose (should be true)</param>
        protected virtual void Dispose(bool disposing)
        {
            // _disposed stops a second call from repeating the work.
            if (!_disposed)
            {
                if (disposing)
                {
                    Close();
                }
                
                _disposed = true;
            }
        }

        #endregion
    }
}

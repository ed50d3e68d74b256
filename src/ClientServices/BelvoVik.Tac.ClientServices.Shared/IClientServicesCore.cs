using System;
using System.Linq;
using System.ServiceProcess;
using System.Collections.Specialized;

namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Contract a core exposes to its host, which may sit in another AppDomain. Parameter and
    /// return types must therefore be serializable or MarshalByRefObject, as HttpHeader and
    /// AssemblyLoader are. Initialize hands over the host manager the core uses for callbacks.
    /// ProcessHttpRequest may return null for forwarded or websocket requests, so callers must
    /// handle a missing response. Calls beyond this contract go through CustomInvoke by name.
    /// </summary>
    public interface IClientServicesCore : ICustomInvoke
    {
        /// <summary>
        /// Indicates if the core is busy and does not allow other core to load/run
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Version object with version number
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// The key for the version
        /// </summary>
        string VersionId { get; }

        /// <summary>
        /// Get core properties
        /// </summary>
        /// <returns></returns>
        NameValueCollection GetProperties();

        /// <summary>
        /// Initialize this core
        /// </summary>
        /// <param name="mgr">Core manager interface to specify callbacks</param>
        void Initialize(ICoreHostManager mgr);

        /// <summary>
        /// Used to ensure the core has not crashed (i.e UI is gone)
        /// </summary>
        /// <returns></returns>
        bool Ping();

        /// <summary>
        /// Start operations
        /// </summary>
        void Start();

        /// <summary>
        /// Stop or suspend operations
        /// </summary>
        void Stop();

        /// <summary>
        /// Indicate a power event to core
        /// </summary>
        /// <param name="powerStatus"></param>
        /// <returns></returns>
        bool SystemPowerEvent(PowerBroadcastStatus powerStatus);

        /// <summary>
        /// Indicate a session event to the core
        /// </summary>
        /// <param name="changeDescription"></param>
        void SystemSessionChange(SessionChangeDescription changeDescription);

        /// <summary>
        /// Indicate another core is available
        /// </summary>
        /// <param name="core"></param>
        void OnNewCoreAvailable(IClientServicesCore core);

        /// <summary>
        /// Indicate a core is being removed
        /// </summary>
        /// <param name="core"></param>
        void OnCoreRemoved(IClientServicesCore core);

        /// <summary>
        /// Request the core to handle processing command received from host service/UI running under system account
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        object ProcessHostingCommand(int commandId, object[] parameters);

        /// <summary>
        /// Handle an HTTP Request. The core can determine what it's meant for.
        /// 
        /// This method is primarily targeted for HTTP Tunnel functionality but is generic
        /// enough that it can accept any kind of HTTP requests and return responses as long
        /// it is sent from the actual host process run by a service or system level process.
        /// 
        /// It's possible that a web request does not return a response if it was never
        /// cataloged and is passed along to the remote host or the request specified
        /// a websocket connection. In either case no response is returned to the caller.
        /// </summary>
        /// <param name="httpRequest"></param>
        /// <returns></returns>
        IHttpResponse ProcessHttpRequest(IHttpRequest httpRequest);
    }
}

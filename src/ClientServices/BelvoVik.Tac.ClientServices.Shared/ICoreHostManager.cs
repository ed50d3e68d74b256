using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Interface to core host manager. Used as instance passed into the ClientServiceCore child
    /// when the core is created from a parent AppDomain. The methods callable are irrespeactive of actual separate
    /// app domain or not.
    /// </summary>
    public interface ICoreHostManager : ICustomInvoke
    {
        string GetSystemId();

        string GetClientCertificatePath();

        /// <summary>
        /// Cause the core host to start the HTTP tunnel on specified addresss.
        /// The tunnel will be started if it doesn't exist or a new tunnel is bound
        /// to the specified address list.
        /// 
        /// The core should shutdown the HTTP Tunnel (not the SSL Tunnel) before returning.
        /// </summary>
        /// <param name="addressList"></param>
        /// <returns>The id of the tunnel</returns>
        Guid HttpTunnelStart(bool clearPwdCacheOnExit, string url, string token, List<string> addressList, bool enablePacketFilter, bool initializeNetwork, ref Dictionary<string, object> extraParams);

        /// <summary>
        /// Global data is a key/value store held by the host and shared across cores. Stored values
        /// cross AppDomain boundaries, so they must be serializable or MarshalByRefObject. Set and
        /// Remove report success as a bool, not by throwing.
        /// </summary>
        bool GlobalDataSet(string key, object data);
        object GlobalDataGet(string key);
        bool GlobalDataRemove(string key);
        bool GlobalDataIsSet(string key);
        void HttpTunnelCloseAll();
        /// <summary>
        /// tunnelId is the Guid returned by HttpTunnelStart or listed by HttpTunnelGetActive.
        /// HttpTunnelCloseAll covers every tunnel at once.
        /// </summary>
        void HttpTunnelClose(Guid tunnelId);

        /// <summary>
        /// Returns the GUIDs for the current HTTP tunnels. The list will
        /// be empty if no tunnels are available.
        /// </summary>
        /// <returns></returns>
        List<Guid> HttpTunnelGetActive();

        /// <summary>
        /// Returns the tunnel status for a given tunnel
        /// </summary>
        /// <param name="tunnelId"></param>
        /// <returns></returns>
        string HttpTunnelGetTunnelStatus(Guid tunnelId);

        /// <summary>
        /// Returns whether a tunnel has a full HTTP session associated with it (login data). This method can be
        /// used to extract the session after the tunnel was closed which could return empty cause the session probably
        /// has been cleared.
        /// </summary>
        /// <param name="tunnelId"></param>
        /// <returns>true if a session is loaded and the tunnel is closed, false otherwise</returns>
        bool HttpTunnelDoesTunnelHasSession(Guid tunnelId);
    }
}

using System.ServiceProcess;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace BelvoVik.Tac.ClientServices.Shared
{
	/// <summary>
	/// Defines the interface for a single service type. A service type
	/// defines a specific interface type class and the interface type class
	/// should be defined in the AssemblyInfo.cs file of the assembly using 
	/// the comments shown below (simply notes the interface name).
	/// 
	/// (e.g. ServiceClass: BelvoVik.Tac.ClientServices.Shared.IServiceCore)
	/// </summary>
    public interface IServiceCore : ICustomInvoke
	{
        /// <summary>
        /// Called when the service is instructed to shutdown 
        /// </summary>
        /// <param name="service">Instance of the Service that called this method</param>
        void Shutdown(ServiceBase service);

        /// <summary>
        /// Called to process custom service commands. Use ExtraParam properties to pass information as needed.
        /// Commands can range from 128-256. 
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="service"></param>
        void CustomCommand(int commandId, ServiceBase service);

		/// <summary>
		/// Called when the service is initially started
		/// </summary>
		/// <param name="args">extra params as passed from service manager</param>
        /// <param name="service"></param>
        void Start(string[] args, ServiceBase service);

        /// <summary>
        /// Stops the service
        /// </summary>
        /// <param name="service"></param>
        void Stop(ServiceBase service);

        /// <summary>
        /// Called when the system is requestion a power change.
        /// </summary>
        /// <param name="powerStatus"></param>
        /// <returns></returns>
        bool PowerEvent(PowerBroadcastStatus powerStatus, ServiceBase service);

        /// <summary>
        /// Called to indicate a session change (login/logoff/lock)
        /// </summary>
        /// <param name="changeDescription"></param>
        void SessionChange(SessionChangeDescription changeDescription);
	}
}

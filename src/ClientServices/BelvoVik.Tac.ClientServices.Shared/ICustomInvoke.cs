namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Interface to implement object that allow custom formatted invoation calls, by 
    /// allowing arbitrary interfaces and custom data to be exchanged as objects.
    /// 
    /// Used to communicate between processes or AppDomains.
    /// </summary>
    public interface ICustomInvoke
    {
        /// <summary>
        /// Processes a custom invocation call within the core and returns results.
        /// </summary>
        /// <param name="invocationName">The invocation name or command to execute</param>
        /// <param name="parameters">optional parameters</param>
        object CustomInvoke(string invocationName, object[] parameters);
    }
}

using System;
using System.Reflection;

namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Creates MarshalByRef objects that can be called from another AppDomain.
    /// Be aware that any method calls that use non .NET Framework types natively
    /// will cause those assemblies to be loaded in both app domains. Use LoadFrom
    /// type calls to load assemblies dynamically instead and unload when possible
    /// to avoid file locks.
    /// 
    /// Note that this class requires PARAMETERLESS constructors when remoting
    /// using CreateObjectByInterface. If you create the object in code you can obviously
    /// specify a constructor.
    /// </summary>
    public class AssemblyLoader : MarshalByRefObject, ICustomInvoke
    {
        /// <summary>
        /// Always returns null. No invocation names are handled here, so callers get no result for
        /// any name.
        /// </summary>
        public object CustomInvoke(string invocationName, object[] parameters)
        {
            return null;
        }
            
        /// <summary>
        /// This override is required or the class instance'll expire after 5 minutes
        /// in the other AppDomain. DO NOT REMOVE!!!!
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remote object is not collected on a timer. It lives until its
            // AppDomain is unloaded.
            return null;
        }

        /// <summary>
        /// Call to startup remote object afterwards.
        /// </summary>
        public void Initialize(object[] @params)
        {
            
        }

        /// <summary>
        /// Load an assembly into this AppDomain.
        /// </summary>
        /// <param name="assemblyString">The name of the assembly</param>
        /// <returns>true on success, false on failure</returns>
        public bool Load(string assemblyString)
        {           
            if(Assembly.Load(assemblyString) != null)
                return true;

            return false;
        }

        /// <summary>
        /// Load an assembly into this AppDomain.
        /// </summary>
        /// <param name="assemblyBytes"></param>
        /// <param name="pdbBytes"></param>
        /// <returns></returns>
        public bool Load(byte[] assemblyBytes, byte[] pdbBytes)
        {
            // A null or empty symbol array is treated the same way, and the assembly is loaded
            // without debug symbols.
            if (pdbBytes != null && pdbBytes.Length > 0)
            {
                if (Assembly.Load(assemblyBytes, pdbBytes) != null)
                {
                    return true;
                }
            }
            else
            {
                if (Assembly.Load(assemblyBytes) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an instance of the first non-abstract class found that implements interfaceType,
        /// in the order the current AppDomain lists its assemblies. Returns null if none is found.
        /// </summary>
        public object CreateObjectByInterface(Type interfaceType, bool isOwnType)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {                
                // if it is our assembly only
                if (isOwnType == true)
                {
                    // With isOwnType set, only assemblies whose full name starts with "BelvoVik."
                    // are searched. The match ignores case.
                    if (!asm.FullName.StartsWith("BelvoVik.", StringComparison.OrdinalIgnoreCase))
                        continue;
                }

                foreach (Type type in asm.GetTypes())
                {
                    // Interfaces and abstract classes cannot be instantiated, so they are skipped.
                    // Value types are excluded too, because IsClass is false for them.
                    if(type.IsClass == true && type.IsAbstract == false)
                    { 
                        if( interfaceType.IsAssignableFrom(type))
                        {
                            // This call requires PARAMETERLESS constructor
                            return Activator.CreateInstance(type);
                        }
                    }
                }
            }

            // Null when no matching class exists.
            return null;
        }       
    }
}

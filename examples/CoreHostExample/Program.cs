/*
 * Loads a core assembly, given as a file path or an assembly name, into a new child AppDomain and
 * creates an object of a class that implements a chosen interface from the shared assembly. An
 * AssemblyLoader is created inside the child domain and driven through its proxy, so loading and
 * creation happen there. The child domain is unloaded in the finally block. Main returns 2 for bad
 * arguments, 1 for any exception and 0 otherwise.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using BelvoVik.Tac.ClientServices.Shared;

namespace BelvoVik.Tac.ClientServices.CoreHostExample
{
    /// <summary>
    /// Plays the host's part: loads a core assembly into its own AppDomain through
    /// AssemblyLoader and creates the core's object by interface.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: CoreHostExample <assembly path or name> [interface name, default IClientServicesCore]");
                return 2;
            }

            // The child domain resolves assemblies from this host's own base directory, which is
            // where CreateInstanceAndUnwrap must find the assembly that holds AssemblyLoader.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            AppDomain domain = AppDomain.CreateDomain("Core", null, setup);
            try
            {
                // The interface is looked up by short name in ICustomInvoke's assembly and
                // namespace, so the default becomes that namespace plus ".IClientServicesCore";
                // throwOnError true turns an unknown name into an exception that makes Main return
                // 1.
                Type interfaceType = typeof(ICustomInvoke).Assembly.GetType(typeof(ICustomInvoke).Namespace + "." + (args.Length > 1 ? args[1] : "IClientServicesCore"), true);
                var loader = (AssemblyLoader)domain.CreateInstanceAndUnwrap(typeof(AssemblyLoader).Assembly.FullName, typeof(AssemblyLoader).FullName);

                // An existing file is read as bytes together with a sibling .pdb when present, for
                // example core.dll pairs with core.pdb; any other argument is passed on as an
                // assembly name.
                if (File.Exists(args[0]))
                {
                    string pdbPath = Path.ChangeExtension(args[0], ".pdb");
                    loader.Load(File.ReadAllBytes(args[0]), File.Exists(pdbPath) ? File.ReadAllBytes(pdbPath) : null);
                }
                else
                {
                    loader.Load(args[0]);
                }

                object core = loader.CreateObjectByInterface(interfaceType, true);
                // Finding no implementing class is reported, but Main still returns 0.
                if (core == null)
                {
                    Console.WriteLine("No class implements " + interfaceType.FullName);
                }
                else
                {
                    // A core loaded only into the child domain is a proxy whose GetType() can't name it.
                    Console.WriteLine("Created " + (RemotingServices.IsTransparentProxy(core)
                        ? RemotingServices.GetObjRefForProxy((MarshalByRefObject)core).TypeInfo.TypeName
                        : core.GetType().AssemblyQualifiedName));
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
            finally
            {
                // This runs after the return value is chosen, so the child domain is unloaded on
                // every path out of the try block.
                AppDomain.Unload(domain);
            }
        }
    }
}

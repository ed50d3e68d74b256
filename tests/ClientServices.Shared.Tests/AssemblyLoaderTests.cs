/*
 * Tests AssemblyLoader as a host uses it. Each test class instance creates a child AppDomain with
 * the current domain's setup, creates the loader there and calls it through a proxy, and Dispose
 * unloads that domain. A helper runs a static callback inside the child domain to count loaded
 * assemblies, passing the name in and the counts out through the domain's data slots. The
 * interfaces and plug-in classes declared here give CreateObjectByInterface something to find.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using Xunit;

namespace BelvoVik.Tac.ClientServices.Shared.Tests
{
    /// <summary>
    /// Interface of the plug-in that the tests load into the child AppDomain.
    /// </summary>
    public interface ITestPlugin
    {
        /// <summary>
        /// Takes and returns IHttpHeader so that a test can see how a header crosses the domain
        /// boundary.
        /// </summary>
        IHttpHeader Echo(IHttpHeader header);
    }

    /// <summary>
    /// Interface that no class implements.
    /// </summary>
    public interface IUnimplemented
    {
    }

    /// <summary>
    /// Declared before EchoPlugin so that CreateObjectByInterface meets it first.
    /// </summary>
    public abstract class AbstractPlugin : MarshalByRefObject, ITestPlugin
    {
        public abstract IHttpHeader Echo(IHttpHeader header);
    }

    /// <summary>
    /// EchoPlugin returns its argument unchanged, so whatever the caller receives is what the trip
    /// through the proxy made of it.
    /// </summary>
    public class EchoPlugin : AbstractPlugin
    {
        public override IHttpHeader Echo(IHttpHeader header)
        {
            return header;
        }
    }

    /// <summary>
    /// Drives AssemblyLoader as a host does: created in a child AppDomain, called through its proxy.
    /// </summary>
    public class AssemblyLoaderTests : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly AssemblyLoader _loader;

        public AssemblyLoaderTests()
        {
            _domain = AppDomain.CreateDomain("Core", null, AppDomain.CurrentDomain.SetupInformation);
            _loader = (AssemblyLoader)_domain.CreateInstanceAndUnwrap(typeof(AssemblyLoader).Assembly.FullName, typeof(AssemblyLoader).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(_domain);
        }

        /// <summary>
        /// Runs in the child domain: how many of its assemblies have the name in "name", and how many of those came from bytes.
        /// </summary>
        private static void CountLoaded()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // The name comes from a data slot because the delegate passed to DoCallBack takes no
            // arguments.
            var found = domain.GetAssemblies().Where(a => a.FullName == (string)domain.GetData("name")).ToList();
            domain.SetData("count", found.Count);
            // Assemblies loaded from a byte array have an empty Location, which is how copies
            // loaded from bytes are counted.
            domain.SetData("fromBytes", found.Count(a => a.Location == ""));
        }

        /// <summary>
        /// The result holds the count of matching assemblies, then the count loaded from bytes; for
        /// example, after two loads from bytes of one assembly, index 1 is 2.
        /// </summary>
        private int[] LoadedInChild(string assemblyName)
        {
            _domain.SetData("name", assemblyName);
            _domain.DoCallBack(CountLoaded);
            return new[] { (int)_domain.GetData("count"), (int)_domain.GetData("fromBytes") };
        }

        [Fact]
        public void LoaderLivesInChildDomainBehindProxyThatNeverExpires()
        {
            Assert.True(RemotingServices.IsTransparentProxy(_loader));
            // A null lifetime service means that no lease governs the proxy.
            Assert.Null(RemotingServices.GetLifetimeService(_loader));
        }

        [Fact]
        public void LoadByNameLoadsIntoChildDomain()
        {
            string name = typeof(Assert).Assembly.FullName;
            // Counting first shows the child did not already hold this assembly, so the count of 1
            // afterwards comes from Load.
            Assert.Equal(0, LoadedInChild(name)[0]);

            Assert.True(_loader.Load(name));

            Assert.Equal(1, LoadedInChild(name)[0]);
            // An unknown name surfaces through the proxy as FileNotFoundException, not as a false
            // return.
            Assert.Throws<FileNotFoundException>(() => _loader.Load("BelvoVik.NoSuchCore"));
        }

        [Fact]
        public void LoadFromBytesWithAndWithoutPdb()
        {
            string path = typeof(AssemblyLoader).Assembly.Location;
            byte[] assemblyBytes = File.ReadAllBytes(path);
            byte[] pdbBytes = File.ReadAllBytes(Path.ChangeExtension(path, ".pdb"));

            Assert.True(_loader.Load(assemblyBytes, pdbBytes));
            Assert.True(_loader.Load(assemblyBytes, null));

            // Each load from bytes adds its own copy with an empty Location, giving 2; the copy of
            // this assembly loaded from its file has a Location and is not counted here.
            Assert.Equal(2, LoadedInChild(typeof(AssemblyLoader).Assembly.FullName)[1]);
        }
        private static string RealTypeName(object proxy)
        {
            // The ObjRef gives the assembly-qualified name of the object behind the proxy, hence
            // the StartsWith checks with a trailing comma.
            return RemotingServices.GetObjRefForProxy((MarshalByRefObject)proxy).TypeInfo.TypeName;
        }

        [Fact]
        public void CreateObjectByInterfaceCreatesFirstConcreteClassOrNull()
        {
            object plugin = _loader.CreateObjectByInterface(typeof(ITestPlugin), false);

            // AbstractPlugin comes first but is abstract, so EchoPlugin is the class created.
            Assert.StartsWith(typeof(EchoPlugin).FullName + ",", RealTypeName(plugin));
            Assert.Null(_loader.CreateObjectByInterface(typeof(IUnimplemented), false));
        }

        [Fact]
        public void CreateObjectByInterfaceWithOwnTypeSkipsAssembliesNotNamedBelvoVik()
        {
            // With the flag set, no ITestPlugin object is created even though EchoPlugin
            // implements it, while ICustomInvoke still yields an AssemblyLoader.
            Assert.Null(_loader.CreateObjectByInterface(typeof(ITestPlugin), true));

            object own = _loader.CreateObjectByInterface(typeof(ICustomInvoke), true);

            Assert.StartsWith(typeof(AssemblyLoader).FullName + ",", RealTypeName(own));
        }

        [Fact]
        public void HttpHeaderCrossesDomainByValue()
        {
            var plugin = (ITestPlugin)_loader.CreateObjectByInterface(typeof(ITestPlugin), false);
            var sent = new HttpHeader("Content-Type", "text/html");

            IHttpHeader received = plugin.Echo(sent);

            // The header comes back as a local object with equal values but a different instance,
            // so it crossed the boundary as a copy rather than as a proxy.
            Assert.False(RemotingServices.IsTransparentProxy(received));
            Assert.NotSame(sent, received);
            Assert.Equal("Content-Type", received.Name);
            Assert.Equal("text/html", received.Value);
        }
    }
}

using System.IO;
using System.Linq;
using InDesignStandIn;

namespace ObleRel.Tests
{
    /// <summary>
    /// The calling program's part: each library gets a connector with the stand-in application
    /// handed in through CurrentApplication, and a document opened through it.
    /// </summary>
    internal static class Application
    {
        public static readonly string[] Libraries = { "client", "server" };

        public static dynamic Connector(string library)
        {
            object connector = library == "client" ? (object)new Client.InddConnector(null, null) : new Server.InddConnector(null, null);
            connector.GetType().GetProperty("CurrentApplication").SetValue(connector, (object)StandIn.Create("Application", connector.GetType().Assembly));
            return connector;
        }

        public static dynamic Document(string library, string path = "/tmp/document.indd")
        {
            return Connector(library).LoadDocument(path);
        }

        /// <summary>Appends a new object of the named kind to a collection.</summary>
        public static dynamic Put(dynamic collection, string kind)
        {
            return StandIn.Put(collection, StandIn.Of(collection).New(kind));
        }

        public static object[] LastCall(object o, string name)
        {
            return StandIn.CallsOf(o, name).Last();
        }

        public static string Temp()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }
    }
}

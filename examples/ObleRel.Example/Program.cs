using System;
using System.IO;
using InDesignStandIn;
using NLog;

namespace ObleRel.Example
{
    /// <summary>
    /// Does the calling program's part for each library: hands in a logger and the application
    /// (here the stand-in), opens a document, runs a few jobs and prints what they return.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument the path falls back to example.indd in the temp folder, and both
            // runs open that same path.
            var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example.indd");

            // Connect returns object, so the connector is held as dynamic and LoadDocument,
            // CloseDocument and UnloadApplication are bound at run time.
            dynamic client = Connect(new Client.InddConnector(null, LogManager.GetLogger("Example.Client")));
            dynamic document = client.LoadDocument(path);
            Client.InddManager.CreatePageWithSection(document, new[] { 5, 6, 7, 10 });
            Client.InddManager.SetTextVariable(document, "Issue", "December 2026");
            Print("ObleRel.Client", document, Client.InddManager.GetPageFromFolio(document, 10), Client.InddManager.GetTextVariable(document.TextVariables, "issue"));
            client.CloseDocument(document);
            client.UnloadApplication(true);

            dynamic server = Connect(new Server.InddConnector(null, LogManager.GetLogger("Example.Server")));
            document = server.LoadDocument(path);
            Server.InddManager.CreatePageWithSection(document, new[] { 5, 6, 7, 10 });
            Server.InddManager.SetTextVariable(document, "Issue", "December 2026");
            Print("ObleRel.Server", document, Server.InddManager.GetPageFromFolio(document, 10), Server.InddManager.GetTextVariable(document.TextVariables, "issue"));
            server.CloseDocument(document);
            server.UnloadApplication(true);
        }

        /// <summary>Hands the application to the connector, as the calling program does.</summary>
        private static object Connect(object connector)
        {
            connector.GetType().GetProperty("CurrentApplication").SetValue(connector, (object)StandIn.Create("Application", connector.GetType().Assembly));
            return connector;
        }

        private static void Print(string library, dynamic document, dynamic page, dynamic variable)
        {
            // GetPageFromFolio may give null, which prints as (none) instead of reading
            // DocumentOffset.
            Console.WriteLine("{0}: {1} has {2} pages; folio 10 is the page at offset {3}", library, document.FullName, document.Pages.Count, page == null ? "(none)" : page.DocumentOffset);
            Console.WriteLine("{0}: text variable {1} = {2}", library, variable.Name, variable.VariableOptions.Contents);
        }
    }
}

/*
 * Checks that the Client and Server logging helpers write formatted lines into an NLog memory
 * target, and that their HTTP helpers post forms and files to a local HttpListener. Memory()
 * installs one global NLog configuration that routes the "MyDebug" and "Versions" loggers into a
 * single MemoryTarget, and the logging test clears that configuration when it ends. FreeUrl picks
 * an unused loopback port. Listen echoes each request's content type and body for a fixed number
 * of requests, so the HTTP test must send exactly that many posts to it.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using NLog;
using NLog.Targets;
using Xunit;

namespace ObleRel.Tests
{
    /// <summary>Logging read through an NLog memory target, and HTTP posts to a local listener.</summary>
    public class LoggingAndHttpTests
    {
        private static MemoryTarget Memory()
        {
            // The "${message}" layout keeps only the message text, so assertions see the class,
            // method and tab indent that LoggerDebug writes, without NLog's time or level fields.
            var target = new MemoryTarget { Layout = "${message}" };
            var config = new NLog.Config.LoggingConfiguration();
            // Only loggers named MyDebug and Versions reach the target, and every level from Trace
            // to Fatal is kept, so both the Info and Warn calls below are recorded.
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, target, "MyDebug");
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, target, "Versions");
            // Assigning LogManager.Configuration replaces the process-wide setup, which is why the
            // test resets it to null at its end.
            LogManager.Configuration = config;
            return target;
        }

        /// <summary>
        /// NoInlining keeps Nested as its own stack frame, so the logged method name is "Nested"
        /// and the call sits one level deeper than the test method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Nested()
        {
            Server.LoggerDebug.Warn("deeper");
        }

        /// <summary>
        /// NoInlining on the test keeps its name in the logged line that the first assertion
        /// matches.
        /// </summary>
        [Fact]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoggerDebugIndentsByCallDepthAndListsAssemblies()
        {
            var target = Memory();
            Client.LoggerDebug.Info("hello");
            Server.LoggerDebug.Info("hello");
            Nested();
            var logs = target.Logs.ToList();
            // logs[0] comes from the Client helper and logs[1] from the Server helper, and the
            // next line requires them to be identical.
            Assert.EndsWith("| LoggingAndHttpTests | LoggerDebugIndentsByCallDepthAndListsAssemblies | hello", logs[0]);
            Assert.Equal(logs[0], logs[1]);
            Assert.EndsWith("| LoggingAndHttpTests | Nested | deeper", logs[2]);
            // The nested call adds exactly one tab, e.g. two tabs at the test method means three
            // inside Nested.
            Assert.Equal(logs[0].Count(c => c == '\t') + 1, logs[2].Count(c => c == '\t'));

            Client.LibraryTools.GetAssembliesVersion(LogManager.GetLogger("Versions"));
            Server.LibraryTools.GetAssembliesVersion(LogManager.GetLogger("Versions"));
            // logs[3] is the first line of the Client listing, and its count must match the
            // non-dynamic assemblies loaded in the current AppDomain.
            Assert.StartsWith("Nb assemblies: " + AppDomain.CurrentDomain.GetAssemblies().Count(a => !a.IsDynamic), target.Logs[3]);
            Assert.Contains("ObleRel.Client.dll ==> ", target.Logs[4]);
            LogManager.Configuration = null;
        }

        /// <summary>A local address that no one listens on.</summary>
        private static string FreeUrl()
        {
            // Port 0 lets the system choose a free port, and the listener is stopped at once so
            // the port is left unbound.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
            socket.Stop();
            return url;
        }

        /// <summary>Answers each request with its content type and body.</summary>
        private static string Listen(int requests)
        {
            var url = FreeUrl();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The background thread does not keep the test process alive if fewer requests arrive
            // than expected.
            new Thread(() =>
            {
                for (var i = 0; i < requests; i++)
                {
                    // GetContext blocks until a request comes in, and after `requests` answers the
                    // listener stops, so any extra post finds nobody listening.
                    var context = listener.GetContext();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The answer is "contentType body", so a request with an empty body yields the
                    // content type followed by a single space.
                    var answer = Encoding.UTF8.GetBytes(context.Request.ContentType + " " + body);
                    context.Response.ContentLength64 = answer.Length;
                    // KeepAlive false closes the connection after each answer rather than reusing
                    // it.
                    context.Response.KeepAlive = false;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return url;
        }

        [Fact]
        public void PostSendsAFormOrAFileAndReadsTheAnswer()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "file body");
            var form = new NameValueCollection { { "id", "7" }, { "name", "page & co" } };
            // Eight answers are needed: four synchronous posts and four asynchronous ones.
            var url = Listen(8);

            // The form is URL-encoded, so the space in "page & co" becomes '+' and the '&' becomes
            // %26. The form overload's result is cast to MemoryStream, while the file overload's
            // result is passed straight in.
            Assert.Equal("application/x-www-form-urlencoded id=7&name=page+%26+co", Client.HttpSocket.GetResponseText((MemoryStream)Client.HttpSocket.PostSync(url, form)));
            Assert.Equal("application/x-www-form-urlencoded id=7&name=page+%26+co", Server.HttpSocket.GetResponseText((MemoryStream)Server.HttpSocket.PostSync(url, form)));
            Assert.Equal("application/octet-stream file body", Client.HttpSocket.GetResponseText(Client.HttpSocket.PostSync(url, file)));
            // A missing file still produces a post with octet-stream and an empty body, so the
            // echo is the content type and a trailing space.
            Assert.Equal("application/octet-stream ", Server.HttpSocket.GetResponseText(Server.HttpSocket.PostSync(url, file + ".missing")));

            var answers = new string[4];
            var done = new CountdownEvent(4);
            // Each callback fills its own slot and signals once, so the order in which answers
            // arrive does not matter.
            Action<int, Stream> keep = (i, stream) => { answers[i] = new StreamReader(stream).ReadToEnd(); done.Signal(); };
            Client.HttpSocket.PostAsync(url, form, s => keep(0, s.ResponseStream));
            Client.HttpSocket.PostAsync(url, file, s => keep(1, s.ResponseStream));
            Server.HttpSocket.PostAsync(url, form, s => keep(2, s.ResponseStream));
            // The last argument sets the content type to text/plain, and the echo confirms it was
            // sent.
            Server.HttpSocket.PostAsync(url, file, s => keep(3, s.ResponseStream), null, "text/plain");
            Assert.True(done.Wait(20000));
            Assert.Equal(new[] { "application/x-www-form-urlencoded id=7&name=page+%26+co", "application/octet-stream file body", "application/x-www-form-urlencoded id=7&name=page+%26+co", "text/plain file body" }, answers);

            Exception failure = null;
            var failed = new ManualResetEvent(false);
            // Nothing listens on a fresh FreeUrl, so the callback receives the WebException in
            // s.Exception instead of the call throwing.
            Server.HttpSocket.PostAsync(FreeUrl(), form, s => { failure = s.Exception; failed.Set(); });
            Assert.True(failed.WaitOne(20000));
            Assert.IsType<WebException>(failure);
            File.Delete(file);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DorbeVex.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorbeVex.Tests
{
    /// <summary>
    /// One backup server stand-in for the whole run; each test gets its own data folder
    /// </summary>
    public static class TestEnvironment
    {
        /// <summary>
        /// One root per process, so runs never share folders.
        /// </summary>
        private static readonly string root = Path.Combine(Path.GetTempPath(), "dorbevex-tests-" + Guid.NewGuid().ToString("N"));

        private static string serverFolder;

        public static string NewFolder(string name)
        {
            var folder = Path.Combine(root, name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Starts the server once, points the client at it and at a fresh data folder
        /// </summary>
        public static void Reset()
        {
            // The server starts only on the first Reset and is reused by later tests. AddAccount
            // needs serverFolder, so Reset must run first.
            if (serverFolder == null)
            {
                serverFolder = NewFolder("server");
                var port = FreePort();
                new BackupServer(port, serverFolder).Start();
                Environment.SetEnvironmentVariable("DORBEVEX_SERVER", string.Format("http://127.0.0.1:{0}/", port));
            }
            // A new data folder on every call, so each test starts with no client data.
            Environment.SetEnvironmentVariable("DORBEVEX_DATA", NewFolder("data"));
            Environment.SetEnvironmentVariable("DORBEVEX_UPLOAD_AGENT", AgentPath);
        }

        /// <summary>
        /// The upload agent stand-in, built beside the tests
        /// </summary>
        public static string AgentPath
        {
            get
            {
                var testsOutput = AppDomain.CurrentDomain.BaseDirectory;
                // This maps the test output path onto the agent's output path, e.g.
                // ...\tests\DorbeVex.Tests\bin\Debug\ becomes
                // ...\stubs\SOSUploadAgent\bin\Debug\SOSUploadAgent.
                return Path.GetFullPath(Path.Combine(testsOutput.Replace(Path.Combine("tests", "DorbeVex.Tests"), Path.Combine("stubs", "SOSUploadAgent")), "SOSUploadAgent"));
            }
        }

        public static void WaitFor(Func<bool> condition)
        {
            var deadline = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                // The condition is checked before the deadline, so a condition that is already
                // true passes even when it is late. Otherwise the test fails after 30 seconds.
                Assert.True(DateTime.Now < deadline, "timed out");
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Adds an account to the server and returns its login
        /// </summary>
        public static string AddAccount(string password = "secret", long space = 1L << 30, string state = "active")
        {
            // A Guid-based login cannot clash with accounts left on the shared server by earlier
            // tests.
            var login = Guid.NewGuid().ToString("N") + "@example.com";
            // The line holds the login, password, space, state and login again, separated by tabs.
            // Lines are appended, so accounts build up over the run.
            File.AppendAllText(Path.Combine(serverFolder, "accounts.txt"), string.Join("\t", login, password, space, state, login) + "\n");
            return login;
        }

        /// <summary>
        /// Runs the call, answering each dialog that it shows with OK; returns the type and caption of each
        /// </summary>
        public static List<string> AnswerDialogs(Action call)
        {
            var shown = new List<string>();
            // The Forms timer ticks on this thread's message loop. That loop keeps running inside
            // a modal ShowDialog, so the timer can answer dialogs while call blocks.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && form.Modal).ToList())
                    {
                        shown.Add(form.GetType().Name + ": " + form.Text);
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                call();
            }
            return shown;
        }

        /// <summary>
        /// Runs the call with the client pointed at another server address
        /// </summary>
        public static void WithServerAt(int port, Action call)
        {
            var server = Environment.GetEnvironmentVariable("DORBEVEX_SERVER");
            Environment.SetEnvironmentVariable("DORBEVEX_SERVER", string.Format("http://127.0.0.1:{0}/", port));
            try
            {
                call();
            }
            finally
            {
                // The previous value is restored even if call throws. A null value removes the
                // variable.
                Environment.SetEnvironmentVariable("DORBEVEX_SERVER", server);
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose a free port. The port is released again before the server
            // binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

/*
 * Drives OnlineRecoveryApi against the backup server. Versions are uploaded directly through a
 * RemotingClient, the API's recovery cache is refreshed, and then systems, items, versions and
 * filtered listings are read and files are restored to local folders. Reads answer
 * RefreshRecoveryDataNeverSuccessfulFinished until a refresh has completed, so RefreshAndWait logs
 * in if needed, starts a refresh and polls until that code goes away. Recovery runs in the
 * background and reports through events. Recover records each event as a short string and waits
 * for Finish, so the tests can compare the exact sequence of events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DorbeVex.Api;
using DorbeVex.Api.Online;
using DorbeVex.Api.Online.Recover;
using DorbeVex.Common.Remoting;
using Xunit;

namespace DorbeVex.Tests
{
    public class OnlineRecoveryApiTests
    {
        private readonly OnlineRecoveryApi api = new OnlineRecoveryApi();

        /// <summary>
        /// Uploads versions straight to the server under the test account, without going through
        /// the API being tested.
        /// </summary>
        private readonly RemotingClient server;

        private readonly string login;

        public OnlineRecoveryApiTests()
        {
            TestEnvironment.Reset();
            login = TestEnvironment.AddAccount();
            server = new RemotingClient(login, "secret");
        }

        [Fact]
        public void Recover_TwoFilesAndAFolder_WithAndWithoutOriginalPath()
        {
            // Each Upload returns the id the server gives the version. The ids a and newA are two
            // versions of the same path, and y.jpg also gets an older and a newer version.
            var a = Upload("pc", "/docs/a.txt", "a old", new DateTime(2026, 1, 1));
            var newA = Upload("pc", "/docs/a.txt", "a new", new DateTime(2026, 2, 1));
            var b = Upload("pc", "/docs/b.txt", "b", new DateTime(2026, 1, 1));
            Upload("pc", "/photos/x/y.jpg", "y old", new DateTime(2026, 1, 1));
            Upload("pc", "/photos/x/y.jpg", "y new", new DateTime(2026, 3, 1));
            // This upload under another system name gives GetSystems a second entry. GetSystems
            // must list pc before laptop, and this file must stay out of pc's items.
            Upload("laptop", "/other.txt", "other", new DateTime(2026, 1, 1));
            RefreshAndWait();

            string[] systems, items;
            FileVersion[] versions;
            Assert.Equal(ResultCode.Success, api.GetSystems(out systems));
            Assert.Equal(new[] { "pc", "laptop" }, systems);
            // A system's items are file paths, listed once per path however many versions each
            // path has.
            Assert.Equal(ResultCode.Success, api.GetRecoveryItemsForSystem("pc", false, out items, null));
            Assert.Equal(new[] { "/docs/a.txt", "/docs/b.txt", "/photos/x/y.jpg" }, items);
            Assert.Equal(ResultCode.Success, api.GetFileVersionInfo("/docs/a.txt", "pc", out versions));
            // Versions of one path come oldest first, so index 1 holds the later upload.
            Assert.Equal(new[] { a, newA }, versions.Select(v => v.FileVersionID));
            Assert.Equal(new DateTime(2026, 2, 1), versions[1].VersionDate);

            // Recovering by version id restores that exact version, here the older a. Recovering
            // the folder /photos restores the newest version of each file under it.
            var files = new[] { Info(a), Info(b) };
            var withPath = TestEnvironment.NewFolder("with-path");
            // With includeOriginalPath true, each item is written under the recovery folder at its
            // original path with the leading slash dropped.
            var events = Recover(files, new[] { "/photos" }, withPath, true);
            Assert.Equal("a old", File.ReadAllText(Path.Combine(withPath, "docs/a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(withPath, "docs/b.txt")));
            Assert.Equal("y new", File.ReadAllText(Path.Combine(withPath, "photos/x/y.jpg")));
            // Each item raises start, a download step counted 1/2, a replace step counted 2/2,
            // then success. Three items give three such runs and a single Finish.
            var oneItem = new[] { "start", "progress DownloadItem 1/2", "progress ReplaceItem 2/2", "success" };
            Assert.Equal(oneItem.Concat(oneItem).Concat(oneItem).Concat(new[] { "finish Successfully" }), events);

            var flat = TestEnvironment.NewFolder("flat");
            // With includeOriginalPath false the file lands directly in the folder under its own
            // name, and nothing else is created there.
            Recover(new[] { Info(newA) }, null, flat, false);
            Assert.Equal(new[] { "a.txt" }, Directory.GetFileSystemEntries(flat).Select(Path.GetFileName));
            Assert.Equal("a new", File.ReadAllText(Path.Combine(flat, "a.txt")));
        }

        [Fact]
        public void Recover_AFileThatCannotBeWritten_RaisesRecoveryError()
        {
            // A directory already at the target path a.txt makes writing the recovered file fail
            // after the download.
            var a = Upload("pc", "/docs/a.txt", "a", DateTime.Now);
            RefreshAndWait();
            var blocked = Path.Combine(TestEnvironment.NewFolder("blocked"), "a.txt");
            Directory.CreateDirectory(blocked);

            var events = Recover(new[] { Info(a) }, null, Path.GetDirectoryName(blocked), false);

            // The failure shows as one error of type ReplaceFile with no success event, and the
            // whole recovery finishes with FatalError.
            Assert.Equal(new[] { "start", "progress DownloadItem 1/2", "error ReplaceFile", "finish FatalError" }, events);
        }

        [Fact]
        public void Calls_NeedALoginAndAFinishedRefresh_AndAnswerWhatIsMissing()
        {
            string[] list;
            FileVersion[] versions;
            Assert.Equal(ResultCode.UserNotAuthenticated, api.RefreshRecoveryCache());
            Assert.Equal(ResultCode.UserNotAuthenticated, api.GetSystems(out list));
            api.Login(login, "secret");

            // After login but before any refresh, reads answer
            // RefreshRecoveryDataNeverSuccessfulFinished. Cancelling answers NothingToStop because
            // no refresh is running.
            Assert.Equal(ResultCode.RefreshRecoveryDataNeverSuccessfulFinished, api.GetSystems(out list));
            Assert.Equal(ResultCode.RefreshRecoveryDataNeverSuccessfulFinished, api.GetFileVersionInfo("/a", "pc", out versions));
            Assert.Equal(ResultCode.NothingToStop, api.CancelRefreshRecoveryCache());
            // a server that never answers keeps the refresh running until it is cancelled
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            // Port 0 lets the system choose the port, and the started listener accepts connections
            // without replying. WithServerAt restores the real server address after the call.
            TestEnvironment.WithServerAt(((IPEndPoint)silent.LocalEndpoint).Port, () =>
            {
                Assert.Equal(ResultCode.Success, api.RefreshRecoveryCache());
                Assert.Equal(ResultCode.Success, api.CancelRefreshRecoveryCache());
            });
            silent.Stop();
            // A cancelled refresh does not count as finished, so reads still answer
            // RefreshRecoveryDataNeverSuccessfulFinished.
            Assert.Equal(ResultCode.RefreshRecoveryDataNeverSuccessfulFinished, api.GetSystems(out list));

            RefreshAndWait();
            // After a finished refresh with nothing uploaded, each read names what is missing: no
            // systems, no such system, or no files.
            Assert.Equal(ResultCode.NoSystemsFound, api.GetSystems(out list));
            Assert.Equal(ResultCode.SystemDoesNotExist, api.GetRecoveryItemsForSystem("pc", false, out list, null));
            Assert.Equal(ResultCode.NoFilesFound, api.GetFileVersionInfo("/a", "pc", out versions));
            // Each of these inputs is invalid: no files and an empty folder list, an empty
            // recovery path, or a version id that matches no uploaded version. A well-formed
            // request for a folder with no files answers NoFilesFound instead.
            Assert.Equal(ResultCode.InvalidInputParameters, api.RecoverFilesOrFolders(null, new string[0], "/tmp", true));
            Assert.Equal(ResultCode.InvalidInputParameters, api.RecoverFilesOrFolders(null, new[] { "/docs" }, "", true));
            Assert.Equal(ResultCode.InvalidInputParameters, api.RecoverFilesOrFolders(new[] { new RecoveryFileInfo { FileVersionID = 99 } }, null, "/tmp", true));
            Assert.Equal(ResultCode.NoFilesFound, api.RecoverFilesOrFolders(null, new[] { "/docs" }, "/tmp", true));
        }

        [Fact]
        public void Filter_AppliesSizeExtensionNameAndDate()
        {
            // The sizes are 1024, 2048 and 1500 bytes, that is 1 KB, 2 KB and about 1.46 KB. The
            // last two uploads fall on the same day.
            Upload("pc", "/d/small.txt", new string('s', 1024), new DateTime(2026, 5, 1, 10, 0, 0));
            Upload("pc", "/d/big.txt", new string('b', 2048), new DateTime(2026, 5, 2, 10, 0, 0));
            Upload("pc", "/d/report-1.doc", new string('r', 1500), new DateTime(2026, 5, 2, 23, 0, 0));
            RefreshAndWait();

            Assert.Equal(new[] { "/d/small.txt", "/d/big.txt", "/d/report-1.doc" }, Items(new OnlineRecoveryProperties()));
            // Under the Contains condition the size excludes nothing, so all three files pass even
            // at 5 KB.
            Assert.Equal(new[] { "/d/small.txt", "/d/big.txt", "/d/report-1.doc" }, Items(new OnlineRecoveryProperties { Condition = "SearchOptionCondContains", SizeKB = 5 }));
            // Min 2 keeps only the 2048-byte file and Max 1 keeps only the 1024-byte file, so both
            // bounds are inclusive. Less 2 keeps the 1024- and 1500-byte files and drops 2048, so
            // it is strict.
            Assert.Equal(new[] { "/d/big.txt" }, Items(new OnlineRecoveryProperties { Condition = "SearchOptionCondMin", SizeKB = 2 }));
            Assert.Equal(new[] { "/d/small.txt" }, Items(new OnlineRecoveryProperties { Condition = "SearchOptionCondMax", SizeKB = 1 }));
            Assert.Equal(new[] { "/d/small.txt", "/d/report-1.doc" }, Items(new OnlineRecoveryProperties { Condition = "SearchOptionCondLess", SizeKB = 2 }));
            // Extension matching ignores case, so .DOC matches report-1.doc.
            Assert.Equal(new[] { "/d/report-1.doc" }, Items(new OnlineRecoveryProperties { Extension = ".DOC" }));
            // The * matches any run of characters and ? matches exactly one: rep*-?.* matches
            // report-1.doc through "ort", "1" and "doc".
            Assert.Equal(new[] { "/d/report-1.doc" }, Items(new OnlineRecoveryProperties { FileNameTemplate = "rep*-?.*" }));
            // BackupDate selects by calendar day, so the 10:00 and 23:00 uploads of that day both
            // match and the previous day's upload does not.
            Assert.Equal(new[] { "/d/big.txt", "/d/report-1.doc" }, Items(new OnlineRecoveryProperties { BackupDate = new DateTime(2026, 5, 2) }));

            string[] list;
            // When the filter leaves nothing, the call answers NoFilesFound rather than Success
            // with an empty list.
            Assert.Equal(ResultCode.NoFilesFound, api.GetRecoveryItemsForSystem("pc", true, out list, new OnlineRecoveryProperties { FileNameTemplate = "none*" }));
        }

        private int Upload(string system, string path, string content, DateTime date)
        {
            return server.Upload(system, path, date, Encoding.UTF8.GetBytes(content));
        }

        private static RecoveryFileInfo Info(int id)
        {
            return new RecoveryFileInfo { FileVersionID = id };
        }

        private void RefreshAndWait()
        {
            // Logs in only when the API is not authenticated yet, so this helper works in tests
            // that have already logged in and in tests that have not.
            if (!api.Authentificated)
            {
                api.Login(login, "secret");
            }
            Assert.Equal(ResultCode.Success, api.RefreshRecoveryCache());
            string[] systems;
            TestEnvironment.WaitFor(() => api.GetSystems(out systems) != ResultCode.RefreshRecoveryDataNeverSuccessfulFinished);
        }

        private string[] Items(OnlineRecoveryProperties properties)
        {
            string[] list;
            Assert.Equal(ResultCode.Success, api.GetRecoveryItemsForSystem("pc", true, out list, properties));
            return list;
        }

        /// <summary>
        /// Recovers, waits for Finish and returns the events raised, in order
        /// </summary>
        private List<string> Recover(RecoveryFileInfo[] files, string[] folders, string recoveryPath, bool includeOriginalPath)
        {
            var events = new List<string>();
            var finished = new ManualResetEvent(false);
            // The handlers are kept in locals so the same delegates can be removed afterwards.
            // Otherwise they would keep adding to this list during later calls on the same api.
            OnlineRecoveryApi.RecoveryItemStartHandler start = (key, name, version, size, folder, processed, total) => events.Add("start");
            OnlineRecoveryApi.RecoveryItemSuccessHandler success = (key, name, version, size, folder, processed, total) => events.Add("success");
            // Progress is recorded as the step name and done/steps, and the byte counts are left
            // out.
            OnlineRecoveryApi.RecoveryProgressHandler progress = (step, type, bytes, byteTotal, done, steps) => events.Add(string.Format("progress {0} {1}/{2}", step, done, steps));
            OnlineRecoveryApi.RecoveryErrorHandler error = (type, message) => events.Add("error " + type);
            OnlineRecoveryApi.FinishHandler finish = result => { events.Add("finish " + result); finished.Set(); };
            api.RecoveryItemStart += start;
            api.RecoveryItemSuccess += success;
            api.RecoveryProgress += progress;
            api.RecoveryError += error;
            api.Finish += finish;

            Assert.Equal(ResultCode.Success, api.RecoverFilesOrFolders(files, folders, recoveryPath, includeOriginalPath));
            // The test fails if Finish does not arrive within 30 seconds.
            Assert.True(finished.WaitOne(TimeSpan.FromSeconds(30)));

            api.RecoveryItemStart -= start;
            api.RecoveryItemSuccess -= success;
            api.RecoveryProgress -= progress;
            api.RecoveryError -= error;
            api.Finish -= finish;
            return events;
        }
    }
}

/*
 * Tests RightClickProtect.Protect, which adds chosen paths to the protect lists of a logged-in
 * account and reports through modal dialogs. AnswerDialogs closes each dialog with OK and returns
 * its type and caption, so the tests can check which dialogs appeared and in what order. Each test
 * uses a 2000-byte file in a fresh folder, and LogIn adds an account with a given space quota and
 * logs it in.
 */
using System.IO;
using DorbeVex.Api;
using DorbeVex.Api.Online.Backup;
using DorbeVex.Client.Library.Repositories;
using Xunit;

namespace DorbeVex.Tests
{
    public class RightClickProtectTests
    {
        private readonly string file;

        private readonly string folder;

        public RightClickProtectTests()
        {
            TestEnvironment.Reset();
            folder = TestEnvironment.NewFolder("chosen");
            file = Path.Combine(folder, "report.doc");
            File.WriteAllBytes(file, new byte[2000]);
        }

        [Fact]
        public void OneAccount_PathsAreAdded_AndSuccessIsShown()
        {
            // The 1 MiB quota (1L << 20 = 1048576 bytes) holds the 2000-byte file. The file goes
            // to the file list and the folder to the folder list.
            var login = LogIn(1L << 20);

            var shown = TestEnvironment.AnswerDialogs(() => new RightClickProtect().Protect(new[] { file, folder }));

            Assert.Single(shown);
            Assert.Contains("Protect with " + DorbeVex.Common.ApplicationSettings.ApplicationCaption, shown[0]);
            Assert.Equal(new[] { file }, ProtectRepository.GetProtectFiles(login));
            Assert.Equal(new[] { folder }, ProtectRepository.GetProtectFolders(login));
        }

        [Fact]
        public void TwoAccounts_TheAccountDialogShowsFirst()
        {
            var first = LogIn(1L << 20);
            var second = LogIn(1L << 20);

            var shown = TestEnvironment.AnswerDialogs(() => new RightClickProtect().Protect(new[] { file }));

            Assert.Equal(2, shown.Count);
            Assert.StartsWith("FrmAuthentication", shown[0]);
            // With two logged-in accounts the account dialog comes first. Once it is answered with
            // OK, the test expects the login that sorts first by ordinal comparison to receive the
            // file.
            var chosen = string.CompareOrdinal(first, second) < 0 ? first : second;
            Assert.Equal(new[] { file }, ProtectRepository.GetProtectFiles(chosen));
        }

        [Fact]
        public void TooLittleSpace_ShowsTheSpaceDialog_AndAddsNothing()
        {
            // The 1000-byte quota is smaller than the 2000-byte file, so the space dialog is the
            // only one shown and nothing is added.
            var login = LogIn(1000);

            var shown = TestEnvironment.AnswerDialogs(() => new RightClickProtect().Protect(new[] { file }));

            Assert.StartsWith("FrmTooMuchDataToBackUp", Assert.Single(shown));
            Assert.Empty(ProtectRepository.GetProtectFiles(login));
        }

        [Fact]
        public void NoAccount_ShowsTheWarning()
        {
            // No account is logged in here, so the only dialog shown is a warning.
            var shown = TestEnvironment.AnswerDialogs(() => new RightClickProtect().Protect(new[] { file }));

            Assert.Contains("No account", Assert.Single(shown));
        }

        private static string LogIn(long space)
        {
            var login = TestEnvironment.AddAccount(space: space);
            Assert.Equal(ResultCode.Success, new OnlineBackupApi().Login(login, "secret"));
            return login;
        }
    }
}

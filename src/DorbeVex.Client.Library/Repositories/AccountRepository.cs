/*
 * Keeps each account as a five-line ".account" text file in the store's "accounts" folder, plus a
 * ".lastbackup" file with its last backup time. Both are named by the URL-escaped login. Save
 * encrypts the password with DataProtection, and Load decrypts it. Load and Save depend on the
 * same line order, and Load of a login with no file throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DorbeVex.Client.Library.Core.User;
using DorbeVex.Common;
using DorbeVex.Common.DB;

namespace DorbeVex.Client.Library.Repositories
{
    /// <summary>
    /// The accounts that have logged in here, one file each in the local store
    /// </summary>
    public class AccountRepository
    {
        private readonly string folder;

        public AccountRepository(DBConfig config)
        {
            // The folder is not created here; only the two writing methods create it.
            folder = Path.Combine(config.Folder, "accounts");
        }

        public IList<string> GetAllLogins()
        {
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }

            // Turns file names back into logins by unescaping what PathOf escaped.
            return Directory.GetFiles(folder, "*.account")
                .Select(file => Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file)))
                .OrderBy(login => login)
                .ToList();
        }

        public Account Load(string login)
        {
            // Lines are read in Save's order: login, encrypted password, space, e-mail, report
            // flag. A short file or an unparsable number or bool throws.
            var lines = File.ReadAllLines(PathOf(login, ".account"));
            return new Account
            {
                Login = lines[0],
                Password = DataProtection.Unprotect(lines[1]),
                Space = long.Parse(lines[2]),
                EmailAddressToSendReportsTo = lines[3],
                SendEmailReport = bool.Parse(lines[4])
            };
        }

        public void Save(Account account)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllLines(PathOf(account.Login, ".account"),
                new[] { account.Login, DataProtection.Protect(account.Password), account.Space.ToString(), account.EmailAddressToSendReportsTo,
                    account.SendEmailReport.ToString() });
        }

        /// <summary>
        /// The time of the login's last online backup, default(DateTime) when it has none
        /// </summary>
        public DateTime GetLastOnlineBackupTime(string login)
        {
            var path = PathOf(login, ".lastbackup");
            return File.Exists(path)
                ? DateTime.Parse(File.ReadAllText(path), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : default(DateTime);
        }

        public void SetLastOnlineBackupTime(string login, DateTime time)
        {
            Directory.CreateDirectory(folder);
            // The "o" round-trip format keeps the DateTimeKind, which RoundtripKind restores when
            // the time is read back.
            File.WriteAllText(PathOf(login, ".lastbackup"), time.ToString("o"));
        }

        private string PathOf(string login, string extension)
        {
            // Escaping keeps any login a single file name, e.g. "a/b" becomes "a%2Fb.account".
            return Path.Combine(folder, Uri.EscapeDataString(login) + extension);
        }
    }
}

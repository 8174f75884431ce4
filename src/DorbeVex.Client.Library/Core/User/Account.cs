namespace DorbeVex.Client.Library.Core.User
{
    /// <summary>
    /// An account of the online backup server, as kept in the local store
    /// </summary>
    public class Account
    {
        public string Login { get; set; }

        /// <summary>
        /// Kept so that the later calls to the server (upload, refresh, download) can log in
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The account's space on the server in bytes
        /// </summary>
        public long Space { get; set; }

        public string EmailAddressToSendReportsTo { get; set; }

        public bool SendEmailReport { get; set; }

        public bool IsAllowedToBackup(long size)
        {
            return size <= Space;
        }
    }
}

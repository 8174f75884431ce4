using DorbeVex.Client.Library.Core.User;
using DorbeVex.Client.Library.Repositories;
using DorbeVex.Common.DB;

namespace DorbeVex.Client.Library
{
    public static class Global
    {
        /// <summary>
        /// The account that logged in last
        /// </summary>
        public static Account Account { get; set; }

        /// <summary>
        /// The accounts of the local store in the current data folder
        /// </summary>
        public static AccountRepository AccountRepository
        {
            get { return new AccountRepository(DB.Config()); }
        }
    }
}

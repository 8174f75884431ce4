/*
 * Carries a login and password, both set once by the constructor and read-only afterwards.
 */
namespace DorbeVex.Client.Library.Core.User
{
    public class UserCredentials
    {
        public UserCredentials(string login, string password)
        {
            Login = login;
            Password = password;
        }

        public string Login { get; private set; }

        public string Password { get; private set; }
    }
}

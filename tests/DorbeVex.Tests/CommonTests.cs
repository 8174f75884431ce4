using System;
using System.Net;
using System.Text;
using DorbeVex.Common;
using DorbeVex.Common.Remoting;
using Xunit;

namespace DorbeVex.Tests
{
    public class CommonTests
    {
        public CommonTests()
        {
            TestEnvironment.Reset();
        }

        [Fact]
        public void Login_ReturnsTheAccountsSpaceAndEmail()
        {
            var login = TestEnvironment.AddAccount(space: 12345);

            var account = new RemotingClient(login, "secret").Login();

            Assert.Equal(12345, account.Space);
            Assert.Equal(login, account.Email);
        }

        [Fact]
        public void Login_WrongPasswordAndExpiredAccountAreRefused()
        {
            var login = TestEnvironment.AddAccount();
            var expired = TestEnvironment.AddAccount(state: "expired");

            Assert.Equal(HttpStatusCode.Unauthorized, StatusOf(() => new RemotingClient(login, "wrong").Login()));
            Assert.Equal(HttpStatusCode.Forbidden, StatusOf(() => new RemotingClient(expired, "secret").Login()));
        }

        [Fact]
        public void Login_WithNoServerListening_ThrowsWebException()
        {
            var server = Environment.GetEnvironmentVariable("DORBEVEX_SERVER");
            Environment.SetEnvironmentVariable("DORBEVEX_SERVER", string.Format("http://127.0.0.1:{0}/", TestEnvironment.FreePort()));
            try
            {
                Assert.Throws<WebException>(() => new RemotingClient("nobody", "secret").Login());
            }
            finally
            {
                Environment.SetEnvironmentVariable("DORBEVEX_SERVER", server);
            }
        }

        [Fact]
        public void TwoUploadsOfOnePath_ListAsTwoVersions_EachWithItsOwnContent()
        {
            var client = new RemotingClient(TestEnvironment.AddAccount(), "secret");
            var first = client.Upload("machine", "/data/a.txt", DateTime.Now, Encoding.UTF8.GetBytes("first"));
            var second = client.Upload("machine", "/data/a.txt", DateTime.Now, Encoding.UTF8.GetBytes("second!"));

            var versions = client.ListVersions();

            Assert.Equal(new[] { first, second }, versions.ConvertAll(v => v.Id));
            Assert.All(versions, v => Assert.Equal("/data/a.txt", v.Path));
            Assert.Equal(new long[] { 5, 7 }, versions.ConvertAll(v => v.Size));
            Assert.Equal("first", Encoding.UTF8.GetString(client.Download(first)));
            Assert.Equal("second!", Encoding.UTF8.GetString(client.Download(second)));
        }

        [Fact]
        public void ApplyProxy_SetsOrClearsTheProxyOfEveryRequest_AndSaveKeepsTheValues()
        {
            var settings = InternetSettings.Instance;
            settings.ProxyEnable = true;
            settings.Address = "proxy.example.com";
            settings.Port = 3128;
            settings.User = "user";
            settings.Password = "pass";
            try
            {
                settings.ApplyProxy();
                var remote = new Uri("http://backup.example.com/");
                Assert.Equal(new Uri("http://proxy.example.com:3128/"), WebRequest.DefaultWebProxy.GetProxy(remote));

                settings.Save();
                var loaded = InternetSettings.Load();
                Assert.Equal(new object[] { true, "proxy.example.com", 3128, "user", "pass" },
                    new object[] { loaded.ProxyEnable, loaded.Address, loaded.Port, loaded.User, loaded.Password });
            }
            finally
            {
                settings.ProxyEnable = false;
                settings.ApplyProxy();
            }
            Assert.Null(WebRequest.DefaultWebProxy);
        }

        private static HttpStatusCode StatusOf(Action call)
        {
            var ex = Assert.Throws<WebException>(call);
            return ((HttpWebResponse)ex.Response).StatusCode;
        }
    }
}

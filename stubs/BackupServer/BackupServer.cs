// Stand-in for the DorbeVex online backup server, which cannot be had here. It answers the client's
// Remoting calls over HTTP on 127.0.0.1 and keeps everything as plain files in its storage folder:
//   accounts.txt        one account a line: login, password, space in bytes, active|expired, e-mail (tab-separated)
//   versions/index.txt  one file version a line: login, id, system, path, date (UTC), size (tab-separated)
//   versions/<id>.bin   the content of that version
// Usage: BackupServer.exe <port> <storage folder>
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace DorbeVex.Stubs
{
    public class BackupServer
    {
        private readonly HttpListener listener = new HttpListener();

        private readonly string folder;

        private readonly object sync = new object();

        public BackupServer(int port, string folder)
        {
            this.folder = folder;
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public static void Main(string[] args)
        {
            var server = new BackupServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("Backup server stand-in listening on 127.0.0.1:{0}, storage {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Directory.CreateDirectory(Path.Combine(folder, "versions"));
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private string IndexPath
        {
            get { return Path.Combine(folder, "versions", "index.txt"); }
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var account = Authenticate(context.Request);
                if (account == null)
                {
                    response.StatusCode = 401;
                }
                else if (account[3] != "active")
                {
                    response.StatusCode = 403;
                }
                else
                {
                    Reply(response, Answer(account, context.Request));
                }
            }
            catch (FileNotFoundException)
            {
                response.StatusCode = 404;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                response.StatusCode = 500;
            }
            response.Close();
        }

        private byte[] Answer(string[] account, HttpListenerRequest request)
        {
            var login = account[0];
            var path = request.Url.AbsolutePath.Trim('/');

            if (path == "login")
            {
                return Encoding.UTF8.GetBytes(account[2] + "\t" + account[4]);
            }

            if (path == "files" && request.HttpMethod == "POST")
            {
                return Encoding.UTF8.GetBytes(Store(login, request).ToString());
            }

            lock (sync)
            {
                var versions = File.Exists(IndexPath)
                    ? File.ReadAllLines(IndexPath).Select(line => line.Split('\t')).Where(fields => fields[0] == login).ToList()
                    : new System.Collections.Generic.List<string[]>();

                if (path == "files")
                {
                    return Encoding.UTF8.GetBytes(string.Concat(versions.Select(fields => string.Join("\t", fields.Skip(1)) + "\n")));
                }

                // files/<id>: only the account's own versions are served
                var id = path.StartsWith("files/") ? path.Substring(6) : null;
                if (versions.All(fields => fields[1] != id))
                {
                    throw new FileNotFoundException(path);
                }
                return File.ReadAllBytes(Path.Combine(folder, "versions", id + ".bin"));
            }
        }

        private int Store(string login, HttpListenerRequest request)
        {
            byte[] content;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                content = buffer.ToArray();
            }

            var date = DateTime.Parse(request.QueryString["date"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            lock (sync)
            {
                var id = File.Exists(IndexPath) ? File.ReadAllLines(IndexPath).Length + 1 : 1;
                File.WriteAllBytes(Path.Combine(folder, "versions", id + ".bin"), content);
                File.AppendAllText(IndexPath, string.Join("\t", login, id, request.QueryString["system"], request.QueryString["path"],
                    date.ToUniversalTime().ToString("o"), content.Length) + "\n");
                return id;
            }
        }

        /// <summary>
        /// The account line of the request's Basic credentials, or null for an unknown login or a wrong password
        /// </summary>
        private string[] Authenticate(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? string.Empty;
            if (!header.StartsWith("Basic "))
            {
                return null;
            }

            var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            var accountsPath = Path.Combine(folder, "accounts.txt");
            if (!File.Exists(accountsPath))
            {
                return null;
            }

            return File.ReadAllLines(accountsPath)
                .Select(line => line.Split('\t'))
                .FirstOrDefault(fields => fields.Length == 5 && fields[0] == credentials[0] && fields[1] == credentials[1]);
        }

        private static void Reply(HttpListenerResponse response, byte[] body)
        {
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}

/*
 * Sends each server call as one HTTP request to a path under the configured server address, with
 * Basic credentials on every request, and reads the whole reply into memory. Login, Upload and
 * ListVersions parse the reply as UTF-8 text with tab-separated fields, while Download returns the
 * raw bytes. The client holds only the login and password, so it can be made anew for each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace DorbeVex.Common.Remoting
{
    /// <summary>
    /// The client's calls to the online backup server over HTTP, through the proxy that InternetSettings applied.
    /// A wrong login or password fails with a WebException of status 401, an expired account with 403.
    /// </summary>
    public class RemotingClient
    {
        private readonly string login;

        private readonly string password;

        public RemotingClient(string login, string password)
        {
            this.login = login;
            this.password = password;
        }

        public RemoteAccount Login()
        {
            // The reply is "space<TAB>email", so "500\tx" gives Space 500 and Email "x". A reply
            // without a tab throws IndexOutOfRangeException, and a non-numeric space throws
            // FormatException.
            var fields = Encoding.UTF8.GetString(Send("GET", "login", null)).Split('\t');
            return new RemoteAccount { Space = long.Parse(fields[0]), Email = fields[1] };
        }

        /// <summary>
        /// Uploads one version of a file, returns its id
        /// </summary>
        public int Upload(string system, string path, DateTime date, byte[] content)
        {
            // Each value is escaped on its own, and the date is sent in UTC in the round-trip "o"
            // format; the reply body is the new id as decimal text.
            var query = string.Format("files?system={0}&path={1}&date={2}",
                Uri.EscapeDataString(system), Uri.EscapeDataString(path), Uri.EscapeDataString(date.ToUniversalTime().ToString("o")));
            return int.Parse(Encoding.UTF8.GetString(Send("POST", query, content)));
        }

        public List<RemoteFileVersion> ListVersions()
        {
            var versions = new List<RemoteFileVersion>();
            // Empty lines are dropped, so an empty body or a trailing newline adds no version.
            // Each line holds id, system, path, date and size, and the date is read with its kind
            // kept and then turned into local time.
            var lines = Encoding.UTF8.GetString(Send("GET", "files", null)).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                var fields = line.Split('\t');
                versions.Add(new RemoteFileVersion
                {
                    Id = int.Parse(fields[0]),
                    System = fields[1],
                    Path = fields[2],
                    Date = DateTime.Parse(fields[3], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime(),
                    Size = long.Parse(fields[4])
                });
            }
            return versions;
        }

        public byte[] Download(int id)
        {
            return Send("GET", "files/" + id, null);
        }

        private byte[] Send(string method, string relativeUri, byte[] body)
        {
            // When the server address ends in a slash its path is kept; without the slash, its
            // last segment is replaced by the relative path.
            var request = WebRequest.Create(new Uri(new Uri(ApplicationSettings.ServerAddress), relativeUri));
            request.Method = method;
            // The header is Base64 of the UTF-8 bytes of "login:password", sent up front instead
            // of after a challenge.
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password));
            if (body != null)
            {
                // The length is set and the body fully written before GetResponse, which sends the
                // request and throws WebException for error statuses such as 401 and 403.
                request.ContentLength = body.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }

            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var buffer = new MemoryStream())
            {
                // The whole reply is buffered in memory before it is returned, including a
                // downloaded file.
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }

    /// <summary>
    /// Filled by Login from the server's reply: Space in bytes and the email for reports.
    /// </summary>
    public class RemoteAccount
    {
        public long Space { get; set; }

        public string Email { get; set; }
    }

    /// <summary>
    /// One version of a file kept on the server
    /// </summary>
    public class RemoteFileVersion
    {
        public int Id { get; set; }

        public string System { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// In local time, converted by ListVersions from the date the server sent.
        /// </summary>
        public DateTime Date { get; set; }

        public long Size { get; set; }
    }
}

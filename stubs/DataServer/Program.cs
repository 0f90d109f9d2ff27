// Stand-in for the data server that DataSync's HttpDataServer synchronises with; the real backend
// cannot be had. It serves the sync routes (form-encoded POST, JSON replies with errcode), keeps the
// pushed rows in memory per table, assigns server ids and timestamps, and returns rows newer than a
// timestamp in pages. It binds to 127.0.0.1 on the port given on its command line. Routes are added
// to the one route table below.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace DataServer
{
    public class Program
    {
        private const int PageSize = 100;
        private const int TokenLifetimeSeconds = 7200;

        /// <summary>
        /// Route table: path pattern to handler; the handler gets the pattern's match and the form.
        /// </summary>
        private static readonly Dictionary<string, Func<Match, NameValueCollection, JObject>> Routes =
            new Dictionary<string, Func<Match, NameValueCollection, JObject>>
            {
                { "^/sync/auth/by_password$", (m, form) => Auth(form) },
                { "^/sync/(\\w+)/push$", (m, form) => Push(m.Groups[1].Value, form) },
                { "^/sync/(\\w+)/pull$", (m, form) => Pull(m.Groups[1].Value, form) },
            };

        /// <summary>
        /// Rows of each table by server id.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<int, JObject>> Tables =
            new Dictionary<string, Dictionary<int, JObject>>();

        private static readonly HashSet<string> Tokens = new HashSet<string>();
        private static readonly object StoreLock = new object();

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            Start(port);
            Console.WriteLine("DataServer listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening on 127.0.0.1:port and serves requests on a background thread.
        /// </summary>
        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            JObject reply = null;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                foreach (KeyValuePair<string, Func<Match, NameValueCollection, JObject>> route in Routes)
                {
                    Match match = Regex.Match(path, route.Key);
                    if (match.Success)
                    {
                        reply = route.Value(match, form);
                        break;
                    }
                }
                if (reply == null)
                {
                    context.Response.StatusCode = 404;
                    reply = Error(404, "no route " + path);
                }
            }
            catch (Exception e)
            {
                reply = Error(500, e.Message);
            }
            Console.WriteLine(context.Request.HttpMethod + " " + path + " -> " + reply["errcode"]);
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString());
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JObject Ok(JObject data)
        {
            return new JObject { { "errcode", 0 }, { "data", data } };
        }

        private static JObject Error(int errcode, string errmsg)
        {
            return new JObject { { "errcode", errcode }, { "errmsg", errmsg } };
        }

        private static long Now()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// Any user with a password gets a token.
        /// </summary>
        private static JObject Auth(NameValueCollection form)
        {
            if (string.IsNullOrEmpty(form["user"]) || string.IsNullOrEmpty(form["password"]))
            {
                return Error(1, "user and password are required");
            }
            string token = Guid.NewGuid().ToString("N");
            lock (StoreLock)
            {
                Tokens.Add(token);
            }
            return Ok(new JObject { { "token", token }, { "expired_at", Now() + TokenLifetimeSeconds } });
        }

        /// <summary>
        /// Stores each row of the data array: a row with a known id replaces that row, any other
        /// gets a new id. Each stored row gets the server time as timestamp and its version raised by 1.
        /// </summary>
        private static JObject Push(string table, NameValueCollection form)
        {
            JArray rows = JArray.Parse(form["data"]);
            JArray ids = new JArray();
            JArray timestamps = new JArray();
            lock (StoreLock)
            {
                if (!Tokens.Contains(form["token"] ?? ""))
                {
                    return Error(401, "invalid token");
                }
                Dictionary<int, JObject> stored = GetTable(table);
                long now = Now();
                foreach (JObject row in rows)
                {
                    int? id = (int?)row["id"];
                    if (id == null || !stored.ContainsKey(id.Value))
                    {
                        id = stored.Count + 1;
                    }
                    row["id"] = id;
                    row["timestamp"] = now;
                    row["sys_version"] = ((int?)row["sys_version"] ?? 0) + 1;
                    stored[id.Value] = row;
                    ids.Add(id);
                    timestamps.Add(now);
                }
            }
            return Ok(new JObject { { "id_list", ids }, { "timestamp_list", timestamps } });
        }

        /// <summary>
        /// Returns page (from 1) of the rows whose timestamp is at or after the given one, in
        /// timestamp and id order.
        /// </summary>
        private static JObject Pull(string table, NameValueCollection form)
        {
            long timestamp = long.Parse(form["timestamp"] ?? "0");
            int page = int.Parse(form["page"] ?? "1");
            JArray rows;
            lock (StoreLock)
            {
                if (!Tokens.Contains(form["token"] ?? ""))
                {
                    return Error(401, "invalid token");
                }
                rows = new JArray(GetTable(table).Values
                    .Where(row => (long)row["timestamp"] >= timestamp)
                    .OrderBy(row => (long)row["timestamp"]).ThenBy(row => (int)row["id"])
                    .Skip((page - 1) * PageSize).Take(PageSize)
                    .Select(row => row.DeepClone()));
            }
            return Ok(new JObject { { table, rows } });
        }

        private static Dictionary<int, JObject> GetTable(string table)
        {
            Dictionary<int, JObject> stored;
            if (!Tables.TryGetValue(table, out stored))
            {
                stored = new Dictionary<int, JObject>();
                Tables.Add(table, stored);
            }
            return stored;
        }
    }
}

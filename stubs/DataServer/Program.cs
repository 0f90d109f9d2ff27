// Stand-in for the data server that DataSync's HttpDataServer synchronises with; the real backend
// cannot be had. It serves the sync routes (form-encoded POST, JSON replies with errcode), keeps the
// pushed rows in memory per table, assigns server ids and timestamps, and returns rows newer than a
// timestamp in pages. It also serves the account routes that LoginManager and AccountManager call,
// for the accounts kept in a JSON file (see LoadAccounts; accounts.json is an example). It binds to
// 127.0.0.1 on the port given on its command line, then the accounts file. Routes are added to the
// one route table below.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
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
                { "^/User/login$", (m, form) => Login(form) },
                { "^/User/logout$", (m, form) => Logout(form) },
                { "^/User/confirmPassword$", (m, form) => ConfirmPassword(form) },
                { "^/User/changePassword$", (m, form) => ChangePassword(form) },
                { "^/User/setDataSyncSwitch$", (m, form) => SetSwitch(form, "dataSyncSwitch", "isDataSync") },
                { "^/User/setDataProcessSwitch$", (m, form) => SetSwitch(form, "dataProcessSwitch", "isDataProcess") },
                { "^/Version/checkVersionUpdate$", (m, form) => Ok(new JObject { { "version", Accounts["version"] ?? new JObject() } }) },
            };

        /// <summary>
        /// Rows of each table by server id.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<int, JObject>> Tables =
            new Dictionary<string, Dictionary<int, JObject>>();

        /// <summary>
        /// Tokens handed out, with the user each was given to.
        /// </summary>
        private static readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();
        private static readonly object StoreLock = new object();

        /// <summary>
        /// The accounts file: "users" (each with account, password as MD5, code, roles and the
        /// user-info fields) and "version" (the latest client version).
        /// </summary>
        private static JObject Accounts = new JObject { { "users", new JArray() } };
        private static string AccountsPath;

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            if (args.Length > 1)
            {
                LoadAccounts(args[1]);
            }
            Start(port);
            Console.WriteLine("DataServer listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Reads the accounts from the JSON file; a changed password is written back to it.
        /// </summary>
        public static void LoadAccounts(string path)
        {
            lock (StoreLock)
            {
                Accounts = JObject.Parse(File.ReadAllText(path));
                AccountsPath = path;
            }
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
                NameValueCollection form = ParseForm(body);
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

        /// <summary>
        /// Reads a form-urlencoded body (System.Web's parser is not used: under Mono, loading it
        /// replaces the configuration of the process it runs in).
        /// </summary>
        private static NameValueCollection ParseForm(string body)
        {
            NameValueCollection form = new NameValueCollection();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                form.Add(WebUtility.UrlDecode(parts[0]), parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "");
            }
            return form;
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
            return Ok(NewToken(form["user"]));
        }

        private static JObject NewToken(string user)
        {
            string token = Guid.NewGuid().ToString("N");
            lock (StoreLock)
            {
                Tokens[token] = user;
            }
            return new JObject { { "token", token }, { "expired_at", Now() + TokenLifetimeSeconds } };
        }

        private static JObject FindUser(string account)
        {
            return Accounts["users"].Children<JObject>()
                .FirstOrDefault(user => string.Equals((string)user["account"], account, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The user the form's token was given to, or null.
        /// </summary>
        private static JObject TokenUser(NameValueCollection form)
        {
            string account;
            return Tokens.TryGetValue(form["token"] ?? "", out account) ? FindUser(account) : null;
        }

        /// <summary>
        /// Checks the MD5 password of username; the reply carries the user info without the
        /// password, the user's code and roles, and a new token.
        /// </summary>
        private static JObject Login(NameValueCollection form)
        {
            lock (StoreLock)
            {
                JObject user = FindUser(form["username"]);
                if (user == null)
                {
                    return Error(10018, "no such user");
                }
                if ((string)user["password"] != form["password"])
                {
                    return Error(10007, "wrong password");
                }
                JObject userInfo = (JObject)user.DeepClone();
                userInfo.Remove("password");
                JObject data = NewToken((string)user["account"]);
                data["userinfo"] = userInfo;
                data["code"] = user["code"] ?? "";
                data["role_permission"] = new JObject { { "roleList", user["roles"] ?? new JArray() } };
                return Ok(data);
            }
        }

        private static JObject Logout(NameValueCollection form)
        {
            lock (StoreLock)
            {
                Tokens.Remove(form["token"] ?? "");
            }
            return Ok(new JObject());
        }

        private static JObject ConfirmPassword(NameValueCollection form)
        {
            lock (StoreLock)
            {
                JObject user = FindUser(form["username"]);
                return user != null && (string)user["password"] == form["password"] ? Ok(new JObject()) : Error(10007, "wrong password");
            }
        }

        /// <summary>
        /// Replaces the token user's password when oldPassword matches it, and saves the accounts.
        /// </summary>
        private static JObject ChangePassword(NameValueCollection form)
        {
            lock (StoreLock)
            {
                JObject user = TokenUser(form);
                if (user == null)
                {
                    return Error(10029, "invalid token");
                }
                if ((string)user["password"] != form["oldPassword"])
                {
                    return Error(10007, "wrong password");
                }
                user["password"] = form["newPassword"];
                SaveAccounts();
                return Ok(new JObject());
            }
        }

        /// <summary>
        /// Stores the form's switch value in the token user's field.
        /// </summary>
        private static JObject SetSwitch(NameValueCollection form, string key, string field)
        {
            lock (StoreLock)
            {
                JObject user = TokenUser(form);
                if (user == null)
                {
                    return Error(10029, "invalid token");
                }
                user[field] = int.Parse(form[key]);
                SaveAccounts();
                return Ok(new JObject());
            }
        }

        private static void SaveAccounts()
        {
            if (AccountsPath != null)
            {
                File.WriteAllText(AccountsPath, Accounts.ToString());
            }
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
                if (!Tokens.ContainsKey(form["token"] ?? ""))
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
                if (!Tokens.ContainsKey(form["token"] ?? ""))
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

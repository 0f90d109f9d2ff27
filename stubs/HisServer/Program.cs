// Stand-in for the hospital system that ExternalViewBLL exchanges data with through the "api"
// target (HTTP GET/POST with JSON replies, multipart report upload) and the SOAP GetPatientInfo
// call; the real system cannot be had. It holds apply sheets and patients read from a JSON file
// ({"apply": [rows], "patients": [rows]}, fields in snake_case) and keeps the reports it is sent in
// memory. Routes: /apply (GET or POST: the apply sheets whose fields equal the query's values),
// /report (multipart POST: keeps the query, fields and file), /cancel (removes the reports sent with
// the same query) and /soap (GetPatientInfo: the patients whose fields equal the call's
// parameters, as plain XML). JSON replies are {"code": 1 on success or 0, "message", "data"}.
// It binds to 127.0.0.1 on the port given on its command line, then the data file (his-data.json is
// an example).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace HisServer
{
    public class Program
    {
        /// <summary>
        /// The held apply sheets and patients.
        /// </summary>
        public static JObject Data = new JObject { { "apply", new JArray() }, { "patients", new JArray() } };

        /// <summary>
        /// Each report received: "query" and "fields" (name to value) and "file" (name, base64).
        /// </summary>
        public static readonly List<JObject> Reports = new List<JObject>();

        public static void Main(string[] args)
        {
            if (args.Length > 1)
            {
                Data = JObject.Parse(File.ReadAllText(args[1]));
            }
            int port = int.Parse(args[0]);
            Start(port);
            Console.WriteLine("HisServer listening on http://127.0.0.1:" + port + "/");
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
            new Thread(() =>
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
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string contentType = "application/json; charset=utf-8";
            string reply;
            try
            {
                byte[] body;
                using (MemoryStream stream = new MemoryStream())
                {
                    request.InputStream.CopyTo(stream);
                    body = stream.ToArray();
                }
                lock (Reports)
                {
                    if (path == "/apply")
                    {
                        reply = Reply(1, "", new JArray(Matching(Data["apply"], request.QueryString)));
                    }
                    else if (path == "/report")
                    {
                        JObject report = ReadMultipart(body, request.ContentType);
                        report["query"] = JObject.FromObject(ToDictionary(request.QueryString));
                        Reports.Add(report);
                        reply = Reply(1, "", new JObject { { "report_id", Reports.Count } });
                    }
                    else if (path == "/cancel")
                    {
                        NameValueCollection query = request.QueryString;
                        int removed = Reports.RemoveAll(report => query.AllKeys.All(key => key == null || (string)report["query"][key] == query[key]));
                        reply = removed > 0 ? Reply(1, "", new JObject { { "removed", removed } }) : Reply(0, "no report for this apply sheet", null);
                    }
                    else if (path == "/soap")
                    {
                        contentType = "text/xml; charset=utf-8";
                        reply = GetPatientInfo(Encoding.UTF8.GetString(body));
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                        reply = Reply(0, "no route " + path, null);
                    }
                }
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                reply = Reply(0, e.Message, null);
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + context.Response.StatusCode);
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            try
            {
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (ObjectDisposedException)
            {
                // the listener has already answered, e.g. 411 to a POST without Content-Length
            }
        }

        private static string Reply(int code, string message, JToken data)
        {
            return new JObject { { "code", code }, { "message", message }, { "data", data } }.ToString();
        }

        private static Dictionary<string, string> ToDictionary(NameValueCollection values)
        {
            return values.AllKeys.Where(key => key != null).ToDictionary(key => key, key => values[key]);
        }

        /// <summary>
        /// The rows whose fields equal every given value that names one of their fields.
        /// </summary>
        private static IEnumerable<JObject> Matching(JToken rows, NameValueCollection values)
        {
            return rows.Children<JObject>().Where(row => values.AllKeys
                .All(key => key == null || row[key] == null || (string)row[key] == values[key]));
        }

        /// <summary>
        /// Splits a multipart/form-data body into its text fields and its file.
        /// </summary>
        private static JObject ReadMultipart(byte[] body, string contentType)
        {
            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1"); // one char a byte, so file bytes survive
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + "boundary=".Length);
            JObject fields = new JObject();
            JObject report = new JObject { { "fields", fields } };
            foreach (string part in latin1.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n");
                if (headerEnd < 0)
                {
                    continue;
                }
                string headers = part.Substring(0, headerEnd);
                string content = part.Substring(headerEnd + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
                string name = HeaderValue(headers, "name");
                string fileName = HeaderValue(headers, "filename");
                if (fileName != null)
                {
                    report["file"] = new JObject { { "field", name }, { "name", fileName }, { "base64", Convert.ToBase64String(latin1.GetBytes(content)) } };
                }
                else
                {
                    fields[name] = Encoding.UTF8.GetString(latin1.GetBytes(content));
                }
            }
            return report;
        }

        private static string HeaderValue(string headers, string key)
        {
            int start = headers.IndexOf(" " + key + "=\"");
            if (start < 0)
            {
                return null;
            }
            start += key.Length + 3;
            return headers.Substring(start, headers.IndexOf('"', start) - start);
        }

        /// <summary>
        /// Answers a SOAP GetPatientInfo call with a patients element holding one patient element
        /// per matching patient, each field as a child element.
        /// </summary>
        private static string GetPatientInfo(string envelope)
        {
            XElement call = XDocument.Parse(envelope).Descendants().First(element => element.Name.LocalName == "GetPatientInfo");
            NameValueCollection values = new NameValueCollection();
            foreach (XElement parameter in call.Elements())
            {
                values[parameter.Name.LocalName] = parameter.Value;
            }
            XElement patients = new XElement("patients", Matching(Data["patients"], values)
                .Select(row => new XElement("patient", row.Properties().Select(field => new XElement(field.Name, (string)field.Value)))));
            return patients.ToString();
        }
    }
}

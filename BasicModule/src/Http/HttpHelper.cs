/*
 * Sends the backend and third-party HTTP requests the module needs. Form GET and POST calls are
 * handed to the shared WebHttpHelper, while multipart and SOAP bodies are built here and sent
 * through the private Post. Every public request method builds its URL with GetUrl and runs
 * through Send, which turns a WebException into its error response and any other failure into a
 * logged null. The static NeedChangeHttp flag is read on each URL build, so setting it changes the
 * scheme of later backend calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using WebHttpHelper = DataSync.RealDataSource.WebDataServer.HttpHelper;

namespace BasicModule
{
    /// <summary>
    /// 后台接口与第三方接口的 HTTP 请求。Paths of the backend are joined to the appSettings key
    /// kBaseServerUrl; a call that gets no response returns null.
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// Set when the version check fails: the backend is then called over http instead of https.
        /// </summary>
        public static bool NeedChangeHttp;

        public static string BaseServerUrl
        {
            // A missing key gives "", so GetUrl then yields a bare relative path such as "/login".
            get { return ConfigurationManager.AppSettings["kBaseServerUrl"] ?? ""; }
        }

        private static string GetUrl(string url, bool useServerBase)
        {
            if (!useServerBase)
            {
                return url;
            }
            string baseUrl = BaseServerUrl;
            if (NeedChangeHttp && baseUrl.StartsWith("https://"))
            {
                baseUrl = "http://" + baseUrl.Substring("https://".Length);
            }
            return baseUrl.TrimEnd('/') + "/" + url.TrimStart('/');
        }

        private static HttpWebResponse Send(Func<HttpWebResponse> send)
        {
            try
            {
                return send();
            }
            catch (WebException e)
            {
                // HTTP error statuses raise a WebException that carries the server's response, so
                // the caller still gets it. Timeouts and connection failures carry no response, so
                // the result is null.
                return e.Response as HttpWebResponse;
            }
            catch (Exception e)
            {
                // Any other failure, such as a malformed URL, is logged and reported as null.
                Utils.Logger.Log("HttpHelper", e.Message);
                return null;
            }
        }

        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, object> parameters)
        {
            return CreatePostHttpResponse(url, parameters, 0, "", true);
        }

        /// <summary>
        /// Form-urlencoded POST; a timeout of 0 means 30 s.
        /// </summary>
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, object> parameters, int timeout, string userAgent, bool useServerBase)
        {
            return Send(() => WebHttpHelper.CreatePostHttpResponse(GetUrl(url, useServerBase), parameters, timeout, userAgent));
        }

        public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent, bool useServerBase)
        {
            return Send(() => WebHttpHelper.CreateGetHttpResponse(GetUrl(url, useServerBase), timeout, userAgent));
        }

        /// <summary>
        /// multipart/form-data POST: each item is a text field, or a file when it has FileContent.
        /// </summary>
        public static HttpWebResponse CreatePostFormHttpResponse(string url, List<FormItemModel> items, CookieContainer cookies, int timeout, bool useServerBase)
        {
            // The boundary comes from the current clock ticks in hex and is not checked against
            // the field contents.
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            MemoryStream body = new MemoryStream();
            Action<string> write = text =>
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                body.Write(bytes, 0, bytes.Length);
            };
            foreach (FormItemModel item in items)
            {
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + item.Key + "\"");
                if (item.FileContent != null)
                {
                    write("; filename=\"" + item.FileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    // The stream is copied from its current position. It is neither rewound nor
                    // disposed, so the caller keeps ownership of it.
                    item.FileContent.CopyTo(body);
                }
                else
                {
                    // A null Value concatenates as an empty field.
                    write("\r\n\r\n" + item.Value);
                }
                write("\r\n");
            }
            // The final boundary with trailing dashes ends the body. The server needs it to find
            // where the last part stops.
            write("--" + boundary + "--\r\n");
            // The whole body is buffered in memory, so large files are held entirely in RAM before
            // sending.
            return Send(() => Post(GetUrl(url, useServerBase), "multipart/form-data; boundary=" + boundary, body.ToArray(), timeout, "", cookies, null));
        }

        /// <summary>
        /// SOAP 1.1 call of soapMethod with the parameters as its child elements.
        /// </summary>
        public static HttpWebResponse CreateSoapHttpResponse(string url, IDictionary<string, object> parameters, int timeout, string userAgent, string soapMethod, bool useServerBase)
        {
            const string ns = "http://tempuri.org/";
            StringBuilder envelope = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>");
            envelope.Append("<" + soapMethod + " xmlns=\"" + ns + "\">");
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> pair in parameters)
                {
                    // Values are XML-escaped, but keys and soapMethod are inserted as written and
                    // must already be valid element names.
                    envelope.Append("<" + pair.Key + ">" + SecurityElement.Escape(pair.Value == null ? "" : pair.Value.ToString()) + "</" + pair.Key + ">");
                }
            }
            envelope.Append("</" + soapMethod + "></soap:Body></soap:Envelope>");
            return Send(() => Post(GetUrl(url, useServerBase), "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(envelope.ToString()), timeout, userAgent, null, ns + soapMethod));
        }

        private static HttpWebResponse Post(string url, string contentType, byte[] body, int timeout, string userAgent, CookieContainer cookies, string soapAction)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType;
            // A timeout of 0 becomes 30000 ms; any other value is used as given, in milliseconds.
            request.Timeout = timeout == 0 ? 30000 : timeout;
            request.CookieContainer = cookies;
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            if (soapAction != null)
            {
                request.Headers["SOAPAction"] = "\"" + soapAction + "\"";
            }
            // The request stream is closed before GetResponse is called, which completes the
            // upload.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // A non-success status throws a WebException here, and Send turns it back into the
            // response.
            return (HttpWebResponse)request.GetResponse();
        }

        public static string GetResponseString(HttpWebResponse response)
        {
            return GetPostResponseString(response, null);
        }

        /// <summary>
        /// The body as text, UTF-8 unless encoding is given.
        /// </summary>
        public static string GetPostResponseString(HttpWebResponse response, Encoding encoding)
        {
            // Disposing the reader also closes the response stream. A null response, as Send can
            // return, throws here.
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// One field of a multipart form: Key with Value, or a file (FileName, FileContent).
    /// </summary>
    public class FormItemModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string FileName { get; set; }
        public Stream FileContent { get; set; }
    }
}

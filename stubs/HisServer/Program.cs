// Stand-in for the hospital system that ExternalViewBLL exchanges data with through the "api"
// target (HTTP GET/POST with JSON replies, multipart report upload), the SOAP GetPatientInfo call
// (obneza) and the "webservice" target (a WSDL web service); the real system cannot be had. It
// holds apply sheets and patients read from a JSON file ({"apply": [rows], "patients": [rows]},
// fields in snake_case) and keeps the reports it is sent in memory. Routes: /apply (GET or POST:
// the apply sheets whose fields equal the query's values), /report (multipart POST: keeps the
// query, fields and file), /cancel (removes the reports sent with the same query), /soap
// (GetPatientInfo: the patients the sent number belongs to, as plain XML) and any path ending in
// .asmx (GET: its WSDL; POST: the web service call, see CallWebService). JSON replies are
// {"code": 1 on success or 0, "message", "data"}. It binds to 127.0.0.1 on the port given on its
// command line, then the data file (his-data.json is an example).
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
                    else if (path.EndsWith(".asmx"))
                    {
                        contentType = "text/xml; charset=utf-8";
                        reply = request.HttpMethod == "GET" ? Wsdl(request.Url) : CallWebService(Encoding.UTF8.GetString(body));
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

        private const string WebServiceNamespace = "urn:his";

        /// <summary>
        /// The operation the WSDL describes (the config's interface-func-name).
        /// </summary>
        public const string WebServiceOperation = "HisInterface";

        /// <summary>
        /// The WSDL of the web service at url: the service is named as the path's last segment before
        /// its first '.', with one document/literal operation taking the strings pwd, funType and inXml
        /// and returning a string.
        /// </summary>
        private static string Wsdl(Uri url)
        {
            return string.Format(@"<wsdl:definitions targetNamespace=""{0}"" xmlns:tns=""{0}"" xmlns:wsdl=""http://schemas.xmlsoap.org/wsdl/""
    xmlns:soap=""http://schemas.xmlsoap.org/wsdl/soap/"" xmlns:s=""http://www.w3.org/2001/XMLSchema"">
  <wsdl:types><s:schema elementFormDefault=""qualified"" targetNamespace=""{0}"">
    <s:element name=""{1}""><s:complexType><s:sequence><s:element minOccurs=""0"" name=""pwd"" type=""s:string"" />
      <s:element minOccurs=""0"" name=""funType"" type=""s:string"" /><s:element minOccurs=""0"" name=""inXml"" type=""s:string"" />
    </s:sequence></s:complexType></s:element>
    <s:element name=""{1}Response""><s:complexType><s:sequence><s:element minOccurs=""0"" name=""{1}Result"" type=""s:string"" />
    </s:sequence></s:complexType></s:element>
  </s:schema></wsdl:types>
  <wsdl:message name=""In""><wsdl:part name=""parameters"" element=""tns:{1}"" /></wsdl:message>
  <wsdl:message name=""Out""><wsdl:part name=""parameters"" element=""tns:{1}Response"" /></wsdl:message>
  <wsdl:portType name=""{2}Soap""><wsdl:operation name=""{1}""><wsdl:input message=""tns:In"" /><wsdl:output message=""tns:Out"" />
  </wsdl:operation></wsdl:portType>
  <wsdl:binding name=""{2}Soap"" type=""tns:{2}Soap""><soap:binding transport=""http://schemas.xmlsoap.org/soap/http"" />
    <wsdl:operation name=""{1}""><soap:operation soapAction=""{0}/{1}"" style=""document"" />
      <wsdl:input><soap:body use=""literal"" /></wsdl:input><wsdl:output><soap:body use=""literal"" /></wsdl:output>
  </wsdl:operation></wsdl:binding>
  <wsdl:service name=""{2}""><wsdl:port name=""{2}Soap"" binding=""tns:{2}Soap""><soap:address location=""{3}"" /></wsdl:port>
  </wsdl:service>
</wsdl:definitions>", WebServiceNamespace, WebServiceOperation, url.Segments.Last().Split('.')[0], url.GetLeftPart(UriPartial.Path));
        }

        /// <summary>
        /// Answers a call of the web service operation. The call's inXml names what is asked:
        /// LoadInspectionSheets (the apply sheets with its applySheetId, each field as a PascalCase
        /// element), UploadInspectionSheet (keeps the report as /report does) and
        /// CancelInspectionSheet (removes the reports of its applySheetId). The answer is
        /// &lt;response&gt;&lt;result&gt; with code (1 on success or 0), message and data.
        /// </summary>
        private static string CallWebService(string envelope)
        {
            XElement call = XDocument.Parse(envelope).Descendants().First(e => e.Name.LocalName == WebServiceOperation);
            XElement inXml = XElement.Parse(call.Elements().First(e => e.Name.LocalName == "inXml").Value);
            string applySheetId = (string)inXml.Element("applySheetId");
            int code = 1;
            string message = "";
            XElement data = new XElement("data");
            if (inXml.Name == "LoadInspectionSheets")
            {
                data.Add(new XElement("records", Matching(Data["apply"], new NameValueCollection { { "apply_sheet_id", applySheetId } })
                    .Select(row => new XElement("record", row.Properties().Select(field => new XElement(
                        string.Concat(field.Name.Split('_').Select(word => char.ToUpper(word[0]) + word.Substring(1))),
                        field.Value.Type == JTokenType.Date ? ((DateTime)field.Value).ToString("s") : (string)field.Value))))));
            }
            else if (inXml.Name == "UploadInspectionSheet")
            {
                applySheetId = (string)inXml.Element("inspectionSheetInfo").Descendants("ApplySheetId").FirstOrDefault();
                JObject fields = new JObject(inXml.Elements().Where(e => e.Name != "fileByteStr").Select(e => new JProperty(e.Name.LocalName, e.HasElements ? e.ToString() : e.Value)));
                string base64 = (string)inXml.Element("fileByteStr");
                Reports.Add(new JObject { { "query", new JObject { { "apply_sheet_id", applySheetId } } }, { "fields", fields },
                    { "file", new JObject { { "name", (string)inXml.Element("fileName") }, { "base64", base64 } } } });
                Console.WriteLine("UploadInspectionSheet " + applySheetId + ": " + string.Join(" ", inXml.Descendants("Detected")
                    .Select(d => (string)d.Element("Parameter") + "=" + (string)d.Element("BestValue"))) + "; file " + (string)inXml.Element("fileName")
                    + " (" + Convert.FromBase64String(base64).Length + " bytes)");
                data.Add(new XElement("report_id", Reports.Count));
            }
            else if (Reports.RemoveAll(report => (string)report["query"]["apply_sheet_id"] == applySheetId) == 0)
            {
                code = 0;
                message = "no report for this apply sheet";
            }
            string answer = new XElement("response", new XElement("result", new XElement("code", code), new XElement("message", message), data)).ToString(SaveOptions.DisableFormatting);
            XNamespace soapEnvelope = "http://schemas.xmlsoap.org/soap/envelope/", tns = WebServiceNamespace;
            return new XElement(soapEnvelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soapEnvelope), new XElement(soapEnvelope + "Body",
                new XElement(tns + (WebServiceOperation + "Response"), new XElement(tns + (WebServiceOperation + "Result"), answer)))).ToString();
        }

        /// <summary>
        /// Answers a SOAP GetPatientInfo call with a patients element holding one patient element
        /// per patient the sent number (applySheetId) belongs to: the patient with that patient_id,
        /// or the patient of an apply sheet with that number; each field as a child element.
        /// </summary>
        private static string GetPatientInfo(string envelope)
        {
            XElement call = XDocument.Parse(envelope).Descendants().First(element => element.Name.LocalName == "GetPatientInfo");
            string number = call.Elements().Where(parameter => parameter.Name.LocalName == "applySheetId").Select(parameter => parameter.Value).FirstOrDefault();
            HashSet<string> patientIds = new HashSet<string>(Data["apply"].Children<JObject>()
                .Where(row => (string)row["apply_sheet_id"] == number).Select(row => (string)row["patient_id"])) { number };
            XElement patients = new XElement("patients", Data["patients"].Children<JObject>().Where(row => patientIds.Contains((string)row["patient_id"]))
                .Select(row => new XElement("patient", row.Properties().Select(field => new XElement(field.Name, (string)field.Value)))));
            return patients.ToString();
        }
    }
}

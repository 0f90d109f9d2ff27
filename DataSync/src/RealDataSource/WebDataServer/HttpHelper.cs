/*
 * Sends GET and form-encoded POST requests with HttpWebRequest and reads JSON replies. Every
 * request shares one static cookie container, so cookies set by any response go out with every
 * later request from the process. The POST path encodes the parameters into the body, logs
 * failures and returns null. GetResponse accepts that null and returns null, so the two can be
 * chained with one null check at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Security;

namespace DataSync.RealDataSource.WebDataServer
{
    public class HttpHelper
    {
        /// <summary>
        /// Static and shared by all threads and calls; it is the only state this class keeps.
        /// </summary>
        private static System.Net.CookieContainer cookie = new System.Net.CookieContainer();

        /// <summary>  
        /// 创建请求：GET
        /// </summary>  
        /// <param name="url">请求地址</param>   
        /// <param name="timeout">请求超时：默认30秒</param>  
        /// <param name="userAgent">启动名称</param>  
        /// <returns></returns>  
        public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent)
        {
            HttpWebRequest request = null;
            request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            // Zero means the default of 30000 ms; any other value is used as given.
            if (timeout == 0)
            {
                timeout = 30000;
            }
            request.Timeout = timeout;
            request.CookieContainer = cookie;
            // Nothing is caught here, unlike the POST method, so network and HTTP errors reach the
            // caller as exceptions.
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>  
        /// 创建请求：POST  
        /// </summary>  
        /// <param name="url">请求地址</param>  
        /// <param name="parameters">请求参数</param>  
        /// <param name="timeout">请求超时：默认30秒</param>  
        /// <param name="userAgent">启动名称</param>  
        /// <returns></returns>  
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, object> parameters, int timeout, string userAgent)
        {
            Console.WriteLine("post url = " + url);
            HttpWebRequest request = null;
            request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            if (timeout == 0)
            {
                timeout = 30000;
            }
            request.Timeout = timeout;
            request.CookieContainer = cookie;
            request.AllowAutoRedirect = true;

            // With no parameters no body is written and the request is sent without content.
            if ((parameters != null) && (parameters.Count != 0))
            {
                string keyValue = "";
                try
                {
                    StringBuilder buffer = new StringBuilder();
                    bool begin = true;
                    foreach (string key in parameters.Keys)
                    {
                        keyValue = "";
                        // Parameters with null values are left out entirely, together with their
                        // separator.
                        if (parameters[key] != null)
                        {
                            keyValue = parameters[key].ToString();
                            // The & goes before every written pair but the first, so skipped nulls
                            // leave no empty pairs.
                            if (!begin)
                            {
                                buffer.Append("&");
                            }
                            // Long values are escaped in pieces of at most 10000 characters, and
                            // the pieces are joined. Escaping works character by character, so the
                            // result equals escaping the whole value. A 25000-character value is
                            // escaped as 10000, 10000 and 5000.
                            int len = 10000;
                            if (keyValue.Length > len)
                            {
                                string valueStr = "";
                                int beginIdx = 0;
                                while (keyValue.Length - beginIdx > 0)
                                {
                                    int getLen = keyValue.Length - beginIdx;
                                    if (getLen > len)
                                    {
                                        getLen = len;
                                        // A piece must not end on the first half of a surrogate
                                        // pair, which cannot be escaped alone. The piece is
                                        // shortened by one, so the whole pair goes into the next
                                        // piece, giving for example 9999 and then the rest.
                                        if (Char.IsHighSurrogate(keyValue[beginIdx + getLen - 1]))
                                        {
                                            getLen--;
                                        }
                                    }
                                    valueStr += Uri.EscapeDataString(keyValue.Substring(beginIdx, getLen));
                                    beginIdx += getLen;
                                }
                                keyValue = valueStr;
                            }
                            else
                            {
                                keyValue = Uri.EscapeDataString(keyValue);
                            }
                            // Keys are written without escaping, so they must already be URL-safe.
                            buffer.AppendFormat("{0}={1}", key, keyValue);
                            begin = false;
                        }
                    }

                    // Escaped values are plain ASCII, and keys are encoded as UTF-8.
                    byte[] data = Encoding.UTF8.GetBytes(buffer.ToString());
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                        stream.Close();
                    }
                }
                catch (UriFormatException e)
                {
                    // A failure while encoding or writing the body is logged, with the value being
                    // escaped for URI errors, and null is returned without sending.
                    Console.WriteLine("build body failed: " + e.Message);
                    Utils.Logger.Log("HttpHelper", e.Message);
                    Utils.Logger.Log("HttpHelper", e.StackTrace);
                    Utils.Logger.Log("HttpHelper", "key value: " + keyValue);
                    return null;
                }
                catch(Exception e)
                {
                    Console.WriteLine("build body failed: " + e.Message);
                    Utils.Logger.Log("HttpHelper", e.Message);
                    Utils.Logger.Log("HttpHelper", e.StackTrace);
                    return null;
                }
            }
            try
            {
                // HttpWebRequest throws for error status codes as well as network failures, and
                // both end in a logged null.
                var res = request.GetResponse() as HttpWebResponse;
                return res;
            }
            catch (Exception e)
            {
                Console.WriteLine("eee = " + e.Message);
                Utils.Logger.Log("HttpHelper", e.Message);
                Utils.Logger.Log("HttpHelper", e.StackTrace);
            }
            return null;
        }

        public static JObject GetResponse(HttpWebResponse webresponse)
        {
            if (webresponse == null)
            {
                return null;
            }

            // The body is read whole as UTF-8 and must be a JSON object. JObject.Parse throws for
            // arrays or invalid JSON, and that exception is not caught.
            using (Stream stream = webresponse.GetResponseStream())
            {
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                string result = sr.ReadToEnd();
                Console.WriteLine("response = " + result);
                JObject obj = JObject.Parse(result);
                return obj;
            }
        }


        /// <summary>
        /// Accepts a server certificate only when there are no SSL policy errors; its signature
        /// fits RemoteCertificateValidationCallback.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (errors == System.Net.Security.SslPolicyErrors.None)
                return true;
            return false;
        }
    }
}

/*
 * Calls a SOAP web service method by name without a pre-built proxy. The three-argument overload
 * passes a null class name, so the class is taken from the URL. The main overload reads the
 * service description, turns it into a CodeDOM namespace, compiles that into an in-memory
 * assembly, then creates the proxy class and calls the named method with arguments matched from
 * the dictionary. The WebClient is disposed in the finally block however the call ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web.Services.Description;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace BasicModule.Http
{
    public class WebServiceHelper
    {
        public static object CreateWebServiceResponse(string url, string methodname, Dictionary<string, object> parames)
        {
            return CreateWebServiceResponse(url, null, methodname, parames);
        }

        /// <summary>
        /// Downloads the WSDL, generates a proxy in memory, compiles it, and invokes the method by
        /// reflection. This work is repeated on every call. Any failure, or an unknown method,
        /// returns null.
        /// </summary>
        public static object CreateWebServiceResponse(string url, string classname, string methodname, Dictionary<string, object> parames)
        {
            string nameSpace = "ServiceBase.WebService.DynamicWebLoad";

            // With no class name given, the last URL segment before its first '.' is used. For
            // example, ".../Svc.asmx" gives "Svc".
            if (classname == null || classname == "")
            {
                classname = GetClassName(url);
            }

            WebClient web = new WebClient();
            web.Encoding = Encoding.UTF8;

            // Adds "?WSDL" unless it is already present. The check ignores case.
            if (!url.ToUpper().EndsWith("?WSDL"))
            {
                url += "?WSDL";
            }

            try
            {
                ServiceDescription sd;
                // The stream is closed as soon as the description has been parsed, before any code
                // generation starts.
                using (Stream stream = web.OpenRead(url))
                {
                    sd = ServiceDescription.Read(stream);
                }
                ServiceDescriptionImporter importer = new ServiceDescriptionImporter();
                importer.AddServiceDescription(sd, "", "");

                CodeNamespace cn = new CodeNamespace(nameSpace);
                CodeCompileUnit ccu = new CodeCompileUnit();
                ccu.Namespaces.Add(cn);

                // Fills cn with the generated proxy classes for the services in the description,
                // and ccu carries them to the compiler.
                importer.Import(cn, ccu);

                CSharpCodeProvider csc = new CSharpCodeProvider();
                ICodeCompiler icc = csc.CreateCompiler();

                CompilerParameters cp = new CompilerParameters();
                cp.GenerateExecutable = false;
                cp.GenerateInMemory = true;

                // These are the assemblies that the generated proxy code compiles against.
                cp.ReferencedAssemblies.Add("System.dll");
                cp.ReferencedAssemblies.Add("System.Xml.dll");
                cp.ReferencedAssemblies.Add("System.Web.Services.dll");
                cp.ReferencedAssemblies.Add("System.Data.dll");


                CompilerResults cr = icc.CompileAssemblyFromDom(cp, ccu);

                // Compiler errors are printed to the console, one per line, and the caller gets
                // only null.
                if (cr.Errors.HasErrors)
                {
                    System.Text.StringBuilder sb = new StringBuilder();
                    foreach (CompilerError error in cr.Errors)
                    {
                        sb.Append(error.ToString());
                        sb.Append(Environment.NewLine);
                    }
                    Console.WriteLine(sb.ToString());
                    return null;
                }

                Assembly assembly = cr.CompiledAssembly;
                // The class name is matched without regard to case. A missing class throws here,
                // and the catch block turns that into null.
                Type t = assembly.GetType(nameSpace + "." + classname, true, true);
                object obj = Activator.CreateInstance(t);

                // The method is looked up by exact public name. When no method matches, control
                // falls through to the final return null.
                MethodInfo mi = t.GetMethod(methodname);

                if (mi != null)
                {
                    ParameterInfo[] ps = mi.GetParameters();

                    object[] os = new object[ps.Length];

                    // Arguments are bound by parameter name. A missing name gets "", which only
                    // suits string parameters.
                    for (int i = 0; i < ps.Length; i++)
                    {
                        ParameterInfo p = ps[i];

                        if (parames.Keys.Contains(p.Name))
                        {
                            os[i] = parames[p.Name];
                        }
                        else
                        {
                            os[i] = "";
                        }
                    }

                    // Returns the proxy's result as a plain object. If the service call throws,
                    // the catch block returns null.
                    object o = mi.Invoke(obj, os);

                    return o;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                web.Dispose();
            }

            return null;
        }

        private static string GetClassName(string url)
        {
            // Takes the text after the last '/'. A URL ending in '/' therefore gives an empty
            // class name.
            string[] ss = url.Split('/');
            String[] ss2 = ss[ss.Length - 1].Split('.');
            return ss2[0];
        }
    }
}

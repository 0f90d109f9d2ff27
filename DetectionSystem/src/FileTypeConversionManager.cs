using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem
{
    /// <summary>
    /// Turns a report page into a PDF and a PDF into a JPG. No managed HTML engine is at hand, so the
    /// work goes to the packaged tools wkhtmltopdf and pdftoppm (poppler-utils), found on the PATH.
    /// </summary>
    public class FileTypeConversionManager
    {
        private static FileTypeConversionManager _instance = null;

        public static FileTypeConversionManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new FileTypeConversionManager();
            }
            return _instance;
        }

        /// <summary>
        /// Asks where to save, offering fileName.pdf, and writes the page there as a PDF. False when
        /// the user cancels or the conversion fails.
        /// </summary>
        public bool SavePdfToLocal(string fileName, string htmlFile)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.DefaultExt = ".pdf";
                saveDialog.Filter = "PDF|*.pdf";
                saveDialog.FileName = fileName + ".pdf";
                if (saveDialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                return HtmlConvertToPdf(htmlFile, saveDialog.FileName);
            }
        }

        /// <summary>
        /// Prints the page to a PDF. The page's scripts run and its images load from beside it.
        /// </summary>
        public bool HtmlConvertToPdf(string html, string pdf)
        {
            string err;
            return Run("wkhtmltopdf", "--enable-local-file-access --load-error-handling ignore --load-media-error-handling ignore -q " + Quote(html) + " " + Quote(pdf), out err) && File.Exists(pdf);
        }

        /// <summary>
        /// Writes the first page of the PDF as a .jpg file at 72 dpi times zoom. err is empty on success.
        /// </summary>
        public void PdfToJpg(string pdf, string jpg, out string err, int zoom)
        {
            // pdftoppm adds ".jpg" to the name it is given.
            string root = jpg.Substring(0, jpg.Length - Path.GetExtension(jpg).Length);
            Run("pdftoppm", "-jpeg -singlefile -r " + (72 * zoom) + " " + Quote(pdf) + " " + Quote(root), out err);
        }

        /// <summary>
        /// Opens the page in the host's browser, which shows and prints it: Mono's WebBrowser has no engine.
        /// </summary>
        public void OpenInBrowser(string htmlFile)
        {
            string err;
            Run("xdg-open", Quote(htmlFile), out err);
        }

        /// <summary>
        /// The path as the tool takes it: the program's paths may hold '\', which only the
        /// program's own file calls map under Mono.
        /// </summary>
        private static string Quote(string path)
        {
            return "\"" + path.Replace('\\', Path.DirectorySeparatorChar) + "\"";
        }

        /// <summary>Runs the tool and waits for it; err holds its message when it fails.</summary>
        private static bool Run(string tool, string arguments, out string err)
        {
            err = "";
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(tool, arguments);
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardError = true;
                using (Process process = Process.Start(info))
                {
                    string output = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        err = tool + " " + process.ExitCode + ": " + output;
                    }
                }
            }
            catch (Win32Exception e)
            {
                err = tool + ": " + e.Message;
            }
            if (err != "")
            {
                ToolManager.WriteLog(err);
            }
            return err == "";
        }
    }
}

/*
 * Checks report output for the FVC sheet that FvcSheet builds. WebHtmlManager fills and writes the
 * HTML report page, which is read back through GetHtmlFileName. FileTypeConversionManager then
 * turns that page into a PDF and the PDF's first page into a JPG. Each test builds its own sheet
 * and generates the page again before reading it, so the tests do not depend on one another's
 * output.
 */
using System.Collections.Generic;
using System.IO;
using BasicModule;
using BasicModule.Investigation.Model;
using Xunit;

namespace DetectionSystem.Tests
{
    public class ReportTests
    {
        // An FVC sheet as the records list loads it: one selected trial, its best result, graded,
        // and the predicted values.
        private static InspectionSheetAPIModel FvcSheet()
        {
            // Volumes are held in hundredths of a litre, so 345 and 280 appear in the page as 3.45
            // and 2.80.
            FvcPfmRecordAPIModel trial = new FvcPfmRecordAPIModel { Fvc = "345", Fev1 = "280", IsSelect = 1, Time = "1700000000" };
            InspectionSheetAPIModel.InspectionItemAPIModel item = new InspectionSheetAPIModel.InspectionItemAPIModel
            {
                Type = 1,
                DeviceType = 1,
                FvcPfmRecordList = new List<FvcPfmRecordAPIModel> { trial },
                FvcInspectionResult = new InspectionSheetAPIModel.FvcInspectionResultAPIModel { BestFvc = 345, BestFev1 = 280, FvcQualityLevel = "A", Fev1QualityLevel = "A" }
            };
            return new InspectionSheetAPIModel
            {
                Id = "1", Name = "Test Patient", Sex = "0", Age = "40", Birth = "300000000", Height = "170", Weight = "65",
                InspectionTime = "1700000000", ReportTime = "1700000000", Institution = "Clinic",
                PredictedPfmRecord = new PredictedPfmAPIModel { Fvc = 400, Fev1 = 330, AlgorithmType = 1 },
                InspectionItemList = new List<InspectionSheetAPIModel.InspectionItemAPIModel> { item }
            };
        }

        // The page AlertHtmlReportForm shows, prints and exports: the template of the sheet's kind
        // under PageBasePath, filled, written as <template>1.html.
        [Fact]
        public void FvcReportPageHoldsTheTrialAndNoPlaceholder()
        {
            InspectionSheetAPIModel sheet = FvcSheet();
            Assert.True(WebHtmlManager.GetInstance().GenerateReportWebBrowser(sheet, null));
            string html = File.ReadAllText(WebHtmlManager.GetInstance().GetHtmlFileName(sheet));
            Assert.Contains("\"FVC\":\"3.45\"", html);
            Assert.Contains("\"FEV1\":\"2.80\"", html);
            Assert.Contains("Test Patient", html);
            // A $ followed by a letter would be a template placeholder that was never filled in.
            Assert.DoesNotMatch(@"\$[A-Za-z]", html);
        }

        // The predicted MVV and VC tidal volumes are stored in hundredths, like the other volumes.
        [Fact]
        public void PredictedTidalVolumesAreScaled()
        {
            InspectionSheetAPIModel sheet = FvcSheet();
            // 350 and 120 hundredths are expected to appear as 3.50 and 1.20 in the page data.
            sheet.PredictedPfmRecord.MvvVt = 350;
            sheet.PredictedPfmRecord.VcVt = 120;
            Assert.True(WebHtmlManager.GetInstance().GenerateReportWebBrowser(sheet, null));
            string html = File.ReadAllText(WebHtmlManager.GetInstance().GetHtmlFileName(sheet));
            Assert.Contains("\"MVVVT\":\"3.50\"", html);
            Assert.Contains("\"VCVT\":\"1.20\"", html);
        }

        // The exported files: the page as PDF through wkhtmltopdf, its first page as JPG through pdftoppm.
        [Fact]
        public void ReportPageBecomesPdfAndJpg()
        {
            InspectionSheetAPIModel sheet = FvcSheet();
            WebHtmlManager.GetInstance().GenerateReportWebBrowser(sheet, null);
            string pdf = Path.Combine(Path.GetTempPath(), "report-test.pdf");
            string jpg = Path.ChangeExtension(pdf, ".jpg");
            // Old outputs are deleted first so the checks below only see files written by this
            // run; File.Delete does nothing when a file is absent.
            File.Delete(pdf);
            File.Delete(jpg);
            Assert.True(FileTypeConversionManager.GetInstance().HtmlConvertToPdf(WebHtmlManager.GetInstance().GetHtmlFileName(sheet), pdf));
            // A PDF file begins with the text %PDF.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
            string err;
            FileTypeConversionManager.GetInstance().PdfToJpg(pdf, jpg, out err, 2);
            // An empty err means the conversion reported no error.
            Assert.Equal("", err);
            byte[] image = File.ReadAllBytes(jpg);
            // A JPEG file begins with the bytes FF D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { image[0], image[1] });
        }
    }
}

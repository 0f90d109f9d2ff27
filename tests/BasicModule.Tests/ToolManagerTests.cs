/*
 * Checks the ToolManager helpers against hand-worked values: Unix-second time stamps passed as
 * strings, ages from a birth stamp, semicolon-separated role lists, property-by-property copying
 * between a stored model and a string/double shaped one, AES, MD5 and config-name case conversion.
 * Each test stands alone, and stamps are built with ConvertToTimeStamp so the expected values
 * follow the same local-time rules as the code under test.
 */
using System;
using Model;
using Tool;
using Xunit;

namespace BasicModule.Tests
{
    public class ToolManagerTests
    {
        [Fact]
        public void TimeStampsCountSecondsSinceTheUnixEpochAsTheDevicesDo()
        {
            DateTime time = new DateTime(2024, 3, 5, 14, 30, 15);
            // DateTimeOffset on a DateTime of unspecified kind applies the machine's local offset,
            // so the expected stamp is local wall time in Unix seconds; the string round trips
            // below must undo exactly that.
            Assert.Equal(new DateTimeOffset(time).ToUnixTimeSeconds(), ToolManager.ConvertToTimeStamp(time));
            string stamp = ToolManager.ConvertToTimeStamp(time).ToString();
            Assert.Equal(time, ToolManager.ConvertToDateTime(stamp));
            Assert.Equal(time, stamp.ConvertToDateTime());
            // With 0 as the second argument, the day start of 14:30:15 on 5 March is that day's
            // midnight and the day end is 23:59:59 of the same day, not midnight of the next.
            Assert.Equal(new DateTime(2024, 3, 5), ToolManager.ConvertToDateTime(ToolManager.GetDayStartTimestamp(stamp, 0).ToString()));
            Assert.Equal(new DateTime(2024, 3, 5, 23, 59, 59), ToolManager.ConvertToDateTime(ToolManager.GetDayEndTimestamp(stamp, 0).ToString()));
        }

        [Fact]
        public void AgesCountWholeYearsAndTenthsUpToTheGivenDay()
        {
            string birth = ToolManager.ConvertToTimeStamp(new DateTime(2000, 6, 15)).ToString();
            Func<int, int, int, string> at = (y, m, d) => ToolManager.ConvertToTimeStamp(new DateTime(y, m, d)).ToString();
            // The birthday is 15 June: one day before it the age is still 23, and on the day it
            // becomes 24.
            Assert.Equal(23, ToolManager.GetAge(birth, at(2024, 6, 14)));
            Assert.Equal(24, ToolManager.GetAge(birth, at(2024, 6, 15)));
            // With only a birth stamp, a birth in 2030 gives 0 rather than a negative age.
            Assert.Equal(0, ToolManager.GetAge(at(2030, 1, 1)));
            // The result counts tenths of a year: from 15 June 2000 to 1 January 2024 is 23 years
            // and about half a year, asserted as 235.
            Assert.Equal(235, ToolManager.GetMoreAccurateAge(birth, at(2024, 1, 1)));
        }

        [Fact]
        public void RolesGrantTheOperationsTheyName()
        {
            // An empty role string allows the PDF report and passes PfmAdminAndOperator, yet it is
            // refused the custom template and fails OnlyPfmAdmin.
            Assert.True(ToolManager.CanOperate("", ToolManager.RoleOperate.OperateGeneratePdfReport));
            Assert.False(ToolManager.CanOperate("", ToolManager.RoleOperate.UseCustomReportTemplate1));
            Assert.True(ToolManager.PfmAdminAndOperator(""));
            Assert.False(ToolManager.OnlyPfmAdmin(""));

            // Each role name is followed by a semicolon, and CanOperate grants only the operations
            // that are listed.
            string roles = "PfmAdmin;CR5;";
            Assert.True(ToolManager.CanOperate(roles, ToolManager.RoleOperate.CR5));
            Assert.False(ToolManager.CanOperate(roles, ToolManager.RoleOperate.CR6));
            Assert.True(ToolManager.OnlyPfmAdmin(roles));
            // PfmAdminAndOperator needs both roles in the list, while OnlyPfmAdmin holds for an
            // admin without the operator role.
            Assert.False(ToolManager.PfmAdminAndOperator(roles));
            Assert.True(ToolManager.PfmAdminAndOperator("PfmOperator;PfmAdmin;"));
        }

        [Fact]
        public void ModelCopyConvertsBetweenStoredAndApiTypes()
        {
            InspectionSheet sheet = new InspectionSheet { Id = 7, Birth = 315504000, ReportTime = null, Height = "170" };
            InspectionSheetAPIModelLike api = new InspectionSheetAPIModelLike { ReportTime = "x" };
            // Values are matched by property name and converted: the int and long become strings,
            // the null overwrites the existing "x", and the string "170" is parsed into a double.
            ToolManager.ModelCopy(sheet, api);
            Assert.Equal("7", api.Id);
            Assert.Equal("315504000", api.Birth);
            Assert.Null(api.ReportTime);
            Assert.Equal(170.0, api.Height);

            // GetModel builds a new InspectionSheet and converts the other way, parsing the
            // strings into numbers and formatting 1.5 as "1.5".
            InspectionSheet back = ToolManager.GetModel<InspectionSheet, InspectionSheetAPIModelLike>(new InspectionSheetAPIModelLike { Id = "9", Birth = "12", Height = 1.5 });
            Assert.Equal(9, back.Id);
            Assert.Equal(12, back.Birth);
            Assert.Equal("1.5", back.Height);

            // On a newly built sheet the private GetAltered member yields false.
            Assert.Equal(false, ToolManager.GetPrivateMethod(sheet, "GetAltered"));
        }

        /// <summary>
        /// Has the same property names as InspectionSheet but only string and double types, so
        /// every copied value has to be converted.
        /// </summary>
        public class InspectionSheetAPIModelLike
        {
            public string Id { get; set; }
            public string Birth { get; set; }
            public string ReportTime { get; set; }
            public double Height { get; set; }
        }

        [Fact]
        public void AesRoundTripsOnlyWithTheSameKey()
        {
            string secret = ToolManager.AesEncrypt("admin, 1, 中文", "0123456789abcdef");
            // A trailing newline on the cipher text is tolerated and non-ASCII text survives the
            // round trip; a different 16-character key makes decryption throw.
            Assert.Equal("admin, 1, 中文", ToolManager.AesDecrypt(secret + Environment.NewLine, "0123456789abcdef"));
            Assert.ThrowsAny<Exception>(() => ToolManager.AesDecrypt(secret, "fedcba9876543210"));
            // The digest is expected as 32 lowercase hex digits.
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", ToolManager.MD5("123456"));
        }

        [Fact]
        public void ConfigNamesMapToPropertyNamesAndBack()
        {
            // Names split by hyphens or underscores become PascalCase property names;
            // GetAppendColumnName reverses this, lowercasing each word and joining the words with
            // the given separator, or with an underscore by default.
            Assert.Equal("InputInterface", ToolManager.GetAttributesName("input-interface"));
            Assert.Equal("BestFev1", ToolManager.GetAttributesName("best_fev1", 0));
            Assert.Equal("db-host", ToolManager.GetAppendColumnName("DbHost", "-"));
            Assert.Equal("report_file_name", ToolManager.GetAppendColumnName("ReportFileName"));
        }
    }
}

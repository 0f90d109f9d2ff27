/*
 * Moves tabular data between Excel workbooks and DataSets through NPOI, using the binary HSSF
 * format for paths ending in .xls and XSSF for every other path. Import turns each sheet into a
 * DataTable whose columns come from one header row. VerificationImportFile builds on that import:
 * it checks a patient sheet against nine expected headers, turns each valid row into a
 * PatientAPIModel and records one message per row. The two export methods write every DataTable of
 * a DataSet as text cells. One writes into a new workbook with a shaded header row; the other
 * writes into the matching sheets of an existing template file and then overwrites that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using BasicModule.Patient;
using BasicModule.Patient.Model;

namespace DetectionSystem
{
    /// <summary>
    /// 导入导出处理类
    /// </summary>
    public class ImportDataTool
    {
        /// <summary>
        /// 校验导入的患者文件，返回可导入的患者列表
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="importDetail">导入明细（每行校验结果）</param>
        /// <param name="successCount">可导入数量</param>
        /// <param name="errorCount">错误数量</param>
        /// <param name="totalCount">总数量</param>
        /// <returns>校验失败返回空，否则返回可导入的患者列表</returns>
        public static List<PatientAPIModel> VerificationImportFile(string filePath, out string importDetail, out int successCount, out int errorCount, out int totalCount)
        {
            // All outputs are reset first, so a missing file, a failed read or a header mismatch
            // returns null with every count at zero; only the over-limit case sets totalCount.
            importDetail = "";
            successCount = errorCount = totalCount = 0;
            if (!File.Exists(filePath))
                return null;

            var detail = "";
            string errorMsg;
            var rowNumber = 1; //Excel中的行号（标题行为第1行）
            // Header row index 0 makes the first sheet row the column names. Read exceptions are
            // caught inside and come back as a message with a null DataSet.
            var dataSet = ImportFromExcel(filePath, 0, out errorMsg);
            // The read error is kept only for the early null return below; a successful run
            // replaces importDetail with the per-row detail at the end.
            if (!string.IsNullOrEmpty(errorMsg))
                importDetail = errorMsg;
            if (dataSet == null || dataSet.Tables.Count == 0)
                return null;

            var table = dataSet.Tables[0];
            //校验表头
            var headers = new string[]
            {
                ResourceCulture.GetString("imporPatientPatientIdTitle"),
                ResourceCulture.GetString("editPatientFirstNameFormTitle"),
                ResourceCulture.GetString("editPatientSecondNameFormTitle"),
                ResourceCulture.GetString("imporPatientNameSexTitle"),
                ResourceCulture.GetString("imporPatientBirthTitle"),
                ResourceCulture.GetString("imporPatientHeightTitle"),
                ResourceCulture.GetString("imporPatientWeightTitle"),
                ResourceCulture.GetString("imporPatientPhoneTitle"),
                ResourceCulture.GetString("imporPatientEthnicityTitle")
            };
            // The header check is exact: nine columns, in this order, each name equal
            // (case-sensitive) to the text ResourceCulture returns for its key. Passing it also
            // guarantees that items[0] to items[8] below are in range.
            if (headers.Length != table.Columns.Count)
            {
                importDetail = ResourceCulture.GetString("imporPatientFormErrorTitle");
                return null;
            }
            for (var i = 0; i < table.Columns.Count; i++)
            {
                if (table.Columns[i].ColumnName != headers[i])
                {
                    importDetail = ResourceCulture.GetString("imporPatientFormErrorTitle");
                    return null;
                }
            }
            //一次最多导入1000条
            if (table.Rows.Count > 1000)
            {
                // Exactly 1000 data rows are accepted and 1001 are rejected; no row is checked in
                // that case.
                totalCount = table.Rows.Count;
                importDetail = ResourceCulture.GetString("imporPatientMax1000Title");
                return null;
            }

            var result = new List<PatientAPIModel>();
            // The checks run in column order, and the first failing check appends its message and
            // skips to the next row. Each row therefore adds exactly one line to detail, either an
            // error or the can-import message.
            for (var i = 0; i < table.Rows.Count; i++)
            {
                var items = table.Rows[i].ItemArray;
                // The first data row is reported as row 2. Numbers follow the DataTable's rows, so
                // sheet rows dropped while reading take no number.
                rowNumber++;
                var patient = new PatientAPIModel();

                //患者编号
                if (items[0] == null || string.IsNullOrEmpty(items[0].ToString()) || items[0].ToString().Length > 20)
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientPatientIdErrorTitle");
                    continue;
                }
                patient.IdCard = items[0].ToString();

                //名
                if (items[1] != null && items[1].ToString().Length > 20)
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientFirstErrorTitle");
                    continue;
                }
                patient.FirstName = items[1].ToString();

                //姓
                if (items[2] != null && items[2].ToString().Length > 20)
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientSecondErrorTitle");
                    continue;
                }
                patient.SecondName = items[2].ToString();

                //性别
                var maleTitle = ResourceCulture.GetString("editPatientFormMaleTitle").ToLower();
                var femaleTitle = ResourceCulture.GetString("editPatientFormFemaleTitle").ToLower();
                var sexes = new string[] { maleTitle, femaleTitle };
                if (items[3] == null || string.IsNullOrEmpty(items[3].ToString()) || !sexes.Contains(items[3].ToString().ToLower()))
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientSexErrorTitle");
                    continue;
                }
                // The female title becomes "1" and the male title becomes "0"; no other value can
                // reach this line.
                patient.Sex = items[3].ToString().ToLower() == femaleTitle ? "1" : "0";

                //出生日期（年/月/日）
                if (items[4] == null || string.IsNullOrEmpty(items[4].ToString()))
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientBirthErrorTitle");
                    continue;
                }
                // The date text must be year/month/day with integer parts, for example "1985/3/7".
                // "1985-03-07" splits into a single part and is rejected.
                var birthParts = items[4].ToString().Split('/');
                int year, month, day;
                if (birthParts.Length != 3 || !int.TryParse(birthParts[0], out year) || !int.TryParse(birthParts[1], out month) || !int.TryParse(birthParts[2], out day))
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientBirthErrorTitle");
                    continue;
                }
                DateTime parsedBirth;
                // The parse rejects impossible dates such as 2001/2/30. The DateTime constructor
                // below is only reached with valid parts, so it cannot throw.
                if (!DateTime.TryParse(year + "-" + month + "-" + day, out parsedBirth))
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientBirthErrorTitle");
                    continue;
                }
                // Birth is stored as whole seconds since the Unix epoch in local time (1970-01-01
                // 08:00 in UTC+8); ticks are 100 ns, hence the division by 10^7. Earlier births
                // give negative values.
                var epoch = new DateTime(1970, 1, 1).ToLocalTime();
                var birthday = new DateTime(year, month, day, 0, 0, 0);
                // Worked example with a local offset of UTC+8: a birth of 1970/1/2 gives
                // 1970-01-02 00:00 minus 1970-01-01 08:00, which is 16 hours, so Birth is "57600".
                patient.Birth = ((birthday.Ticks - epoch.Ticks) / 10000000L).ToString();

                //身高
                int number;
                // Height is optional. If present it must parse as an int from 0 to 999: "175"
                // passes, while "175.5", "-1" and "1000" reject the row.
                if (items[5] != null && !string.IsNullOrEmpty(items[5].ToString()))
                {
                    if (!int.TryParse(items[5].ToString(), out number) || number > 999 || number < 0)
                    {
                        detail = AppendRowMessage(detail, rowNumber, "imporPatientHeightErrorTitle");
                        continue;
                    }
                }
                // The original cell text is stored, not the parsed number; a blank (DBNull) cell
                // gives "".
                patient.Height = items[5] == null ? "" : items[5].ToString();

                //体重
                if (items[6] != null && !string.IsNullOrEmpty(items[6].ToString()))
                {
                    if (!int.TryParse(items[6].ToString(), out number) || number > 999 || number < 0)
                    {
                        detail = AppendRowMessage(detail, rowNumber, "imporPatientWeigthErrorTitle");
                        continue;
                    }
                }
                patient.Weight = items[6] == null ? "" : items[6].ToString();

                //电话
                if (items[7] != null && items[7].ToString().Length > 20)
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientPhoneErrorTitle");
                    continue;
                }

                //种族
                var ethnicities = new List<string>
                {
                    ResourceCulture.GetString("caucasiansTsm"),
                    ResourceCulture.GetString("afrAmTsm"),
                    ResourceCulture.GetString("nEastAsiaTsm"),
                    ResourceCulture.GetString("sEastAsiaTsm"),
                    ResourceCulture.GetString("othermixedTsm")
                };
                // The match is exact and case-sensitive against five texts from ResourceCulture.
                if (items[8] == null || string.IsNullOrEmpty(items[8].ToString()) || ethnicities.IndexOf(items[8].ToString()) < 0)
                {
                    detail = AppendRowMessage(detail, rowNumber, "imporPatientSecondEthnicityTitle");
                    continue;
                }
                // Ethnicity is stored 1-based in list order: the first text gives 1 and the fifth
                // gives 5.
                patient.Ethnicity = ethnicities.IndexOf(items[8].ToString()) + 1;
                patient.Phone = items[7].ToString();
                patient.AddressType = -1;
                patient.Address = "";
                patient.Position = "";
                // A patient reaches the result list only after every check has passed.
                result.Add(patient.Clone());
                detail = AppendRowMessage(detail, rowNumber, "imporPatientCanImportTitle");
                successCount = successCount + 1;
            }
            importDetail = detail;
            // rowNumber started at 1 and grew by one per row, so totalCount equals the row count;
            // errorCount is the number of rows that hit a failing check.
            totalCount = rowNumber - 1;
            errorCount = totalCount - successCount;
            return result;
        }

        /// <summary>
        /// 追加一行校验信息
        /// </summary>
        private static string AppendRowMessage(string detail, int rowNumber, string messageKey)
        {
            // Each call returns the earlier text plus one line. For row 3 the line reads: number
            // title, "3", a space, row title, a space, then the message for messageKey and a
            // newline.
            return string.Concat(new object[]
            {
                detail,
                ResourceCulture.GetString("imporPatientNumberTitle"),
                rowNumber,
                " ",
                ResourceCulture.GetString("imporPatientRowTitle"),
                " ",
                ResourceCulture.GetString(messageKey),
                "\n"
            });
        }

        /// <summary>
        /// 使用模板进行导出,返回文件路径
        /// </summary>
        /// <param name="sourceDs">要导出数据</param>
        /// <param name="filePath">模板文件路径</param>
        /// <param name="index">从第几行开始写</param>
        /// <returns>导出失败返回空，导出成功返回文件路径</returns>
        public static string ExportToExcelWithTemplate(DataSet sourceDs, string filePath, int index)
        {
            // The template is read from filePath and the filled workbook is written back to the
            // same path, so the template file itself is replaced.
            if (string.IsNullOrEmpty(filePath))
                return null;
            var templatePath = filePath;

            var isCompatible = GetIsCompatible(templatePath);  //判断生成的Excel兼容性

            // The whole workbook is loaded and the read stream closed before the same path is
            // reopened for writing.
            var fileStream = File.OpenRead(templatePath);
            var workbook = CreateWorkbook(isCompatible, fileStream);
            fileStream.Close();
            //单元格样式
            var cellStyle = GetCellStyle(workbook);
            var rowIndex = index; //记录当前Sheet中数据开始写入的行
            //获取各个Sheet
            for (var i = 0; i < sourceDs.Tables.Count; i++)
            {
                var sourceDt = sourceDs.Tables[i];
                //获取Sheet对象
                var sheetName = sourceDt.TableName;
                // Each DataTable must be named after an existing sheet in the template, because
                // the sheet is looked up by TableName.
                var curSheet = workbook.GetSheet(sheetName);
                rowIndex = index; //每个Sheet均从起始行开始写入
                foreach (DataRow dataRow in sourceDt.Rows)
                {
                    // Existing rows and cells are reused, and new ones are created only where the
                    // template has none, so the template's own cells keep their formatting.
                    var row = curSheet.GetRow(rowIndex);
                    if (row == null)
                        row = curSheet.CreateRow(rowIndex);
                    //向单个excel表进行写入
                    foreach (DataColumn dataColumn in sourceDt.Columns)
                    {
                        var cell = row.GetCell(dataColumn.Ordinal);
                        if (cell == null)
                            cell = row.CreateCell(dataColumn.Ordinal);

                        // Every value is written as text via ToString; a DBNull value gives an
                        // empty string.
                        cell.SetCellValue((dataRow[dataColumn] ?? "").ToString());
                    }
                    rowIndex++;
                }
            }
            //保存
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
            {
                workbook.Write(fs);
                fs.Dispose();
                workbook = null;
                return filePath;
            }
        }

        /// <summary>
        /// 把一个DataSet的内容保存到Excel文件中,返回文件路径
        /// </summary>
        /// <param name="sourceDs">导出数据</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="rowIndex">开始索引位置（用于生成向导模板）</param>
        /// <returns>导出失败返回空，导出成功返回文件路径</returns>
        public static string ExportToExcel(DataSet sourceDs, string filePath, int rowIndex)
        {
            if (string.IsNullOrEmpty(filePath))
                return null;

            // The extension picks the format: "out.xls" gives HSSF, while "out.xlsx" or any other
            // extension gives XSSF.
            var isCompatible = GetIsCompatible(filePath);   //判断生成的Excel兼容性
            var workbook = CreateWorkbook(isCompatible);
            var cellStyle = GetCellStyle(workbook);
            var startIndex = rowIndex;
            //获取各个Sheet
            for (var i = 0; i < sourceDs.Tables.Count; i++)
            {
                rowIndex = startIndex;
                var sourceDt = sourceDs.Tables[i];
                // An unnamed table gets its position as a suffix, so the first one becomes sheet
                // "result0".
                var sheetName = string.IsNullOrEmpty(sourceDt.TableName) ?
                    "result" + i : sourceDt.TableName;
                //获取Sheet对象
                var curSheet = workbook.CreateSheet(sheetName);
                //创建表头
                var header = curSheet.CreateRow(0);
                foreach (DataColumn dataColumn in sourceDt.Columns)
                {
                    var cell = header.CreateCell(dataColumn.Ordinal);
                    cell.SetCellValue(dataColumn.ColumnName);
                    cell.CellStyle = cellStyle;
                }
                // rowIndex was reset to startIndex above, so every sheet's data begins on the same
                // row.
                foreach (DataRow dataRow in sourceDt.Rows)
                {
                    var row = curSheet.CreateRow(rowIndex);
                    foreach (DataColumn dataColumn in sourceDt.Columns)
                    {
                        var cell = row.CreateCell(dataColumn.Ordinal);
                        cell.SetCellValue((dataRow[dataColumn] ?? "").ToString());
                    }
                    rowIndex++;
                }
            }
            //保存
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
            {
                workbook.Write(fs);
                fs.Dispose();
                workbook = null;
                return filePath;
            }
        }

        /// <summary>
        /// 从Excel中提取出来一个DataSet（以Sheet名为DataTable名，只提取第一列和值）
        /// </summary>
        /// <param name="excelFilePath">文件路径</param>
        /// <param name="headerRowIndex">标题行索引（开始行索引）</param>
        /// <param name="errorMsg">执行信息（异常信息）</param>
        /// <returns>导出DataSet</returns>
        public static DataSet ImportFromExcel(string excelFilePath, int headerRowIndex, out string errorMsg)
        {
            errorMsg = "";
            // A missing file returns null but leaves errorMsg empty, unlike a read failure.
            if (!File.Exists(excelFilePath))
                return null;

            try
            {
                using (System.IO.FileStream fileStream = File.OpenRead(excelFilePath))
                {
                    var isCompatible = GetIsCompatible(excelFilePath);  //判断生成的Excel兼容性
                    return ImportFromExcel(fileStream, headerRowIndex, isCompatible);
                }
            }
            catch (Exception ex)
            {
                // Any NPOI or IO exception is turned into a null result with its message in
                // errorMsg.
                errorMsg = ex.Message;
                return null;
            }

        }


        private static NPOI.SS.UserModel.ICellStyle GetCellStyle(NPOI.SS.UserModel.IWorkbook workbook)
        {
            // Each call adds a new style to the given workbook. Fill colour index 22 is passed to
            // NPOI as is.
            var cellStyle = workbook.CreateCellStyle();
            //填充类型为实心，前景色为灰色
            cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            cellStyle.FillForegroundColor = 22;
            return cellStyle;
        }

        private static bool GetIsCompatible(string filePath)
        {
            // ".xlsx" does not end with ".xls", so only the older binary format returns true; the
            // comparison ignores case.
            return filePath.EndsWith(".xls", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 从Excel中提取出来一个DataSet(以Sheet名为DataTable名，只提取第一列和值) ,读取stream
        /// </summary>
        /// <param name="excelFileStream">Excel文件流</param>
        /// <param name="headerRowIndex">标题行索引（自0开始算起）</param>
        /// <param name="isCompatible">是否为xls格式</param>
        /// <returns>导出DataSet</returns>
        public static DataSet ImportFromExcel(Stream excelFileStream, int headerRowIndex, bool isCompatible)
        {
            // One DataTable is added per sheet, in workbook order, so Tables[0] is the first
            // sheet. The tables get no name here.
            var result = new DataSet();
            var workbook = CreateWorkbook(isCompatible, excelFileStream);
            for (var i = 0; i < workbook.NumberOfSheets; i++)
            {
                var sheet = workbook.GetSheetAt(i);
                var table = GetDataTableFromSheet(sheet, headerRowIndex);
                result.Tables.Add(table);
            }
            // The caller's stream is closed here, even though this method did not open it.
            excelFileStream.Close();
            workbook = null;
            return result;
        }

        private static NPOI.SS.UserModel.IWorkbook CreateWorkbook(bool isCompatible)
        {
            if (isCompatible)
                return new NPOI.HSSF.UserModel.HSSFWorkbook();
            else
                return new NPOI.XSSF.UserModel.XSSFWorkbook();
        }

        /// <summary>
        /// Because the stream is dynamic, the HSSF or XSSF constructor overload is chosen at run
        /// time from the stream's actual type.
        /// </summary>
        private static NPOI.SS.UserModel.IWorkbook CreateWorkbook(bool isCompatible, dynamic stream)
        {
            if (isCompatible)
                return new NPOI.HSSF.UserModel.HSSFWorkbook(stream);
            else
                return new NPOI.XSSF.UserModel.XSSFWorkbook(stream);
        }

        private static DataTable GetDataTableFromSheet(NPOI.SS.UserModel.ISheet sheet, int headerRowIndex)
        {
            var table = new DataTable();

            //填充表头
            var headerRow = sheet.GetRow(headerRowIndex);
            // If the sheet has no row at headerRowIndex, the table has no columns and no rows.
            if (headerRow == null)
                return table;

            // LastCellNum is one past the last cell index, so it serves as an exclusive bound.
            int colCount = headerRow.LastCellNum;
            for (var j = headerRow.FirstCellNum; j < colCount; j++)
            {
                // Columns end at the first missing or blank header cell. For nine names followed
                // by a blank cell, colCount becomes 9 and later cells are ignored.
                if (headerRow.GetCell(j) == null ||
                    headerRow.GetCell(j).StringCellValue.Trim() == "")
                {
                    colCount = j;
                    break;
                }
                var headerCell = "";
                if (headerRow.GetCell(j).CellType == NPOI.SS.UserModel.CellType.String)
                    headerCell = headerRow.GetCell(j).StringCellValue;
                var column = new DataColumn(headerCell);
                table.Columns.Add(column);
            }

            //填充数据
            for (var i = headerRowIndex + 1; i <= sheet.LastRowNum; i++)
            {
                var row = sheet.GetRow(i);
                // Rows that are absent, have no cells, or have no first cell object are skipped
                // and produce no DataRow.
                if (row == null || row.Cells.Count == 0 || row.Cells[0] == null)
                    continue;
                var dataRow = table.NewRow();
                //数据列（以第一个列的数量为限）
                for (var j = row.FirstCellNum; j < colCount; j++)
                {
                    if (row.GetCell(j) != null)
                        dataRow[j] = row.GetCell(j).ToString();
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }
    }
}

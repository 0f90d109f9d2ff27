/*
 * Shows one patient's live spirometry status on a card and keeps that patient's test records in
 * step with incoming device data. Setting InspectionSheet fills the labels through InitPanel,
 * which passes the first inspection item's records to ReloadData. DeviceDataReceived turns each
 * device record into an FvcPfmRecordAPIModel, marks whether it is acceptable and whether it is
 * among the selected records, syncs it through DetectionClient, and reloads. ReloadData derives
 * the best values, the quality grades, the status icon and the voice prompts. The card's Tag,
 * minus 4000, is the slot index passed to ExtremeSpeedClient, so Tag must hold an integer string
 * before records arrive or a non-empty list is reloaded.
 */
using BasicModule;
using BasicModule.Device;
using BasicModule.Investigation.Model;
using DetectionSystem.Views.LungFuncation;
using DevComponents.DotNetBar.Controls;
using PfmDevicesPool;
using PfmDevicesPool.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DetectionSystem.Views.ExtremeSpeed
{
    public partial class ExtremeSpeedSubItemPatientControl : UserControl
    {
        /// <summary>
        /// Non-null only while the detail dialog opened by btn_detail_Click is showing;
        /// DeviceDataReceived then hands records to that dialog instead of storing them here.
        /// </summary>
        PulmonaryScreeningForm _pulmonaryScreeningForm = null;
        /// <summary>
        /// Patient and test data for this card; null when no patient is bound or after the user
        /// confirms ending the measurement.
        /// </summary>
        InspectionSheetAPIModel _inspectionSheet = null;
        /// <summary>
        /// Write-only: assigning a sheet also redraws the whole card, so assigning the same object
        /// again refreshes the display.
        /// </summary>
        public InspectionSheetAPIModel InspectionSheet
        {
            set
            {
                // The field is stored before InitPanel runs because InitPanel and ReloadData read
                // the item list, predicted values and age from the field, not from the parameter.
                _inspectionSheet = value;
                InitPanel(_inspectionSheet);
            }
        }
        /// <summary>
        /// Background for the three summary boxes; the darker colour below is used for their title
        /// strips.
        /// </summary>
        private System.Drawing.Color _titleSubLightColor = Color.FromArgb(247, 248, 252);
        private System.Drawing.Color _titleSubDarkColor = Color.FromArgb(227, 227, 235);
        public ExtremeSpeedSubItemPatientControl()
        {
            InitializeComponent();
            tpl_item1.BackColor = tpl_item2.BackColor = tpl_item3.BackColor = _titleSubLightColor;
            lbl_title1.BackColor = lbl_title2.BackColor = lbl_title3.BackColor = _titleSubDarkColor;
            // Fonts of the summary values are resized from the control's height and box width
            // whenever the card is resized.
            this.SizeChanged += new EventHandler(ExtremeSpeedSubItemPatientControl_SizeChanged);
            //DataGridView属性设置
            dgv_data.BackgroundColor = Color.White;
            // Fill spreads the three columns across the grid's width, so column widths follow the
            // card's width.
            dgv_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_data.ColumnHeadersVisible = true;
            dgv_data.RowHeadersVisible = false;
            dgv_data.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // The header and four rows fill the grid's 116 px. Under Mono a grid one pixel short
            // turns its scroll bars on and off without end and the page stops responding.
            dgv_data.ScrollBars = ScrollBars.None;
            dgv_data.MultiSelect = false;
            //禁止调整行距
            dgv_data.AllowUserToResizeRows = false;
            //设置标题居中对齐 
            dgv_data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            //标题栏高度禁止拖动
            dgv_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Together with DisableResizing this fixes the header at 24 px.
            dgv_data.ColumnHeadersHeight = 24;
            //锁定行选中时的样式
            dgv_data.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //选中时不显示white虚线框
            dgv_data.PaintEnhancedSelection = false;
            // Selected rows use the shared dark gray rather than the system highlight colour set
            // in the designer's cell style.
            dgv_data.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
            //禁止列排序
            foreach (DataGridViewColumn column in dgv_data.Columns)
            {
                // Sorting is switched off so the four rows keep the fixed FVC, FEV1, FEV1/FVC, PEF
                // order that ReloadData builds.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // Starts from the empty state: blank number and name, "-" grades, zero count and a
            // table of "--" rows.
            InitPanel(null);
        }

        /// <summary>
        /// Estimates the height of the summary row from the control's height. The fixed rows of
        /// tpl_content (40, 116, 25 and 3 px) are subtracted, and the remainder is multiplied by
        /// that row's 66.73 percent share of the percentage rows. At the designer size of 355 px
        /// this gives (355 - 184) * 0.6673 ≈ 114, but lbl_title1 is 100 px wide, so the small fonts
        /// (10.5 and 18) are chosen.
        /// </summary>
        void ExtremeSpeedSubItemPatientControl_SizeChanged(object sender, EventArgs e)
        {
            float contentHeight = (this.Height - 40 - 116 - 25 - 3) * 0.6673f;
            float contentWidth = lbl_title1.Width;
            float fontSize = 10.5f;
            // The larger fonts are used only when the summary boxes are both taller than 100 px
            // and wider than 116 px.
            if (contentHeight > 100 && contentWidth > 116)
            {
                fontSize = 15f;
            }
            else
            {
                fontSize = 10.5f;
            }
            // The grade labels and their captions share one font; a new Font object is created on
            // every resize.
            lbl_fev1.Font = lbl_fev1T.Font = lbl_fvc.Font = lbl_fvcT.Font = new System.Drawing.Font("宋体", fontSize, System.Drawing.FontStyle.Bold);
            if (contentHeight > 100 && contentWidth > 116)
            {
                fontSize = 25.5f;
            }
            else
            {
                fontSize = 18f;
            }
            // The test count and FEV1/FVC value use the larger of the two sizes chosen here.
            lbl_times.Font = lbl_fev1per.Font = new System.Drawing.Font("宋体", fontSize, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Fills the card header from the sheet and reloads the table. With a null sheet it resets
        /// every label and its colour and draws four empty rows.
        /// </summary>
        private void InitPanel(BasicModule.Investigation.Model.InspectionSheetAPIModel inspectionSheet)
        {
            if (inspectionSheet != null)
            {
                lbl_number.Text = "编号：" + inspectionSheet.Number;
                // Sex "0" is shown as male; any other value, including null, is shown as female.
                string sex = inspectionSheet.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
                string age = inspectionSheet.Age + ResourceCulture.GetString("workLedgerFormSuiTitle");
                lbl_name.Text = "姓名：" + inspectionSheet.Name + " " + sex + " " + age;
                // Only the first inspection item's records are shown; a sheet without items still
                // reloads so the table shows "--" rows.
                if (_inspectionSheet.InspectionItemList != null && _inspectionSheet.InspectionItemList.Count > 0)
                {
                    ReloadData(_inspectionSheet.InspectionItemList[0].FvcPfmRecordList, _inspectionSheet.PredictedPfmRecord);
                }
                else
                {
                    ReloadData(null, _inspectionSheet.PredictedPfmRecord);
                }
            }
            else
            {
                lbl_number.Text = "编号：";
                lbl_name.Text = "姓名：";
                lbl_fev1.Text = lbl_fvc.Text = "-";
                lbl_times.Text = "0";
                lbl_fev1per.Text = "--";
                lbl_fev1per.ForeColor = lbl_fev1.ForeColor = lbl_fvc.ForeColor = lbl_times.ForeColor = Color.Black;
                ReloadData(null, null);
            }
        }

        /// <summary>
        /// Writes the BEST and %Pred text for one table row. The state follows the row order built
        /// in ReloadData: 0 FVC, 1 FEV1, 2 FEV1/FVC, 3 PEF. Both ref strings keep their incoming
        /// "--" when either value is empty or not an integer.
        /// </summary>
        private void GetBestAndPredicat(ref string bestStr, ref string predPerStr, FvcPfmRecordAPIModel best, PredictedPfmAPIModel predicat, int state)
        {
            string bestNum, predNum;
            int result;
            switch (state)
            {
                case 0:
                    bestNum = best.Fvc;
                    predNum = predicat.Fvc.ToString();
                    break;
                case 1:
                    bestNum = best.Fev1;
                    predNum = predicat.Fev1.ToString();
                    break;
                case 2:
                    bestNum = best.Fev1per;
                    predNum = predicat.Fev1per.ToString();
                    break;
                case 3:
                    bestNum = best.Pef;
                    predNum = predicat.Pef.ToString();
                    break;
                default:
                    bestStr = "--";
                    predPerStr = "--";
                    return;
            }
            // Both strings must parse as int. Predicted values are converted with ToString first,
            // so a predicted value with a fractional part fails here and the row keeps "--".
            if (!String.IsNullOrEmpty(bestNum) && !String.IsNullOrEmpty(predNum) && int.TryParse(bestNum, out result) && int.TryParse(predNum, out result))
            {
                int bestInt = int.Parse(bestNum);
                int predInt = int.Parse(predNum);
                if (state == 2)
                {
                    // For the ratio row both values are scaled by 0.001 and rounded to 2 places
                    // before dividing. For example, best 812 and predicted 780 give 0.81 and 0.78,
                    // shown as "0.81" and a %Pred of 81 / 0.78 ≈ "103.8".
                    double fev1BestFvcBest = Math.Round((double)bestInt * 0.001, 2, MidpointRounding.AwayFromZero);
                    double fev1PredFvcBest = Math.Round((double)predInt * 0.001, 2, MidpointRounding.AwayFromZero);
                    bestStr = fev1BestFvcBest.ToString("0.00");
                    predPerStr = (Math.Round((double)(fev1BestFvcBest * 100) / fev1PredFvcBest, 1, MidpointRounding.AwayFromZero)).ToString("0.0");
                }
                else
                {
                    // Other rows show the stored integer scaled by 0.01, and %Pred is taken from
                    // the unscaled integers. For example, best 325 and predicted 400 give "3.25"
                    // and 32500 / 400 = 81.25, which rounds away from zero to "81.3".
                    bestStr = Math.Round((double)bestInt * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                    predPerStr = Math.Round((double)bestInt * 100 / predInt, 1, MidpointRounding.AwayFromZero).ToString("0.0");
                }
            }
        }

        /// <summary>
        /// Handles one finished blow from a device for this card's slot. Nothing happens when Tag
        /// is null, and records are stored only when a sheet with at least one item is bound.
        /// </summary>
        public void DeviceDataReceived(PfmDataRecord record, PfmDevice device)
        {
            if (Tag != null)
            {
                int index = int.Parse(Tag.ToString()) - 4000;


                // The slot's timer is restarted on every record, including records that arrive
                // when no sheet is bound.
                ExtremeSpeedClient.GetInstance().RestartTimer(index);
                if (_inspectionSheet != null && _inspectionSheet.InspectionItemList != null && _inspectionSheet.InspectionItemList.Count > 0)
                {
                    if (_pulmonaryScreeningForm != null)
                    {
                        // While the detail dialog is open it takes over the record, so it is not
                        // stored or synced here.
                        _pulmonaryScreeningForm.Pfm280FvcDataRecordReceived(record, device);
                    }
                    else
                    {
                        //1.添加数据
                        InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem = _inspectionSheet.InspectionItemList[0];
                        if (inspectionItem.FvcPfmRecordList == null)
                        {
                            // The first record for an item creates the list, which the code below
                            // both adds to and re-scans.
                            inspectionItem.FvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
                        }
                        FvcPfmRecordAPIModel fvcPfmRecord = new FvcPfmRecordAPIModel();
                        //设备数据
                        if (device.DeviceSN.EndsWith("\0"))
                        {
                            // TrimEnd removes every trailing NUL character, not just the last one.
                            fvcPfmRecord.DeviceSn = device.DeviceSN.TrimEnd('\0');
                        }
                        else
                        {
                            fvcPfmRecord.DeviceSn = device.DeviceSN;
                        }
                        fvcPfmRecord.Fef50 = record.FEF50.ToString();
                        fvcPfmRecord.Fef75 = record.FEF75.ToString();
                        fvcPfmRecord.Fevdot5 = record.FEVd5.ToString();
                        fvcPfmRecord.Fev1 = record.FEV1.ToString();
                        fvcPfmRecord.Fev1per = record.FEV1Per.ToString();
                        fvcPfmRecord.Fef25 = record.FEF25.ToString();
                        fvcPfmRecord.Vexp = record.EV.ToString();
                        // A device that reports no firmware version is recorded with "V1.0.2".
                        fvcPfmRecord.DeviceVersion = string.IsNullOrEmpty(device.FirmwareVersion) ? "V1.0.2" : device.FirmwareVersion;
                        fvcPfmRecord.DeviceModel = @"PF280";
                        fvcPfmRecord.FtCurve = Tool.ToolManager.ConvertToJSON(record.FTCurve.Values);
                        fvcPfmRecord.FvCurve = Tool.ToolManager.ConvertToJSON(record.FVCurve.Values);
                        fvcPfmRecord.VtCurve = Tool.ToolManager.ConvertToJSON(record.VTCurve.Values);
                        fvcPfmRecord.Mmef = record.MMEF.ToString();
                        fvcPfmRecord.Fvc = record.FVC.ToString();
                        fvcPfmRecord.Pif = @"0";
                        fvcPfmRecord.Fif50 = @"0";
                        fvcPfmRecord.Fic = @"0";
                        fvcPfmRecord.VcMax = @"0";
                        fvcPfmRecord.Fev1pvcMax = @"0";
                        fvcPfmRecord.Fef50pfif50 = @"0";
                        fvcPfmRecord.Fev1pfev6 = @"0";
                        fvcPfmRecord.Fev6 = "0";

                        // Expired volume as a whole-number percentage of FVC. For example, EV 3000
                        // and FVC 3200 give 93.75, stored as "94".
                        fvcPfmRecord.Vexppfvc = Math.Round((double)record.EV * 100 / (double)record.FVC, 0, MidpointRounding.AwayFromZero).ToString();
                        // FEV3 is computed from the volume-time curve and raised to at least FEV1,
                        // so the stored FEV3 is never below FEV1.
                        int fev3 = BasicModule.Device.PfmDataManager.GetInstance().GetFev3(record.VTCurve.Values, record.EV);
                        if (fev3 < record.FEV1)
                        {
                            fev3 = record.FEV1;
                        }
                        fvcPfmRecord.Fev3 = fev3.ToString();
                        fvcPfmRecord.Fev1M30 = (record.FEV1 * 30).ToString();
                        // The device PEF is divided by 60, multiplied by 100 and rounded to a
                        // whole number, so 300 is stored as "500".
                        fvcPfmRecord.Pef = Math.Round((double)record.PEF * 1 / 60 * 100, 0, MidpointRounding.AwayFromZero).ToString();
                        fvcPfmRecord.Time = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
                        //屏幕数据
                        fvcPfmRecord.PatientId = _inspectionSheet.PatientId;
                        fvcPfmRecord.InspectionSheetId = _inspectionSheet.Id;
                        //表示只是检测数据，不是同一次检测中取出来最大值时使用的
                        fvcPfmRecord.RecordStatus = 0;
                        // FET is the curve time from PfmRecordTool multiplied by 1000 and rounded,
                        // and is computed after the curves above have been filled in.
                        fvcPfmRecord.FET = Math.Round((PfmRecordTool.GetCurveTime(fvcPfmRecord) * 1000f), 0, MidpointRounding.AwayFromZero).ToString();
                        fvcPfmRecord.ItemId = _inspectionSheet.InspectionItemList[0].Id.ToString();
                        // A record is acceptable (1) only when the verification returns no
                        // problems. Age must parse as an int here, or int.Parse throws.
                        fvcPfmRecord.IsAccept = Pfm680DeviceListenter.GetInstance().VerificationAcceptional(fvcPfmRecord, int.Parse(_inspectionSheet.Age)).Count == 0 ? 1 : 0;

                        // The record is added before selection is recomputed, so the new record
                        // takes part in the top-three check against the accepted records.
                        inspectionItem.FvcPfmRecordList.Add(fvcPfmRecord);

                        var listR = inspectionItem.FvcPfmRecordList.Where(fvc => fvc.IsAccept == 1);
                        if (listR != null)
                        {
                            for (int i = 0; i < inspectionItem.FvcPfmRecordList.Count(); i++)
                            {
                                FvcPfmRecordAPIModel fvc = inspectionItem.FvcPfmRecordList[i];
                                // Each record is marked selected when VerificationTopThreeFvcBest
                                // returns a positive value for it against the accepted records.
                                // Only records whose flag changes are sent back as edits.
                                int s = PfmRecordTool.VerificationTopThreeFvcBest(fvc, listR.ToList()) > 0 ? 1 : 0;
                                //修改数据
                                if (s != fvc.IsSelect)
                                {
                                    fvc.IsSelect = s;
                                    DetectionClient.GetInstance().SyncEditFvcPfmRecord(fvc, new ResponseLister());
                                }
                            }
                        }

                        // The new record is sent after any selection edits. Its IsSelect was set
                        // by the loop above because it is already in the list.
                        DetectionClient.GetInstance().SyncAddPfmRecord(fvcPfmRecord, new ResponseLister());
                        //2.重新加载数据
                        ReloadData(inspectionItem.FvcPfmRecordList, _inspectionSheet.PredictedPfmRecord);
                        // The first record for an item switches its DeviceType from 0 to 1 and
                        // saves it. When the sheet has exactly two items, the second gets the same
                        // DeviceType.
                        if (_inspectionSheet.InspectionItemList[0].DeviceType == 0)
                        {
                            _inspectionSheet.InspectionItemList[0].DeviceType = 1;
                            DetectionClient.GetInstance().EditInspectionItem(_inspectionSheet.InspectionItemList[0], new ResponseLister());
                            //与妇幼一样，用于存储需要
                            if (_inspectionSheet.InspectionItemList.Count == 2)
                            {
                                _inspectionSheet.InspectionItemList[1].DeviceType = _inspectionSheet.InspectionItemList[0].DeviceType;
                                DetectionClient.GetInstance().EditInspectionItem(_inspectionSheet.InspectionItemList[1], new ResponseLister());
                            }

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds the card from a record list. The best record and the FEV1 and FVC grades come
        /// from the selected records only, while the test count uses the whole list. The count also
        /// picks the icon and voice prompt, and the table always gets four rows, with "--" wherever
        /// best or predicted values are missing.
        /// </summary>
        public void ReloadData(List<FvcPfmRecordAPIModel> dataList, PredictedPfmAPIModel predicat)
        {
            dgv_data.Rows.Clear();
            FvcPfmRecordAPIModel best = null;
            //2.分析数据
            if (dataList != null && dataList.Count > 0)
            {
                List<FvcPfmRecordAPIModel> fvcSelectedList = dataList.Where(item => item.IsSelect == 1).ToList();
                // An empty selected list is still passed on; best may come back null, which leaves
                // the FEV1/FVC value and the table at "--".
                best = PfmRecordTool.GetFvcOptimunPfm(fvcSelectedList, _inspectionSheet, 0);
                // Both grades need the bound sheet's Age as an int, so a non-empty list requires
                // _inspectionSheet to be set.
                string fev1Quality = PfmRecordTool.GetFev1QualityLevel(fvcSelectedList, int.Parse(_inspectionSheet.Age));
                string fvcQuality = PfmRecordTool.GetFvcQualityLevel(fvcSelectedList, int.Parse(_inspectionSheet.Age));
                lbl_fev1.Text = fev1Quality;
                lbl_fvc.Text = fvcQuality;

                if (best != null)
                {
                    // The stored ratio is divided by 10 to give a percentage, and a value under 70
                    // turns red. For example, "812" becomes 81.2, stays black and is shown as
                    // "0.81".
                    double fev1PredFvcBest = double.Parse(best.Fev1per);
                    fev1PredFvcBest = fev1PredFvcBest / 10;
                    if (fev1PredFvcBest < 70)
                    {
                        lbl_fev1per.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                    }
                    else
                    {
                        lbl_fev1per.ForeColor = Color.Black;
                    }
                    lbl_fev1per.Text = Math.Round(fev1PredFvcBest * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                }
                else
                {
                    lbl_fev1per.ForeColor = Color.Black;
                    lbl_fev1per.Text = "--";
                }
                // char.Parse throws unless the grade text is exactly one character. Grades are
                // then compared by character order, so 'D' and later letters count as worse than
                // 'C'.
                char fev1Grade = char.Parse(fev1Quality);
                char fvcGrade = char.Parse(fvcQuality);
                if (fvcGrade > 'C')
                {
                    lbl_fvc.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                }
                else
                {
                    lbl_fvc.ForeColor = Color.Black;
                }
                if (fev1Grade > 'C')
                {
                    lbl_fev1.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                }
                else
                {
                    lbl_fev1.ForeColor = Color.Black;
                }
                // The slot index is needed here only for the voice prompt counters, and Tag must
                // parse as an int.
                int index = int.Parse(Tag.ToString()) - 4000;
                string number = "";
                string name = "";
                if (_inspectionSheet != null)
                {
                    number = _inspectionSheet.Number == null ? "" : _inspectionSheet.Number;
                    name = _inspectionSheet.Name == null ? "" : _inspectionSheet.Name;
                }
                // More than 8 tests: a grade worse than C gives the exception icon and prompt
                // state 1. Both grades at B or better give the cooperate icon and state 0, and
                // anything else gives state 2 with no icon. The count turns red in all three
                // cases.
                if (dataList.Count > 8)
                {
                    if (fvcGrade > 'C' || fev1Grade > 'C')
                    {
                        //不达标促话
                        pb_icon.Image = Properties.Resources.MatchingException;
                        AddPlayQueue(index, name, number, 1);
                    }
                    else if (fvcGrade <= 'B' && fev1Grade <= 'B')
                    {
                        //达标
                        pb_icon.Image = Properties.Resources.MatchingCooperate;
                        AddPlayQueue(index, name, number, 0);
                    }
                    else
                    {
                        AddPlayQueue(index, name, number, 2);
                        pb_icon.Image = null;
                    }
                    lbl_times.ForeColor = CommonColor.AdjuvantColorWithBreathRed;

                }
                else if (dataList.Count >= 3)
                {
                    //检查质量大于等于3次
                    if (fvcGrade <= 'B' && fev1Grade <= 'B')
                    {
                        pb_icon.Image = Properties.Resources.MatchingCooperate;
                        AddPlayQueue(index, name, number, 0);
                    }
                    else
                    {
                        pb_icon.Image = null;
                    }
                }
                else
                {
                    pb_icon.Image = null;
                }
                lbl_times.Text = dataList.Count.ToString();
            }
            else
            {
                //默认数据
                lbl_times.Text = "0";
                lbl_times.ForeColor = Color.Black;
                lbl_fev1per.ForeColor = Color.Black;
                lbl_fev1per.Text = "--";
                lbl_fvc.ForeColor = Color.Black;
                lbl_fvc.Text = "-";
                lbl_fev1.ForeColor = Color.Black;
                lbl_fev1.Text = "-";
                pb_icon.Image = null;
            }
            // The row order here fixes the state numbers that GetBestAndPredicat switches on.
            List<string> strList = new List<string>() { "FVC", "FEV1", "FEV1/FVC", "PEF" };
            for (int i = 0; i < strList.Count; i++)
            {
                // Rows are built from the grid's own columns through CreateCells, so there are
                // three cells per row, matching the designer's columns.
                DataGridViewRow row = new DataGridViewRow();
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row.Height = 23;
                row.CreateCells(dgv_data);
                row.Cells[0].Value = strList[i];
                //显示
                string bestStr = "--";
                string predPerStr = "--";
                if (best != null && predicat != null)
                {
                    GetBestAndPredicat(ref bestStr, ref predPerStr, best, predicat, i);
                }
                row.Cells[1].Value = bestStr;
                row.Cells[2].Value = predPerStr;
                dgv_data.Rows.Add(row);
            }
        }
        /// <summary>
        /// 状态，0. 正常，1.配合异常，2.超过
        /// </summary>
        /// <param name="state"></param>
        private void AddPlayQueue(int index, string name, string number, int state)
        {
            // A prompt is queued only when a name is known and ExtremeSpeedClient's count for this
            // slot and state is below 3. The count is bumped afterwards whether or not the prompt
            // was queued.
            int count = ExtremeSpeedClient.GetInstance().GetNumber(index, state);
            if (!String.IsNullOrEmpty(name) && count < 3)
            {
                string detail = name;
                if (state == 0)
                {
                    detail += "检测完成，请结束测量";
                }
                else if (state == 1)
                {
                    detail += "配合异常，请现场医师帮助";
                }
                else
                {
                    detail += "检测超过8次，请现场医师帮助";
                }
                detail += detail;
                BasicModule.PlayerManager.GetInstance().AddPlayQueue(detail);
            }
            ExtremeSpeedClient.GetInstance().AddNumber(index, state);
        }

        /// <summary>
        /// Asks for confirmation first; the binding is released only from the dialog's OK handler.
        /// </summary>
        private void btn_end_Click(object sender, EventArgs e)
        {
            DetectionSystem.Views.Vendor.Forms.AlertBaseOKForm alertForm = new Vendor.Forms.AlertBaseOKForm();
            alertForm.NormalError = "是否确认结束测量？";
            alertForm.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            alertForm.OKButton.Click += new EventHandler(OKButton_Click);
            alertForm.ShowDialog();
        }
        /// <summary>
        /// Drops this card's sheet and asks ExtremeSpeedClient to unbind the slot read from Tag.
        /// </summary>
        void OKButton_Click(object sender, EventArgs e)
        {
            int index = int.Parse(Tag.ToString()) - 4000;
            _inspectionSheet = null;
            ExtremeSpeedClient.GetInstance().UnBindingInspection(index);
        }

        /// <summary>
        /// Opens the detail dialog modally for the bound sheet. Records are forwarded to it until
        /// FormClosedLister clears the reference, and edits to the selected records come back
        /// through EditSelectedPfmRecordLister.
        /// </summary>
        private void btn_detail_Click(object sender, EventArgs e)
        {
            if (_inspectionSheet != null)
            {
                _pulmonaryScreeningForm = new PulmonaryScreeningForm(_inspectionSheet.Id, FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail, EditSelectedPfmRecordLister);

                _pulmonaryScreeningForm.MinimizeBox = false;
                _pulmonaryScreeningForm.MaximizeBox = false;
                _pulmonaryScreeningForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                _pulmonaryScreeningForm.Text = ResourceCulture.GetString("workLedgerFormDetailTitle");
                _pulmonaryScreeningForm.FormClosedLister = FormClosedLister;
                _pulmonaryScreeningForm.ShowDialog();
            }
        }
        /// <summary>
        /// Clearing the reference makes DeviceDataReceived store incoming records on this card
        /// again.
        /// </summary>
        void FormClosedLister()
        {
            _pulmonaryScreeningForm = null;
        }
        /// <summary>
        /// Records in the shared form state that the extreme-speed detail page has closed.
        /// </summary>
        private void pulmonaryScreeningForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormGlobalAttributes.AlertScreeningPageStateEnum = FormGlobalAttributes.AlertScreeningPageState.AlertScreeningPageStateExtremeSpeedDetailClose;
        }

        /// <summary>
        /// Stores the record list edited in the detail dialog on the first item of Type 1 and
        /// redraws the card from it. The sheet must still be bound, because PredictedPfmRecord is
        /// read from it even outside the null check.
        /// </summary>
        private void EditSelectedPfmRecordLister(List<FvcPfmRecordAPIModel> dataList)
        {
            if (_inspectionSheet != null)
            {
                if (_inspectionSheet.InspectionItemList != null && _inspectionSheet.InspectionItemList.Count > 0)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel fvcInspectionItem = null;
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in _inspectionSheet.InspectionItemList)
                    {
                        if (item.Type == 1)
                        {
                            fvcInspectionItem = item;
                            break;
                        }
                    }
                    // If no item has Type 1, fvcInspectionItem is still null at this point.
                    fvcInspectionItem.FvcPfmRecordList = dataList;
                }
            }
            ReloadData(dataList, _inspectionSheet.PredictedPfmRecord);
        }
    }
}

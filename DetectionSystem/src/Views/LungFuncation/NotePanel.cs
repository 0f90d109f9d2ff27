/*
 * Shows one inspection sheet's headline value, the operator's note and the doctor's advice, and
 * offers report, interpretation-request and template actions. The setters expect SheetType, then
 * CurrentType, then InspectionSheet: the InspectionSheet setter takes the sheet's last inspection
 * item, SetDataValue reduces its records to one string, and the Data setter formats that string
 * into lbl_fev1per. Edits in either rich text box are copied back into the held sheet, reported
 * through EditAdviceLister and sent through DetectionClient when a box loses focus or a template
 * is inserted. Button captions, chosen by role checks in the constructor, ReadOnly and
 * InspectionSheet, decide which code btn_viewreport_Click passes to ViewReportAction.
 */
using BasicModule;
using BasicModule.Investigation.Model;
using DataSync.Repository;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.LungFuncation
{
    public partial class NotePanel : UserControl
    {
        /// <summary>
        /// The int is the action code. btn_viewreport_Click sends 0 for the lvFormGenerReportTitle
        /// caption or any caption it does not match, 1 for the literal 申请解读 caption, 2 for
        /// workLedgerFormReadReportTitle and 3 for qcDataListFormSureTitle.
        /// CallBackViewReportAction also sends 1.
        /// </summary>
        public delegate void ViewReportActionHandler(int state);

        /// <summary>
        /// Only invoked when non-null. The panel does not act on the code itself; the subscriber
        /// decides what each code does.
        /// </summary>
        public ViewReportActionHandler ViewReportAction;

        /// <summary>
        /// Called after each save, with the trimmed rtb_note text as remark and the trimmed
        /// rtb_advice text as result.
        /// </summary>
        public delegate void EditAdviceHandler(string remark, string result);

        /// <summary>
        /// Raised from rtb_advice_LostFocus just before the sheet is sent to the server, but only
        /// when an inspection sheet is held.
        /// </summary>
        public EditAdviceHandler EditAdviceLister;
        /// <summary>
        /// 1,肺功能肺，2小气道
        /// </summary>
        private int _sheetType;
        /// <summary>
        /// 1 fvc  2 fev1 3 mvv 4 vc
        /// </summary>
        private int _currentType;
        /// <summary>
        /// Write-only. The formatting depends on _sheetType and _currentType, so both must be set
        /// before a value arrives. An empty or unparsable string blanks the label.
        /// </summary>
        public string Data
        {
            set
            {
                if (_sheetType == 1)
                {
                    //肺功能筛查表
                    double i;
                    // Non-numeric input, including an empty string, skips straight to clearing the
                    // label text.
                    bool pass = double.TryParse(value, out i);
                    if (pass)
                    {
                        double num = double.Parse(value);
                        // FVC and FEV1 values arrive as a ratio scaled by 1000. Dividing by 10
                        // gives a percentage, which is compared with 70 to choose the colour.
                        if (_currentType == 1 || _currentType == 2)
                        {
                            // For example "650" gives 65, shown in red as "0.65", and "780" gives
                            // 78, shown in blue as "0.78".
                            num = num / 10;
                            if (num < 70)
                            {
                                lbl_fev1per.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                            }
                            else
                            {
                                lbl_fev1per.ForeColor = CommonColor.MainColorWithJaldeVexBlue;
                            }
                            // Turns the percentage back into a two-decimal fraction, rounding
                            // halves away from zero.
                            lbl_fev1per.Text = Math.Round((num * 0.01), 2, MidpointRounding.AwayFromZero).ToString("0.00");
                        }
                        else
                        {
                            lbl_fev1per.ForeColor = Color.Black;
                            // MVV and VC values arrive scaled by 100. "12340" with type 3 gives
                            // "123.4L/min", and "350" with type 4 gives "3.50L".
                            num = num / 100;
                            if (_currentType == 3)
                            {
                                lbl_fev1per.Text = Math.Round(num, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "L/min";
                            }
                            else
                            {
                                lbl_fev1per.Text = Math.Round(num, 2, MidpointRounding.AwayFromZero).ToString("0.00") + "L";
                            }
                        }
                    }
                    else
                    {
                        lbl_fev1per.Text = "";
                    }
                }
                else
                {
                    //慢阻肺筛查表
                    int status;
                    string title = "";
                    // The small-airway sheet sends an integer result code rather than a
                    // measurement. Anything that is not an integer leaves the label empty.
                    bool flag = Int32.TryParse(value, out status);
                    if (flag)
                    {
                        int num = int.Parse(value);
                        // 0 selects the negative caption, and any other integer, including
                        // negative numbers, selects the positive caption.
                        if (num == 0)
                        {
                            title = ResourceCulture.GetString("pulmonaryScreeningFormNegativeTitle");
                        }
                        else
                        {
                            title = ResourceCulture.GetString("pulmonaryScreeningFormPositiveTitle");
                        }
                    }
                    lbl_fev1per.Text = title;
                }
            }
        }
        /// <summary>
        /// Write-only. Switches the title between the FEV1/FVC caption and the localized
        /// small-airway caption, and stores the type that Data and SetDataValue branch on.
        /// </summary>
        public int SheetType
        {
            set
            {
                //1,肺功能肺，2小气道
                if (value == 1)
                {
                    lbl_fev1title.Text = "FEV1/FVC:";
                }
                else
                {
                    lbl_fev1title.Text = ResourceCulture.GetString("pulmonaryScreeningFormDiastolicResultsTitle") + ":";
                }
                _sheetType = value;
                // Places the value label right after the title, using the title's current width,
                // so the two stay joined after the caption changes.
                lbl_fev1per.Location = new Point(lbl_fev1title.Location.X + lbl_fev1title.Width, lbl_fev1title.Location.Y);
            }
        }
        /// <summary>
        /// Write-only. For MVV and VC the title caption is replaced. For any other type, SheetType
        /// is run again to restore the sheet-level caption.
        /// </summary>
        public int CurrentType
        {
            set
            {
                _currentType = value;
                if (_currentType == 3)
                {
                    lbl_fev1title.Location = new Point(0, lbl_fev1title.Location.Y);
                    lbl_fev1title.Text = "MVV:";
                }
                else if (_currentType == 4)
                {
                    // VC is indented 15 pixels, while the other captions start at x 0.
                    lbl_fev1title.Location = new Point(15, lbl_fev1title.Location.Y);
                    lbl_fev1title.Text = "VC:";
                }
                else
                {
                    lbl_fev1title.Location = new Point(0, lbl_fev1title.Location.Y);
                    // Passes the stored _sheetType back through the SheetType setter. This
                    // restores the caption that an earlier MVV or VC assignment overwrote, so
                    // SheetType must already be set.
                    this.SheetType = this._sheetType;
                }
                lbl_fev1per.Location = new Point(lbl_fev1title.Location.X + lbl_fev1title.Width, lbl_fev1title.Location.Y);
            }
        }
        /// <summary>
        /// Write-only. Only a null patient has an effect, which is to clear the text boxes and the
        /// value label. A non-null patient is ignored.
        /// </summary>
        public BasicModule.Patient.Model.PatientAPIModel Patient
        {
            set
            {
                if (value == null)
                {
                    ClearData();
                }
            }
        }

        private InspectionSheetAPIModel _inspectionSheet;
        /// <summary>
        /// Holds the sheet that every later save and button action reads and writes. Role checks
        /// come first, then caption and state choices, then filling the boxes and the value label.
        /// A null sheet, or one with no items, only clears the display.
        /// </summary>
        public InspectionSheetAPIModel InspectionSheet
        {
            set
            {
                _inspectionSheet = value;
                string role = GlobalAttributes.RoleStr;
                bool readMenu = ToolManager.CanOperate(role, ToolManager.RoleOperate.None);

                // This block applies only to roles that PfmAdminAndOperator rejects. Advice
                // editing is re-enabled only when ReadOnly has not been set, so a ReadOnly
                // assignment made earlier still keeps the box locked.
                if (!ToolManager.PfmAdminAndOperator(role))
                {
                    if (readMenu)
                    {
                        //执检可操作，但是检查质控员不操作
                        this.btn_template.Visible = true;
                        //操作员只读
                        if (!_readOnly)
                        {
                            rtb_advice.Enabled = true;
                        }
                    }
                    else
                    {
                        this.btn_template.Visible = false;
                        rtb_advice.Enabled = false;
                    }
                }


                if (_inspectionSheet != null && _inspectionSheet.InspectionItemList != null && _inspectionSheet.InspectionItemList.Count > 0)
                {
                    // The vertical shifts are relative to the current positions. Each assignment
                    // in this screening state moves the labels and the button down another 10
                    // pixels.
                    if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
                    {
                        this.btn_viewreport.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                        this.btn_viewreport.Enabled = true;
                        this.btn_viewreport.BackColor = CommonColor.MainColorWithJaldeVexBlue;
                        lbl_fev1title.Location = new Point(lbl_fev1title.Location.X, lbl_fev1title.Location.Y + 10);
                        lbl_fev1per.Location = new Point(lbl_fev1per.Location.X, lbl_fev1per.Location.Y + 10);
                        btn_viewreport.Location = new Point(btn_viewreport.Location.X, btn_viewreport.Location.Y + 10);
                        btn_apply.Visible = false;
                    }
                    else if (_inspectionSheet.SheetStatus != 0)
                    {
                        // Once SheetStatus is non-zero, the report can always be read and the
                        // apply button is greyed, whatever the role.
                        this.btn_viewreport.Enabled = true;
                        this.btn_viewreport.Text = ResourceCulture.GetString("workLedgerFormReadReportTitle");
                        this.btn_viewreport.BackColor = CommonColor.MainColorWithJaldeVexBlue;
                        FormManager.GetInstance().SetButtonNotEnabled(this.btn_apply, CommonColor.TextColorWithBreathDarkGray);
                    }
                    else
                    {
                        // A null ApplyStatus leaves the captions untouched. Statuses 1 and 2 show
                        // the waiting caption: PfmAdminAndOperator roles see it on the apply
                        // button, which is then disabled; other roles see it on the view button,
                        // which btn_viewreport_Click maps to code 0.
                        if (_inspectionSheet.ApplyStatus != null)
                        {
                            if (ToolManager.PfmAdminAndOperator(role))
                            {
                                if (_inspectionSheet.ApplyStatus == 1 || _inspectionSheet.ApplyStatus == 2)
                                {
                                    this.btn_apply.Text = "等待解读";
                                    FormManager.GetInstance().SetButtonNotEnabled(this.btn_apply, Color.Black);
                                }
                            }
                            else
                            {
                                if (_inspectionSheet.ApplyStatus == 1 || _inspectionSheet.ApplyStatus == 2)
                                {
                                    this.btn_viewreport.Text = "等待解读";
                                }
                            }
                        }
                    }


                    // These assignments do not raise LostFocus, so loading a sheet does not send
                    // it back to the server.
                    this.rtb_note.Text = _inspectionSheet.Remark;
                    this.rtb_advice.Text = _inspectionSheet.Result;
                    // Only the last inspection item is summarised. Earlier items in the list do
                    // not affect the label.
                    InspectionSheetAPIModel.InspectionItemAPIModel item = _inspectionSheet.InspectionItemList.Last();
                    // Item types outside 1 to 4 call nothing, and the label keeps whatever it
                    // showed before.
                    if (item.Type == 1 || item.Type == 2)
                    {
                        SetDataValue<FvcPfmRecordAPIModel>(item.FvcPfmRecordList, item, item.Type);
                    }
                    else if (item.Type == 3)
                    {
                        SetDataValue<MvvRawPfmRecordAPIModel>(item.MvvPfmRecordList, item, item.Type);
                    }
                    else if (item.Type == 4)
                    {
                        SetDataValue<VcRawPfmRecordAPIModel>(item.VcPfmRecordList, item, item.Type);
                    }
                }
                else
                {
                    ClearData();
                }
            }
        }

        /// <summary>
        /// Reduces an inspection to one string for Data. On a small-airway sheet it reads the held
        /// sheet and ignores both list and item. Otherwise it prefers the stored best values on the
        /// item, and falls back to choosing among the selected raw records only when the item has
        /// no stored result of any kind.
        /// </summary>
        public void SetDataValue<T>(List<T> pfmRecordList, InspectionSheetAPIModel.InspectionItemAPIModel inspectionItem, int type)
        {
            if (_sheetType == 2)
            {
                //小气道 
                //取FVC FEV1 取两次结果
                FvcPfmRecordAPIModel fvc = new FvcPfmRecordAPIModel();
                FvcPfmRecordAPIModel fev1 = new FvcPfmRecordAPIModel();
                // Fills the two FVC records from the held sheet. Both need an FEV1 value before a
                // result can be computed.
                PfmRecordTool.RefInspectionSheetFvcPfmRecord(_inspectionSheet, ref fvc, ref fev1);
                if (fvc == null || fev1 == null || string.IsNullOrEmpty(fvc.Fev1) || string.IsNullOrEmpty(fev1.Fev1))
                {
                    this.Data = "";
                    return;
                }
                // int.Parse throws if Age is not an integer string, so the sheet must carry a
                // numeric age here.
                int age = int.Parse(this._inspectionSheet.Age);
                // A null result blanks the label. Otherwise the integer goes through Data, where 0
                // is shown as negative and any other value as positive.
                int? bron = PfmRecordTool.GetBronMeasurementResults(fvc.Fev1, fev1.Fev1, fvc.Fvc, fev1.Fvc, age);
                if (bron == null)
                {
                    this.Data = "";
                    return;
                }
                this.Data = bron.ToString();
            }
            else
            {
                // Takes this branch when the item is null or has neither an FVC, MVV nor VC stored
                // result.
                if (inspectionItem == null || (inspectionItem.FvcInspectionResult == null && inspectionItem.MvvInspectionResult == null && inspectionItem.VcInspectionResult == null))
                {
                    //取列表
                    if (pfmRecordList == null || pfmRecordList.Count == 0)
                    {
                        this.Data = "";
                        return;
                    }
                    List<FvcPfmRecordAPIModel> fvcList = new List<FvcPfmRecordAPIModel>();
                    List<MvvRawPfmRecordAPIModel> mvvList = new List<MvvRawPfmRecordAPIModel>();
                    List<VcRawPfmRecordAPIModel> vcList = new List<VcRawPfmRecordAPIModel>();
                    // Sorts records by their runtime type and keeps only those whose IsSelect is
                    // 1. Because T is a single record type, at most one of the three lists fills.
                    for (int i = 0; i < pfmRecordList.Count; i++)
                    {
                        T obj = pfmRecordList[i];
                        if (obj is FvcPfmRecordAPIModel)
                        {
                            if ((obj as FvcPfmRecordAPIModel).IsSelect == 1)
                            {
                                fvcList.Add(obj as FvcPfmRecordAPIModel);
                            }
                        }
                        else if (obj is MvvRawPfmRecordAPIModel)
                        {
                            if ((obj as MvvRawPfmRecordAPIModel).IsSelect == 1)
                            {
                                mvvList.Add(obj as MvvRawPfmRecordAPIModel);
                            }
                        }
                        else if (obj is VcRawPfmRecordAPIModel)
                        {
                            if ((obj as VcRawPfmRecordAPIModel).IsSelect == 1)
                            {
                                vcList.Add(obj as VcRawPfmRecordAPIModel);
                            }
                        }
                    }
                    if (type == 1 || type == 2)
                    {
                        // Picks the best FVC trial from the selected ones. Its Fev1per string then
                        // goes to Data, which divides it by 10 for display.
                        FvcPfmRecordAPIModel fev1Per = PfmRecordTool.GetFvcOptimunPfm(fvcList, null, 0);
                        if (fev1Per == null)
                        {
                            this.Data = "";
                            return;
                        }
                        this.Data = fev1Per.Fev1per;
                    }
                    else if (type == 3)
                    {
                        MvvRawPfmRecordAPIModel mvv = PfmRecordTool.GetMvvOptimunPfm(mvvList);
                        if (mvv == null)
                        {
                            this.Data = "";
                            return;
                        }
                        // Mvv and Vc are passed as their raw ToString values. Data then scales
                        // them by 1/100 and adds the unit.
                        this.Data = mvv.Mvv.ToString();
                    }
                    else if (type == 4)
                    {
                        VcRawPfmRecordAPIModel vc = PfmRecordTool.GetVcOptimunPfm(vcList);
                        if (vc == null)
                        {
                            this.Data = "";
                            return;
                        }
                        this.Data = vc.Vc.ToString();
                    }
                }
                else
                {
                    // Uses the best values already stored on the item. A missing result object or
                    // a missing best value blanks the label.
                    if (type == 1 || type == 2)
                    {
                        if (inspectionItem.FvcInspectionResult == null || inspectionItem.FvcInspectionResult.BestFev1per == null)
                        {
                            this.Data = "";
                            return;
                        }
                        this.Data = inspectionItem.FvcInspectionResult.BestFev1per.ToString();
                    }
                    else if (type == 3)
                    {
                        if (inspectionItem.MvvInspectionResult == null || inspectionItem.MvvInspectionResult.BestMvv == null)
                        {
                            this.Data = "";
                            return;
                        }
                        this.Data = inspectionItem.MvvInspectionResult.BestMvv.ToString();

                    }
                    else
                    {
                        // Every type other than 1, 2 or 3 lands here and reads the VC result.
                        if (inspectionItem.VcInspectionResult == null || inspectionItem.VcInspectionResult.BestVc == null)
                        {
                            this.Data = "";
                            return;
                        }
                        this.Data = inspectionItem.VcInspectionResult.BestVc.ToString();
                    }
                }

            }

        }


        /// <summary>
        /// Read by the constructor, InspectionSheet and ReadOnly. It must be assigned before those
        /// setters run for the extreme-speed layout to apply.
        /// </summary>
        public FormGlobalAttributes.ScreeningPageState _screeningEnum;
        public FormGlobalAttributes.ScreeningPageState ScreeningEnum
        {
            get { return _screeningEnum; }
            set { _screeningEnum = value; }
        }


        private bool _readOnly;
        /// <summary>
        /// Locks or unlocks both text boxes and both template buttons, then recomputes the view and
        /// apply buttons. A finished sheet overrides the rest.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                this.rtb_advice.Enabled = !value;
                this.rtb_note.Enabled = !value;
                this.btn_template.Enabled = btn_Template1.Enabled = !value;
                // Depends on InspectionSheet having been set first. Without a sheet, the
                // finished-sheet override is skipped.
                if (_inspectionSheet != null && _inspectionSheet.SheetStatus != 0)
                {
                    this.btn_viewreport.Enabled = true;
                    this.btn_viewreport.Text = ResourceCulture.GetString("workLedgerFormReadReportTitle");
                    this.btn_viewreport.BackColor = CommonColor.MainColorWithJaldeVexBlue;
                    FormManager.GetInstance().SetButtonNotEnabled(this.btn_apply, CommonColor.TextColorWithBreathDarkGray);
                    return;
                }
                // Past the override, the view button is enabled exactly when editing is allowed.
                this.btn_viewreport.Enabled = !value;
                if (value)
                {
                    this.btn_viewreport.BackColor = CommonColor.ButtonColorWithBreathDarkGray;
                    FormManager.GetInstance().SetButtonNotEnabled(this.btn_apply, Color.Black);
                }
                else
                {
                    this.btn_viewreport.BackColor = CommonColor.MainColorWithJaldeVexBlue;

                    string role = GlobalAttributes.RoleStr;
                    //普通操作员无解读权限，主任医师有解读权限。
                    bool readMenu = ToolManager.CanOperate(role, ToolManager.RoleOperate.None);
                    bool readReport = ToolManager.CanOperate(role, ToolManager.RoleOperate.ReadReport);
                    // Same layout shift as the InspectionSheet setter. The offsets stack with any
                    // shift already applied there.
                    if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
                    {
                        this.btn_viewreport.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                        lbl_fev1title.Location = new Point(lbl_fev1title .Location.X, lbl_fev1title.Location.Y+ 10);
                        lbl_fev1per.Location = new Point(lbl_fev1per.Location.X, lbl_fev1per.Location.Y + 10);
                        btn_viewreport.Location = new Point(btn_viewreport.Location.X, btn_viewreport.Location.Y + 10);
                        btn_apply.Visible = false;
                    }
                    else if (ToolManager.PfmAdminAndOperator(role))
                    {
                        //主任医师和质控员可以申请解读
                        this.btn_apply.Visible = true;
                        // This caption maps to code 0 in btn_viewreport_Click.
                        this.btn_viewreport.Text = ResourceCulture.GetString("lvFormGenerReportTitle");
                        FormManager.GetInstance().SetButtonEnabled(this.btn_apply, true, CommonColor.MainColorWithJaldeVexBlue, CommonColor.TextColorWithBreathDarkGray);
                    }
                    else
                    {
                        // Other roles never see the apply button. The view button's caption
                        // chooses between code 0 when readReport holds and code 1 when it does
                        // not.
                        btn_apply.Visible = false;
                        //无解读权限，审核员显示解读报告，操作员显示申请解读
                        if (readReport)
                        {
                            //主任医师可解读
                            this.btn_viewreport.Text = ResourceCulture.GetString("lvFormGenerReportTitle");

                        }
                        else
                        {
                            //可申请解读
                            this.btn_viewreport.Text = "申请解读";
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Applies the theme colour, localized captions and a uniform 10.5 font. It then sizes the
        /// buttons to their text and sets the initial role-based layout.
        /// </summary>
        public NotePanel()
        {
            InitializeComponent();
            this.BackColor = CommonColor.BackgroupColorWithMainColor;
            // Sets the section titles and the apply button to the panel background instead of
            // their designer colours.
            this.daLabel1.BackColor = daLabel2.BackColor = btn_apply.BackColor = this.BackColor;
            btn_Template1.Text = ResourceCulture.GetString("pulmonaryScreeningFormTemplateTitle");
            btn_template.Text = ResourceCulture.GetString("pulmonaryScreeningFormTemplateTitle");
            this.btn_viewreport.Text = ResourceCulture.GetString("lvFormGenerReportTitle");
            this.daLabel2.Text = ResourceCulture.GetString("workLedgerFormDoctorAdviceTitle");
            this.daLabel1.Text = ResourceCulture.GetString("workLedgerFormOperatorAdviceTitle");
            btn_template.Font = ResourceCulture.GetFont(10.5f);
            btn_Template1.Font = ResourceCulture.GetFont(10.5f);
            btn_viewreport.Font = ResourceCulture.GetFont(10.5f);
            rtb_advice.Font = ResourceCulture.GetFont(10.5f);
            rtb_note.Font = ResourceCulture.GetFont(10.5f);
            lbl_fev1per.Font = ResourceCulture.GetFont(10.5f);
            lbl_fev1title.Font = ResourceCulture.GetFont(10.5f);
            daLabel1.Font = ResourceCulture.GetFont(10.5f);
            daLabel2.Font = ResourceCulture.GetFont(10.5f);
            rtb_note.Font = ResourceCulture.GetFont(10.5f);
            rtb_advice.Font = ResourceCulture.GetFont(10.5f);

            // Button width is the measured caption width plus 20. For example, a 40-pixel caption
            // gives a 60-pixel button, placed at 304 - 60 - 10 = 234 against the 304-pixel label.
            float width = FormManager.GetInstance().GetStringWidth(btn_Template1.Text, this.CreateGraphics(), btn_Template1.Font, int.MaxValue);
            btn_Template1.Size = new Size((int)(width + 20), btn_Template1.Height);
            btn_Template1.Location = new Point(this.daLabel1.Width - this.btn_Template1.Width - 10, btn_Template1.Location.Y);

            width = FormManager.GetInstance().GetStringWidth(btn_template.Text, this.CreateGraphics(), btn_template.Font, int.MaxValue);
            btn_template.Size = new Size((int)(width + 20), btn_template.Height);
            btn_template.Location = new Point(this.daLabel2.Width - this.btn_template.Width - 10, btn_template.Location.Y);

            width = FormManager.GetInstance().GetStringWidth(btn_viewreport.Text, this.CreateGraphics(), btn_viewreport.Font, int.MaxValue);
            btn_viewreport.Size = new Size((int)(width + 20), btn_viewreport.Height);
            // Centres the view button in panel3. With the 160-pixel panel and an 85-pixel button,
            // x is (160 - 85) * 0.5 = 37.5, truncated to 37.
            btn_viewreport.Location = new Point((int)((panel3.Width - this.btn_viewreport.Width) * 0.5), btn_viewreport.Location.Y);


            // Both boxes share one handler, which saves both fields of the sheet whichever box
            // loses focus.
            rtb_advice.LostFocus += new EventHandler(rtb_advice_LostFocus);
            rtb_note.LostFocus += new EventHandler(rtb_advice_LostFocus);
            // _sheetType is still 0 here, so Data takes the integer branch. The empty string fails
            // to parse and the label is cleared.
            this.Data = "";

            string role = GlobalAttributes.RoleStr;
            bool readMenu = ToolManager.CanOperate(role, ToolManager.RoleOperate.None);
            bool readReport = ToolManager.CanOperate(role, ToolManager.RoleOperate.ReadReport);

            // No setter has run yet, so this compares the field's default value. ReadOnly and
            // InspectionSheet repeat these decisions once the real screening state is known.
            if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
            {
                this.btn_viewreport.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                lbl_fev1title.Location = new Point(lbl_fev1title.Location.X, lbl_fev1title.Location.Y + 10);
                lbl_fev1per.Location = new Point(lbl_fev1per.Location.X, lbl_fev1per.Location.Y + 10);
                btn_viewreport.Location = new Point(btn_viewreport.Location.X, btn_viewreport.Location.Y + 10);
                btn_apply.Visible = false;
            }
            else if (ToolManager.PfmAdminAndOperator(role))
            {
                this.btn_apply.Visible = true;
            }
            else
            {
                // Roles without the apply button get the same 10-pixel downward shift, which fills
                // the space the hidden button leaves.
                lbl_fev1title.Location = new Point(lbl_fev1title.Location.X, lbl_fev1title.Location.Y + 10);
                lbl_fev1per.Location = new Point(lbl_fev1per.Location.X, lbl_fev1per.Location.Y + 10);
                btn_viewreport.Location = new Point(btn_viewreport.Location.X, btn_viewreport.Location.Y + 10);
                btn_apply.Visible = false;
                if (readReport)
                {
                    //主任医师可解读
                    this.btn_viewreport.Text = ResourceCulture.GetString("lvFormGenerReportTitle");

                }
                else
                {
                    this.btn_viewreport.Text = "申请解读";
                }
            }

            // Same role gate as in InspectionSheet. Here it runs before any ReadOnly value exists.
            if (!ToolManager.PfmAdminAndOperator(role))
            {
                if (readMenu)
                {
                    //执检可操作，但是检查质控员不操作
                    this.btn_template.Visible = true;
                    rtb_advice.Enabled = true;
                }
                else
                {
                    this.btn_template.Visible = false;
                    rtb_advice.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Appends to the advice text and saves straight away. The save handler ignores both of its
        /// arguments.
        /// </summary>
        public void SetContent(string content)
        {
            this.rtb_advice.Text = this.rtb_advice.Text + content;
            rtb_advice_LostFocus(null, null);
        }
        /// <summary>
        /// Clears what is displayed but leaves the held sheet unchanged.
        /// </summary>
        public void ClearData()
        {
            rtb_note.Text = rtb_advice.Text = "";
            this.Data = "";
        }

        /// <summary>
        /// Copies both trimmed texts into the held sheet, notifies the listener, then sends the
        /// whole sheet to the server. Without a sheet, edits stay only in the boxes.
        /// </summary>
        void rtb_advice_LostFocus(object sender, EventArgs e)
        {
            if (this._inspectionSheet != null)
            {
                _inspectionSheet.Remark = rtb_note.Text.Trim();
                _inspectionSheet.Result = rtb_advice.Text.Trim();
                if (EditAdviceLister != null)
                {
                    EditAdviceLister(_inspectionSheet.Remark, _inspectionSheet.Result);
                }
                // Each save creates a new ResponseLister, and nothing in this panel reads the
                // response.
                DetectionClient.GetInstance().EditInspectionSheet(this._inspectionSheet, new ResponseLister());
            }
        }

        private void panel3_Click(object sender, EventArgs e)
        {
            // Focusing panel3 takes focus off whichever rich text box had it. This is how a click
            // on blank space raises that box's LostFocus save.
            panel3.Focus();
        }

        private void tableLayoutPanel1_Click(object sender, EventArgs e)
        {
            panel3.Focus();
        }
        /// <summary>
        /// Both template buttons share this handler and are told apart by their designer Tag.
        /// Nothing happens until a sheet is held.
        /// </summary>
        private void btn_template_Click(object sender, EventArgs e)
        {
            if (this._inspectionSheet != null)
            {
                Button button = sender as Button;
                string title = "";
                int state = 0;
                // Tag "1000" is the note button and opens state 4 with the operator title. Any
                // other tag opens state 2 with the doctor title.
                if (button.Tag.ToString() == "1000")
                {
                    title = ResourceCulture.GetString("pulmonaryScreeningFormOperatorTemplateTitle");
                    state = 4;
                }
                else
                {
                    title = ResourceCulture.GetString("pulmonaryScreeningFormDoctorTemplateTitle");
                    state = 2;
                }
                // The dialog is modal. The chosen template comes back through
                // SelectTemplateActionLister with the same state number.
                new AlertTemplateForm(state)
                {
                    Text = title,
                    SelectTemplateActionLister = new AlertTemplateForm.SelectTemplateActionHandler(SelectTemplateActionLister)
                }.ShowDialog();
            }
        }
        /// <summary>
        /// State 2 appends to the advice and state 4 appends to the note, and each then saves. Any
        /// other state is ignored.
        /// </summary>
        private void SelectTemplateActionLister(string template, int state)
        {
            if (state == 2)
            {
                rtb_advice.Text = rtb_advice.Text + template;
                rtb_advice_LostFocus(rtb_advice, null);

            }
            else if (state == 4)
            {
                rtb_note.Text = rtb_note.Text + template;
                rtb_advice_LostFocus(rtb_note, null);
            }
        }
        /// <summary>
        /// Checks that sync is enabled and that a sheet is held. It then grades the FVC and FEV1
        /// quality and either requests interpretation at once or asks for confirmation first.
        /// </summary>
        private void btn_apply_Click(object sender, EventArgs e)
        {
            // When sync is off, only the message is shown and no request is made.
            if (!RepositoryContainer.Enable)
            {
                new AlertBaseOKForm()
                {
                    NormalNoBtnError = "本账号已关闭数据自动同步功能，无法向上级机构申请解读！"
                }.ShowDialog();
                return;
            }
            if (_inspectionSheet == null)
            {
                return;
            }
            else
            {

                List<FvcPfmRecordAPIModel> fvcList = new List<FvcPfmRecordAPIModel>();
                List<FvcPfmRecordAPIModel> fvcListSmall = new List<FvcPfmRecordAPIModel>();
                // The last argument, 1, asks the tool to fill both the main and the small-airway
                // record lists from the held sheet.
                PfmRecordTool.RefInspectionSheetFvcPfmRecordList(_inspectionSheet, fvcList, fvcListSmall, 1);

                // int.Parse throws if the sheet's Age is not an integer string.
                int age = int.Parse(this._inspectionSheet.Age);
                char FvcQualityLevel;
                char Fev1QualityLevel;
                if (_inspectionSheet.SheetType == 1)
                {
                    // Only the first character of each grade string is used, so the grades are
                    // expected to be non-empty.
                    FvcQualityLevel = PfmRecordTool.GetFvcQualityLevel(fvcList, age).ToCharArray()[0];
                    Fev1QualityLevel = PfmRecordTool.GetFev1QualityLevel(fvcList, age).ToCharArray()[0];
                }
                else if (_inspectionSheet.SheetType == 2)
                {
                    string bigQualityLevel = PfmRecordTool.GetFvcQualityLevel(fvcList, age);
                    string bigFev1QualityLevel = PfmRecordTool.GetFev1QualityLevel(fvcList, age);
                    string smallQualityLevel = PfmRecordTool.GetFvcQualityLevel(fvcListSmall, age);
                    string smallFev1QualityLevel = PfmRecordTool.GetFev1QualityLevel(fvcListSmall, age);
                    string[] a1 = { bigQualityLevel, smallQualityLevel };
                    string[] a2 = { bigFev1QualityLevel, smallFev1QualityLevel };
                    // Max compares the grade strings, so the worse, later letter wins. For
                    // example, "B" and "D" give 'D'.
                    FvcQualityLevel = a1.Max().ToCharArray()[0];
                    Fev1QualityLevel = a2.Max().ToCharArray()[0];
                }
                else
                {
                    return;
                }
                string apply = "";
                // Grades A to C need no warning. A warning is chosen from the worse of the two
                // grades, naming both when they match. For example, FVC 'D' with FEV1 'B' warns
                // about FVC D, and FVC 'A' with FEV1 'E' warns about FEV1 E.
                if (FvcQualityLevel == 'D')
                {
                    if (Fev1QualityLevel == 'D')
                    {
                        apply = "FVC和FEV1质控等级为均为D，非可靠的测试结果，是否确认提交？";
                    }
                    else if (Fev1QualityLevel <= 'C')
                    {
                        apply = "FVC质控等级为D，非可靠的测试结果，是否确认提交？";
                    }
                    else if (Fev1QualityLevel == 'E')
                    {
                        apply = "FEV1质控等级为E，结果仅供临床参考，是否确认提交？";
                    }
                    else if (Fev1QualityLevel == 'F')
                    {
                        apply = "FEV1质控等级为F，检查结果不可接受，是否确认提交？";
                    }
                }
                else if (FvcQualityLevel == 'E')
                {
                    if (Fev1QualityLevel == 'E')
                    {
                        apply = "FVC和FEV1质控等级为均为E，结果仅供临床参考，是否确认提交？";
                    }
                    else if (Fev1QualityLevel <= 'D')
                    {
                        apply = "FVC质控等级为E，结果仅供临床参考，是否确认提交？";
                    }
                    else if (Fev1QualityLevel == 'F')
                    {
                        apply = "FEV1质控等级为F，检查结果不可接受，是否确认提交？";
                    }
                }
                else if (FvcQualityLevel == 'F')
                {
                    if (Fev1QualityLevel == 'F')
                    {
                        apply = "FVC和FEV1质控等级为均为F，检查结果不可接受，是否确认提交？";
                    }
                    else if (Fev1QualityLevel <= 'E')
                    {
                        apply = "FVC质控等级为F，检查结果不可接受，是否确认提交？";
                    }
                }
                else if (Fev1QualityLevel == 'D' && FvcQualityLevel <= 'C')
                {
                    apply = "FEV1质控等级为D，非可靠的测试结果，是否确认提交？";
                }
                else if (Fev1QualityLevel == 'E' && FvcQualityLevel <= 'D')
                {
                    apply = "FEV1质控等级为E，结果仅供临床参考，是否确认提交？";
                }
                else if (Fev1QualityLevel == 'F' && FvcQualityLevel <= 'E')
                {
                    apply = "FEV1质控等级为F，检查结果不可接受，是否确认提交？";
                }
                // With no warning text, the request goes straight to CallBackViewReportAction.
                if (string.IsNullOrEmpty(apply))
                {
                    CallBackViewReportAction();
                    return;
                }
                // The request is made only from the dialog's OK click. Dismissing the dialog any
                // other way sends nothing.
                AlertBaseOKForm f = new AlertBaseOKForm();
                f.NormalError = apply;
                f.OKButton.Text = "确认提交";
                f.OKButton.Click += new EventHandler(OKButton_Click);
                f.ShowDialog();
            }
        }
        void OKButton_Click(object sender, EventArgs e)
        {
            CallBackViewReportAction();
        }
        /// <summary>
        /// Copies the current texts into the sheet without a server save, then raises code 1. This
        /// is the same code a click on the 申请解读 caption produces.
        /// </summary>
        void CallBackViewReportAction()
        {
            if (this._inspectionSheet != null)
            {
                _inspectionSheet.Remark = rtb_note.Text.Trim();
                _inspectionSheet.Result = rtb_advice.Text.Trim();
            }
            if (ViewReportAction != null)
            {
                ViewReportAction(1);
            }
        }
        /// <summary>
        /// Saves the texts into the sheet, then turns the button's current caption into the action
        /// code. The captions set elsewhere therefore decide what this click does.
        /// </summary>
        private void btn_viewreport_Click(object sender, EventArgs e)
        {
            if (this._inspectionSheet != null)
            {
                _inspectionSheet.Remark = rtb_note.Text.Trim();
                _inspectionSheet.Result = rtb_advice.Text.Trim();
            }
            Button b = sender as Button;

            int type = 0;
            // Captions are compared as exact strings. Any caption not listed here, such as the
            // waiting caption, keeps the default code 0.
            if (b.Text == "申请解读")
            {
                type = 1;
            }
            else if (b.Text == ResourceCulture.GetString("lvFormGenerReportTitle"))
            {
                type = 0;
            }
            else if (b.Text == ResourceCulture.GetString("workLedgerFormReadReportTitle"))
            {
                type = 2;
            }
            else if (b.Text == ResourceCulture.GetString("qcDataListFormSureTitle"))
            {
                type = 3;
            }

            if (ViewReportAction != null)
            {
                ViewReportAction(type);
            }
        }

        /// <summary>
        /// Appends to the advice without calling the save handler, unlike SetContent.
        /// </summary>
        private void DiagnosticTemplateAction(string text)
        {
            rtb_advice.Text = rtb_advice.Text + text;
        }
        /// <summary>
        /// Clears both text boxes but, unlike ClearData, leaves the value label and the held sheet
        /// as they are.
        /// </summary>
        public void RemoveReport()
        {
            rtb_note.Text = rtb_advice.Text = "";
        }
    }
}

/*
 * Loads one inspection sheet's questionnaire through DetectionClient and shows it as
 * caption-plus-answer labels in six stacked sections: family history, risk factors, symptoms,
 * exacerbation history, clinical diagnosis and medication. Load starts the request and then blocks
 * in a modal loading dialog. The network callbacks post to the UI thread, where the success path
 * reads the result back from DetectionClient, copies it into a PatientAPIModel and hands it to
 * DataToForm. Each Setup method fills its labels and collapses or restores rows and Visible flags,
 * and SetStringHeightUI reads those settings when it sets the final heights.
 */
using BasicModule;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.PatientInfo
{
    /// <summary>
    /// Read-only view of the screening questionnaire for one inspection sheet. Set InspectionSheet
    /// before the form loads, because Load sends its Id to the server. Each section panel is
    /// resized to fit the answers and the measured text.
    /// </summary>
    public class AlertPatientInquireForm : Form
    {
        #region 参数定义

        /// <summary>
        /// 吸烟布局的高度
        /// </summary>
        private const int DANGERHEIGHT = 200;        
        /// <summary>
        /// 没有吸烟布局的高度
        /// </summary>
        private const int DANGERSMOKINGHIGHT = 120;
        /// <summary>
        /// 最近是否反复...布局的高度
        /// </summary>
        private const int RESPIRRATORYHEIGHT = 290;

        /// <summary>
        /// 只有痰量布局的高度
        /// </summary>
        private const int RESPIRRATORYPHLEGMHEIGHT = 40;


        /// <summary>
        /// 有急性加重布局，但没有加重就诊布局的高度
        /// </summary>
        private const int EXACERBATIONHIGHT = 250;     
        /// <summary>
        /// 没有急性加重布局的高度
        /// </summary>
        private const int EXACERBATIONHIGHTDETAILHIGHT = 80;

        /// <summary>
        /// 临床诊断有疾病类型布局高度
        /// </summary>
        private const int CLINICALHEIGHT = 120;
        /// <summary>
        /// 临床诊断没有疾病类型布局高度
        /// </summary>
        private const int CLINICALINCREASEDETAILHIGHT = 20;

        /// <summary>
        /// 治疗用药有药物布局高度
        /// </summary>
        private const int MEDICINEHEIGHT = 130;
        /// <summary>
        /// 治疗用药没有药物布局高度
        /// </summary>
        private const int MEDICINEDETAILHIGHT = 23;

        #endregion
        #region 参数
        /// <summary>
        /// 患者数据
        /// </summary>
        private PatientAPIModel _patient;

        /// <summary>
        /// 当前检测单对象
        /// </summary>
        public InspectionSheetAPIModel InspectionSheet;


        /// <summary>
        /// Captured in the constructor, on the UI thread, after InitializeComponent has created
        /// controls. Network callbacks post through it so that labels are only changed on the UI
        /// thread.
        /// </summary>
        private SynchronizationContext mSycContext;

        /// <summary>
        /// Reached only through the LoadingForm property, which replaces it when it has been
        /// disposed.
        /// </summary>
        private LoadingForm loadingForm;
        #endregion

        #region UI介面

        /// <summary>
        /// 获取加载界面
        /// </summary>
        private LoadingForm LoadingForm
        {
            // Timer is reset to false on every access, so each ShowDialog starts with the same
            // setting.
            get
            {
                // The dialog is created lazily on first access, so a form that never loads data
                // never builds one.
                if (this.loadingForm == null)
                    this.loadingForm = new LoadingForm();
                // A form shown with ShowDialog is hidden rather than disposed when it closes, so
                // the same instance is normally reused across loads. This check replaces it only
                // if it was disposed some other way.
                if (this.loadingForm.IsDisposed)
                    this.loadingForm = new LoadingForm();
                this.loadingForm.Timer = false;
                return this.loadingForm;
            }
        }
        #endregion

        /// <summary>
        /// Builds the controls, fits the form to the screen and sets colours. No request is sent
        /// here, because Load does that once InspectionSheet has been set.
        /// </summary>
        public AlertPatientInquireForm()
        {
            // Must run first, because every line below reads controls that it creates.
            this.InitializeComponent();
            // Caps the form at 810 px high. On a shorter work area it leaves 40 px spare, so a 768
            // px work area gives 728.
            int mHeightScreen = Screen.PrimaryScreen.WorkingArea.Height;
            if (mHeightScreen >= 810)
                Height = 810;
            else
                Height = mHeightScreen - 40;
            // Must stay after InitializeComponent. The WinForms context exists only once a control
            // has been created on this thread.
            mSycContext = SynchronizationContext.Current;
            // The outer table takes the shared main colour, while the inner table behind the
            // sections stays white.
            tableLayoutPanel1.BackColor = CommonColor.BackgroupColorWithMainColor;
            tableLayoutPanel3.BackColor = Color.White;
            // The designer centres the remark label. Top-left alignment makes a long, wrapped
            // remark start at its first line instead of floating in the middle of a tall row.
            noteLabel.TextAlign = ContentAlignment.TopLeft;
        }

        #region UI事件

        /// <summary>
        /// 加载问询数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PatientInfoForm_Load(object sender, EventArgs e)
        {
            // The server is asked for one sheet by its Id. A null InspectionSheet throws
            // NullReferenceException here, before any request is made.
            Dictionary<string, object> mParame = new Dictionary<string, object>();
            mParame["inspectionSheetId"] = InspectionSheet.Id;
            // Both handlers hang off one listener. Neither touches a control directly; each posts
            // its work to the UI thread through mSycContext.
            ResponseLister mlisten = new ResponseLister();
            mlisten.ResponseSuccess += new ResponseLister.ResponseSuccessHandler(LoadPatientSuccess);
            mlisten.ResponseError += new ResponseLister.ResponseErrorHandler(LaodPatientError);
            // Nothing is returned from this call that the form uses. The outcome arrives only
            // through the listener's two handlers.
            DetectionClient.GetInstance().LoadPatientInquire(mParame, mlisten);
            // ShowDialog blocks Load until a posted callback closes the loading form. Its modal
            // loop still pumps messages, so the posted success or error handler runs during this
            // call. The lines below run only after the data is on screen.
            this.LoadingForm.ShowDialog();

            // Clicking a section panel or the outer tables moves focus back to the scrollable
            // IllnessPanel, so it keeps focus while the user reads.
            foreach (System.Windows.Forms.Control control in IllnessPanel.Controls)
            {
                // TableLayoutPanel derives from Panel, so this test also matches tplIlness. Only
                // direct children of IllnessPanel are wired, so a click on a label inside a
                // section does not reach the handler.
                if (control is Panel)
                {
                    control.MouseClick += item_MouseClick;
                }
            }
            tableLayoutPanel1.MouseClick += item_MouseClick;
            tableLayoutPanel3.MouseClick += item_MouseClick;

            // The designer centres these three drug labels. Top-left alignment keeps a wrapped
            // list of drug names starting at the top of the shared row 2.
            oralLabel.TextAlign = inhalationLabel.TextAlign = otherLabel.TextAlign = ContentAlignment.TopLeft;
            // The handler ignores both arguments, so nulls are accepted here.
            item_MouseClick(null, null);
        }

        /// <summary>
        /// Setting Height in the constructor can already raise this event, so SetStringHeightUI may
        /// first run on the designer captions, before any answers have arrived.
        /// </summary>
        private void PatientInfoForm_SizeChanged(object sender, EventArgs e)
        {
            // Focus goes back to the scrolling container on every resize, as it does on clicks.
            IllnessPanel.Select();
            // Column 1 follows the form width, capped at MaxWidth - LeftWidth. A width of 0, as
            // while minimized, is skipped.
            if (Size.Width <= DetectionClient.MaxWidth - DetectionClient.LeftWidth)
            {
                if (Size.Width > 0)
                {
                    tableLayoutPanel1.ColumnStyles[1].Width = this.Size.Width;
                }
            }
            else
            {
                tableLayoutPanel1.ColumnStyles[1].Width = DetectionClient.MaxWidth - DetectionClient.LeftWidth;
            }
        
            // Wrapped text heights depend on label widths, so every resize measures the texts
            // again.
            this.SetStringHeightUI();
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_MouseClick(object sender, MouseEventArgs e)
        {
            IllnessPanel.Select();
        }


        /// <summary>
        /// 错误回调
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMg">错误信息</param>
        /// <param name="parames">参数</param>
        private void LaodPatientError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // May run off the UI thread. Only the error code is passed on; the message and
            // parameters are dropped.
            mSycContext.Post(LaodPatientError, errorCode);
        }

        /// <summary>
        /// This one-argument overload matches SendOrPostCallback, which is why Post picks it.
        /// </summary>
        private void LaodPatientError(object state)
        {
            // Closing the loading dialog ends its modal loop only after this handler returns. The
            // error box below therefore opens from inside that loop, and Load resumes only after
            // the user dismisses it.
            this.LoadingForm.Close();
            AlertErrorForm(state);
        }

        /// <summary>
        /// 请求患者问询成功
        /// </summary>
        /// <param name="response"></param>
        /// <param name="parames"></param>
        private void LoadPatientSuccess(Object response, Dictionary<string, object> parames)
        {
            // Posts null. The result is read again from DetectionClient on the UI thread rather
            // than taken from this response.
            mSycContext.Post(LoadPatientSuccess, null);
        }

        /// <summary>
        /// Runs on the UI thread. The state is always null here, because the posting overload
        /// passes null.
        /// </summary>
        private void LoadPatientSuccess(object state)
        {
            // As on the error path, the form is filled while the loading dialog's loop is still
            // unwinding. The lines after ShowDialog in Load therefore see the filled labels.
            this.LoadingForm.Close();

            // A null result leaves every label with only its caption. No section heights are
            // recalculated on this path.
            Model.PatientInquire model = BasicModule.DetectionClient.GetInstance().GetPatientInqure();
            if (null == model)
            {
                // InitForm resets only the label text. Visible flags and row heights left by an
                // earlier load stay as they were.
                this.InitForm();
                return;
            }
            // _patient is created once and reused on later loads.
            if (null == _patient)
                _patient = new PatientAPIModel();

            // DataToForm reads DangerFactors, DiseaseSymptom, CopdHistory, DiagnosticInfo,
            // MedicineRecord and FamilyIllness from _patient, so those members must be filled by
            // this copy for anything beyond captions to appear.
            ToolManager.ModelCopy(model, _patient);
            this.DataToForm(_patient);
        }
        #endregion

        /// <summary>
        /// 提示错误窗口
        /// </summary>
        private void AlertErrorForm(Object state)
        {
            // A null state means no error code came back, so the generic failure flag is shown
            // instead of a message.
            if (null == state)
            {
                new AlertBaseOKForm() { ResponseFail = true }.ShowDialog();
                return;
            }
            // Otherwise the state, which the error overload set to the error code, is shown as
            // text. The dialog is modal and blocks until it is dismissed.
            new AlertBaseOKForm() { ResponseError = state.ToString() }.ShowDialog();

       
        }
        #region 数据转换

        /// <summary>
        /// 页面显示默认文字
        /// </summary>
        private void InitForm()
        {
            // Writes the caption-only text back into every answer label. The phlegm amount, colour
            // and remark captions here contain padding spaces that the designer text and the Setup
            // fallbacks do not use.
            this.familyIllnessLabel.Text = "家族患病史：";
            this.smokingLabel.Text = "是否吸烟：";
            this.smokingTimeLabel.Text = "吸烟年限：";
            this.noSmokingTimeLabel.Text = "戒烟年限：";
            this.smokingTypeLabel.Text = "吸烟类型：";
            this.smokingNumberLabel.Text = "每天支数：";
            this.dustLabel.Text = "是否经常接触粉尘、有害气体：";
            this.repeatedInfectionLabel.Text = "既往（或幼年）反复呼吸道感染或有长期呼吸道症状病史：";
            this.oftenExposedLabel.Text = "既往是否经常暴露于生物燃料烟雾：";

            this.coughLabel.Text = "反复咳嗽：";
            this.phlegmLabel.Text = "反复咳痰：";
            this.phlegmNumberLabel.Text = "痰    量：";//痰量
            this.phlegmColorLabel.Text = "颜  色：";//颜色
            this.chestLabel.Text = "反复胸闷：";
            this.respiteLabel.Text = "多次喘息：";
            this.wheezingLabel.Text = "活动后气促：";
            this.noteLabel.Text = "备    注：";//备注
            // One chained assignment gives all five duration labels in column 1 of the symptom
            // table the same caption.
            this.coughTimeLabel.Text = this.phlegmTimeLabel.Text = this.chestTimeLabel.Text = this.respiteTimeLabel.Text = this.wheezingTimeLabel.Text = "已持续：";//已持续

            this.acuteExacerbationLabel.Text = "过去一年急性加重：";
            this.acuteExacerbationNumberLabel.Text = "发生急性加重：";//急性加重
            this.outpatientNumberLabel.Text = "因加重去当地诊所/门诊：";//加重门诊
            this.emergencyNumberLabel.Text = "急诊：";//急诊
            this.hospitalizationNumberLabel.Text = "住院：";//住院
            this.ICUNumberLabel.Text = "ICU：";
            this.needOralLabel.Text = "需要口服或静脉激素：";
            this.antibioticsLabel.Text = "需要用抗菌素治疗：";

            this.recentIllnessLabel.Text = "最近就诊病情：";
            this.illnessTypeLabel.Text = "疾病类型：";
            this.respiratoryIllnessLabel.Text = "其他呼吸系统疾病：";
            this.noRespiratoryIllnessLabel.Text = "其他非呼吸系统疾病：";
            this.oldYearMedicineLabel.Text = "过去一年使用治疗呼吸系统疾病的药物：";
            this.oralLabel.Text = "口服药物：";
            this.inhalationLabel.Text = "吸入药物：";
            this.otherLabel.Text = "其他药物：";
            this.durationLabel.Text = "持续使用时间：";
        }
        /// <summary>
        /// 患者信息转换到页面
        /// </summary>
        /// <param name="patient"></param>
        private void DataToForm(PatientAPIModel patient)
        {
            // Each section arrives as its own JSON string and is parsed on its own. A section that
            // yields null, or lacks "question", falls back to caption-only labels.
            Dictionary<string, object> dangerinfo = PfmRecordTool.GetDictWithJson(patient.DangerFactors);
            Dictionary<string, object> disease = PfmRecordTool.GetDictWithJson(patient.DiseaseSymptom);
            Dictionary<string, object> copd = PfmRecordTool.GetDictWithJson(patient.CopdHistory);
            Dictionary<string, object> diagnostic = PfmRecordTool.GetDictWithJson(patient.DiagnosticInfo);
            Dictionary<string, object> medicien = PfmRecordTool.GetDictWithJson(patient.MedicineRecord);
            // The Setup methods must run before SetStringHeightUI. It reads the Visible flags and
            // row heights that they set.
            SetupDangerFactors(dangerinfo);
            SetupDiseaseSymptom(disease);
            SetupCopdHistory(copd);
            SetupDiagnosticInfo(diagnostic);
            SetupMedicineRecord(medicien);
            // FamilyIllness is plain text, not JSON. It goes through ToolManager.RemoveLastCommma
            // and is appended to the caption. It is set before SetStringHeightUI because row 0 of
            // tplIlness is sized from this label's text.
            familyIllnessLabel.Text = "家族患病史：" + ToolManager.RemoveLastCommma(patient.FamilyIllness);
            // Measures after every label has its final text, so the heights match what is shown.
            SetStringHeightUI();
           
        }

        /// <summary>
        /// 危险因素
        /// </summary>
        /// <param name="dict"></param>
        private void SetupDangerFactors(Dictionary<string, object> dict)
        {
            // Restores the full smoking layout, so a form reused after a "never smoked" answer
            // does not keep its collapsed rows.
            if (null == dict || !dict.Keys.Contains("question"))
            {                
                // In the designer, row 2 is a percent row and row 3 an absolute row. The same 20
                // therefore gives row 2 a 20 percent share and row 3 a height of 20 px.
                tplDanger.RowStyles[2].Height = tplDanger.RowStyles[3].Height = 20;
                dangerPanel.Height = DANGERHEIGHT;
                // All four smoking detail labels are shown again, even though their answers are
                // blank.
                noSmokingTimeLabel.Visible = smokingTimeLabel.Visible = smokingNumberLabel.Visible = smokingTypeLabel.Visible = true;                 
                smokingLabel.Text = "是否吸烟：";
                smokingTimeLabel.Text = "吸烟年限：";
                noSmokingTimeLabel.Text = "戒烟年限：";
                smokingTypeLabel.Text = "吸烟类型：";
                smokingNumberLabel.Text = "每天支数：";
                dustLabel.Text = "是否经常接触粉尘、有害气体：";
                repeatedInfectionLabel.Text = "既往（或幼年）反复呼吸道感染或有长期呼吸道症状病史：";
                oftenExposedLabel.Text = "既往是否经常暴露于生物燃料烟雾：";             
                return;

            }
            // "question" is a JSON array of {key, answer} items, and answer is itself a JSON
            // object holding at least "state". A missing key throws KeyNotFoundException.
            ArrayList list = JsonConvert.DeserializeObject<ArrayList>(dict["question"].ToString());
            // Items are applied in array order. If a key appears twice, the later item overwrites
            // the earlier one's text.
            foreach (Object o in list)
            {
                Dictionary<string, object> item = PfmRecordTool.GetDictWithJson(o.ToString());
                string key = item["key"].ToString();
                Dictionary<string, object> valueDict = PfmRecordTool.GetDictWithJson(item["answer"].ToString());
                if (key == "smoking")
                {
                    smokingLabel.Text = "是否吸烟：" + valueDict["state"].ToString();
                    // "Never smoked" hides the four detail labels and collapses row 2 (durations)
                    // and its spacer row 3.
                    if (valueDict["state"].ToString() == "从不吸烟")
                    {
                        noSmokingTimeLabel.Visible = smokingTimeLabel.Visible = smokingNumberLabel.Visible = smokingTypeLabel.Visible = false;
                        tplDanger.RowStyles[2].Height = tplDanger.RowStyles[3].Height = 0;
                        // 160 keeps the remaining rows at 20 px. The absolute rows 1, 5, 7 and 9
                        // take 80 px, and the 80 px left is shared equally by the four 20 percent
                        // rows 0, 4, 6 and 8, 20 px each.
                        dangerPanel.Height = 160;
                    }
                    else
                    {
                        // "Still smoking" has no quit duration, so only that label is hidden.
                        if (valueDict["state"].ToString() == "仍在吸烟")
                        {
                            //无需获取数据
                            noSmokingTimeLabel.Visible = false;
                        }
                        else
                        {
                            noSmokingTimeLabel.Visible = true;
                            // The quit duration is appended as an object, so a null value prints
                            // nothing before the unit, and a missing key throws
                            // KeyNotFoundException. The unit comes from the localized string
                            // "pulmonaryScreeningFormYearTitle".
                            noSmokingTimeLabel.Text = "戒烟年限：" + valueDict["noSmokeAge"] + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle");
                        }
                        // smokeAge and type are read for every answer except "never smoked". Each
                        // must be present, or the indexer throws.
                        smokingTimeLabel.Text = "吸烟年限：" + valueDict["smokeAge"] + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle");
                        smokingTypeLabel.Text = "吸烟类型：" + valueDict["type"].ToString();
                        smokingTimeLabel.Visible = smokingNumberLabel.Visible = smokingTypeLabel.Visible = true;
                        // Only this type records a per-day count, so any other type hides the
                        // count label.
                        if (valueDict["type"].ToString() == "卷烟")
                        {
                            // count is read only for this type. Other answers may leave it out.
                            smokingNumberLabel.Text = "每天支数：" + valueDict["count"].ToString();
                        }
                        else
                        {
                            // Only the label is hidden. Its text keeps whatever an earlier load
                            // wrote.
                            smokingNumberLabel.Visible = false;
                        }
                        // 120 / 6 = 20 in integer division, which restores the 20 px rows
                        // collapsed above.
                        tplDanger.RowStyles[2].Height = tplDanger.RowStyles[3].Height = DANGERSMOKINGHIGHT / 6;
                        dangerPanel.Height = DANGERHEIGHT;
                    }
                }
                else if (key == "gas")
                {
                    dustLabel.Text = "是否经常接触粉尘、有害气体：" + valueDict["state"].ToString();
                }
                else if (key == "biofuel")
                {
                    oftenExposedLabel.Text = "既往是否经常暴露于生物燃料烟雾：" + valueDict["state"].ToString();
                }
                else
                {
                    // Any key other than smoking, gas and biofuel lands here. An unexpected key
                    // therefore overwrites the infection history answer.
                    repeatedInfectionLabel.Text = "既往（或幼年）反复呼吸道感染或有长期呼吸道症状病史：" + valueDict["state"].ToString();
                }
            }

        }

        /// <summary>
        /// 呼吸疾病症状
        /// </summary>
        /// <param name="dict"></param>
        private void SetupDiseaseSymptom(Dictionary<string, object> dict)
        {
            // Indexed by row / 2. Slot 2 is blank because row 4 holds the phlegm amount and
            // colour, not a symptom.
            string[] title = new string[] { "反复咳嗽：", "反复咳痰：", "", "反复胸闷：", "多次喘息：", "活动后气促：" };

            if (dict == null || !dict.Keys.Contains("question"))
            {
                // Content sits on even rows and 20 px spacers on odd rows, so only even rows are
                // visited. Row 4 gets the amount and colour captions.
                for (int i = 0; i < tplRespiratory.RowCount; i += 2)
                {
                    System.Windows.Forms.Control control0 = tplRespiratory.GetControlFromPosition(0, i);
                    System.Windows.Forms.Control control1 = tplRespiratory.GetControlFromPosition(1, i);
                    // Row 12 holds panel12 rather than a pair of labels, so the loop passes over
                    // it. The remark is reset separately below.
                    if (control0 is DALabel && control1 is DALabel)
                    {
                        DALabel label0 = control0 as DALabel;
                        DALabel label1 = control1 as DALabel;
                        if (i == 4)
                        {
                            label0.Text = "痰量：";
                            label1.Text = "颜色：";
                        }
                        else
                        {
                            label0.Text = title[i / 2];
                            label1.Text = "已持续：";
                        }
                    }
                }
                // This path leaves the duration labels' Visible flags and the row 4 and 5 heights
                // as an earlier load set them.
                noteLabel.Text = "备注：";
                return;

            }
            // Fills one symptom row. Column 0 gets caption plus state, and column 1 the duration,
            // shown only when the state is "有". It returns 0 only because Func needs a result.
            Func<int, String, Object, int> repeat = (index, state, months) =>
            {
                int count = index / 2;
                // "as" yields null when the cell holds no DALabel. The lambda assumes that cur
                // always points at a label row.
                DALabel label = tplRespiratory.GetControlFromPosition(0, index) as DALabel;
                DALabel time = tplRespiratory.GetControlFromPosition(1, index) as DALabel;
                label.Text = title[count] + state;
                if (state == "有")
                {
                    time.Visible = true;
                    // Only the "yes" path below passes a value. For "no", the call sends null, and
                    // the duration label is hidden anyway.
                    if (null != months)
                    {
                        // months is a whole number of months split into years and remainder. For
                        // example, 27 gives 2 years and 3 months. A null months leaves the
                        // duration text as it was.
                        int year = int.Parse(months.ToString()) / 12;
                        int y = int.Parse(months.ToString()) - year * 12;
                        String month = "已持续：" + year + ResourceCulture.GetString("pulmonaryScreeningFormYearTitle") + y + "月";
                        time.Text = month;
                    }
                }
                else
                {
                    time.Visible = false;
                }
                return 0;
            };
            // Position times 2 gives the table row: cough 0, expectoration 2, chestTightness 6,
            // breathing 8, panting 10. Any key not in this array has no row to write to.
            String[] keys = new String[] { "cough", "expectoration", "", "chestTightness", "breathing", "panting" };

            ArrayList list = JsonConvert.DeserializeObject<ArrayList>(dict["question"].ToString());
            foreach (Object o in list)
            {
                Dictionary<string, object> item = PfmRecordTool.GetDictWithJson(o.ToString());
                string key = item["key"].ToString();
                Dictionary<string, object> valueDict = PfmRecordTool.GetDictWithJson(item["answer"].ToString());
                String state = valueDict["state"].ToString();
                int cur = keys.ToList().IndexOf(key) * 2;
                // time is read only for a "yes" answer. A "yes" item without "time" throws
                // KeyNotFoundException, while a "no" item may leave it out.
                if (state == "有")
                {
                    repeat(cur, state, valueDict["time"]);
                }
                else
                {
                    repeat(cur, state, null);
                }
                // The expectoration answer also drives the amount and colour row. No other symptom
                // key changes any row height.
                if (key == "expectoration")
                {
                    if (state == "有")
                    {
                        // amount and color are required only when the answer is "yes".
                        phlegmNumberLabel.Text = "痰量：" + valueDict["amount"].ToString();
                        phlegmColorLabel.Text = "颜色：" + valueDict["color"].ToString();
                        // This panel height is provisional, because SetStringHeightUI replaces it.
                        // What that method reads is whether row 4 has height 0.
                        respiratoryPanel.Height = RESPIRRATORYHEIGHT;
                        // Row 4 is a percent row in the designer and row 5 an absolute spacer. The
                        // same 20 therefore means a 20 percent share for row 4 and a 20 px gap for
                        // row 5.
                        tplRespiratory.RowStyles[4].Height = tplRespiratory.RowStyles[5].Height = 20;
                    }
                    else
                    {
                        // This uses the 250 constant named for the exacerbation section.
                        // SetStringHeightUI later replaces the height with 250 plus the remark
                        // height and 10.
                        respiratoryPanel.Height = EXACERBATIONHIGHT;
                        tplRespiratory.RowStyles[4].Height = tplRespiratory.RowStyles[5].Height = 0;
                    }
                }

            }
            // A missing or empty remark shows only the caption.
            if (dict.Keys.Contains("remark"))
            {
                noteLabel.Text = "备注：" + (String.IsNullOrEmpty(dict["remark"].ToString()) ? "" : dict["remark"].ToString());
            }
            else
            {
                noteLabel.Text = "备注：";
            }

        }

        /// <summary>
        /// 呼吸病病史
        /// </summary>
        /// <param name="dict"></param>
        private void SetupCopdHistory(Dictionary<string, object> dict)
        {
            // Resets to the expanded layout, with rows 2 to 7 at 20 px, so that no earlier
            // collapse is left behind.
            if (dict == null || !dict.Keys.Contains("question"))
            {
                acuteExacerbationLabel.Text = "过去一年急性加重：";
                acuteExacerbationNumberLabel.Text = "发生急性加重：";
                outpatientNumberLabel.Text = "因加重去当地诊所/门诊：";
                emergencyNumberLabel.Text = "急诊：";
                hospitalizationNumberLabel.Text = "住院：";
                ICUNumberLabel.Text = "ICU：";
                needOralLabel.Text = "需要口服或静脉激素：";
                antibioticsLabel.Text = "需要用抗菌素治疗：";
                // The expanded exacerbation panel is 250 px high, the same value the "yes" branch
                // below uses.
                exacerbationPanel.Height = EXACERBATIONHIGHT;
                acuteExacerbationNumberLabel.Visible = outpatientNumberLabel.Visible = emergencyNumberLabel.Visible = hospitalizationNumberLabel.Visible = ICUNumberLabel.Visible = true;
                // Rows 2, 4 and 6 are percent rows and rows 3, 5 and 7 are absolute rows, so 20
                // means a percent share for the first three and pixels for the rest.
                tplExacerbation.RowStyles[2].Height = tplExacerbation.RowStyles[3].Height = tplExacerbation.RowStyles[4].Height = tplExacerbation.RowStyles[5].Height = tplExacerbation.RowStyles[6].Height = tplExacerbation.RowStyles[7].Height = 20;
                return;

            }
            // Keys other than "medicalHistory" and "hormone" are all written to the antibiotics
            // label.
            ArrayList list = JsonConvert.DeserializeObject<ArrayList>(dict["question"].ToString());
            foreach (Object o in list)
            {
                Dictionary<string, object> item = PfmRecordTool.GetDictWithJson(o.ToString());
                string key = item["key"].ToString();
                Dictionary<string, object> valueDict = PfmRecordTool.GetDictWithJson(item["answer"].ToString());
                // state is read before the key is checked, so every item in this section must
                // carry a "state", whatever its key.
                String state = valueDict["state"].ToString();

                if (key == "medicalHistory")
                {
                    acuteExacerbationLabel.Text = "过去一年急性加重：" + state;
                    if (state == "有")
                    {
                        // Restores the full layout inside the loop, so a "yes" answer undoes a
                        // collapse left by an earlier load.
                        exacerbationPanel.Height = EXACERBATIONHIGHT;
                        acuteExacerbationNumberLabel.Visible = outpatientNumberLabel.Visible = emergencyNumberLabel.Visible = hospitalizationNumberLabel.Visible = ICUNumberLabel.Visible = true;
                        tplExacerbation.RowStyles[2].Height = tplExacerbation.RowStyles[3].Height = tplExacerbation.RowStyles[4].Height = tplExacerbation.RowStyles[5].Height = tplExacerbation.RowStyles[6].Height = tplExacerbation.RowStyles[7].Height = 20;
                        // Counts are appended as they come. A null count prints nothing before
                        // "次".
                        acuteExacerbationNumberLabel.Text = "发生急性加重：" + valueDict["aggravateTimes"] + "次";
                        outpatientNumberLabel.Text = "因加重去当地诊所/门诊：" + valueDict["outpatientTimes"] + "次";
                        emergencyNumberLabel.Text = "急诊：" + valueDict["emergencyTimes"] + "次";
                        hospitalizationNumberLabel.Text = "住院：" + valueDict["inHospitalTime"] + "次";
                        ICUNumberLabel.Text = "ICU：" + valueDict["ICU"] + "次";

                    }
                    else
                    {
                        // With no exacerbation, rows 2 to 7 collapse and only the header and the
                        // two yes/no rows stay.
                        exacerbationPanel.Height = MEDICINEHEIGHT;
                        acuteExacerbationNumberLabel.Visible = outpatientNumberLabel.Visible = emergencyNumberLabel.Visible = hospitalizationNumberLabel.Visible = ICUNumberLabel.Visible = false;
                        tplExacerbation.RowStyles[2].Height = tplExacerbation.RowStyles[3].Height = tplExacerbation.RowStyles[4].Height = tplExacerbation.RowStyles[5].Height = tplExacerbation.RowStyles[6].Height = tplExacerbation.RowStyles[7].Height = 0;
                    }
                }
                else if (key == "hormone")
                {
                    needOralLabel.Text = "需要口服或静脉激素：" + state;
                }
                else
                {
                    antibioticsLabel.Text = "需要用抗菌素治疗：" + state;
                }
            }

        }

        /// <summary>
        /// 临床诊断
        /// </summary>
        /// <param name="dict"></param>
        private void SetupDiagnosticInfo(Dictionary<string, object> dict)
        {
            if (dict == null || !dict.Keys.Contains("question"))
            {
                recentIllnessLabel.Text = "最近就诊病情：";
                illnessTypeLabel.Text = "疾病类型：";
                sureTimeLabel.Text = "确诊时间：";
                respiratoryIllnessLabel.Text = "其他呼吸系统疾病：";
                noRespiratoryIllnessLabel.Text = "其他非呼吸系统疾病：";
                // The 120 px set here is provisional. SetStringHeightUI always reassigns
                // clinicalPanel.Height afterwards.
                clinicalPanel.Height = CLINICALHEIGHT;
                // Rows 2 and 4 are percent rows and rows 3 and 5 absolute spacers.
                // SetStringHeightUI then overwrites rows 2 and 4 with measured text heights.
                tplClinical.RowStyles[2].Height = tplClinical.RowStyles[3].Height = tplClinical.RowStyles[4].Height = tplClinical.RowStyles[5].Height = 20;
                illnessTypeLabel.Visible =  respiratoryIllnessLabel.Visible = noRespiratoryIllnessLabel.Visible = sureTimeLabel.Visible = true;
                return;
            }
            // Unlike the other sections, "question" here is a single JSON object, not an array.
            // Its answer carries "state" and a "detail" array.
            Dictionary<string, object> question = PfmRecordTool.GetDictWithJson(dict["question"].ToString());
            // answer must carry "state". For any state other than "unknown" it must also carry
            // "detail", which is read below.
            Dictionary<string, object> answer = PfmRecordTool.GetDictWithJson(question["answer"].ToString());

            recentIllnessLabel.Text = "最近就诊病情：" + answer["state"].ToString();
            // "Unknown" hides the type, date and other-disease rows and skips reading "detail".
            if (answer["state"].ToString() == "不详")
            {
                // Provisional like the other branch. SetStringHeightUI replaces this 80 px with a
                // height built from the measured other-disease lines.
                clinicalPanel.Height = EXACERBATIONHIGHTDETAILHIGHT;
                tplClinical.RowStyles[2].Height = tplClinical.RowStyles[3].Height = tplClinical.RowStyles[4].Height = tplClinical.RowStyles[5].Height = 0;
                illnessTypeLabel.Visible = respiratoryIllnessLabel.Visible = noRespiratoryIllnessLabel.Visible = sureTimeLabel.Visible = false;
                
                return;
            }
            clinicalPanel.Height = CLINICALHEIGHT;
            // Restores rows and labels before reading detail, so a form that showed "unknown" on
            // an earlier load becomes fully visible again.
            tplClinical.RowStyles[2].Height = tplClinical.RowStyles[3].Height = tplClinical.RowStyles[4].Height = tplClinical.RowStyles[5].Height = 20;
            illnessTypeLabel.Visible = respiratoryIllnessLabel.Visible = noRespiratoryIllnessLabel.Visible = sureTimeLabel.Visible = true;

            ArrayList list = JsonConvert.DeserializeObject<ArrayList>(answer["detail"].ToString());
            foreach (Object o in list)
            {
                Dictionary<string, object> item = PfmRecordTool.GetDictWithJson(o.ToString());
                Dictionary<string, object> valueDict = PfmRecordTool.GetDictWithJson(item["answer"].ToString());
                // Each detail item needs "state" as well as "key". Both are read before the key
                // decides which label to write.
                String state = valueDict["state"].ToString();
                string key = item["key"].ToString();
                if (key == "type")
                {
                    // Only this exact text is shown alone. Any other state is treated as a subtype
                    // and shown after the fixed chronic obstructive prefix and a hyphen.
                    if (state == "非慢性阻塞性疾病")
                    {
                        illnessTypeLabel.Text = "疾病类型：非慢性阻塞性疾病";
                    }
                    else
                    {
                        illnessTypeLabel.Text = "疾病类型：慢性阻塞性疾病-" + state;
                    }
                    // "time" must be convertible by ConvertToDateTime. It is shown as yyyy-MM-dd.
                    sureTimeLabel.Text = "确诊时间：" + ToolManager.ConvertToDateTime(valueDict["time"].ToString()).ToString("yyyy-MM-dd");
                }
                else
                {
                    // The state is a list separated by ", ". Empty entries are dropped and the
                    // rest are joined with "、", so "A, , B" becomes "A、B".
                    String[] arr = state.Split(new String[] { ", " }, StringSplitOptions.None);
                    String text = "";
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(arr[i]))
                        {
                            text += arr[i] + "、";
                        }
                    }
                    if (text.Length > 0)
                    {
                        // Removes the trailing "、" added after the last entry.
                        text = text.Remove(text.Length - 1, 1);
                    }

                    // Every detail key other than "type" and this one is written to the
                    // non-respiratory line.
                    if (key == "otherRespiratoryDisease")
                    {
                        respiratoryIllnessLabel.Text = "其他呼吸系统疾病：" + text;

                    }
                    else
                    {
                        noRespiratoryIllnessLabel.Text = "其他非呼吸系统疾病：" + text;
                    }
                }
            }
        }

        /// <summary>
        /// 治疗用药
        /// </summary>
        /// <param name="dict"></param>
        private void SetupMedicineRecord(Dictionary<string, object> dict)
        {
            if (dict == null || !dict.Keys.Contains("question"))
            {

                oldYearMedicineLabel.Text = "过去一年使用治疗呼吸系统疾病的药物：";
                oralLabel.Text = "口服药物：";
                inhalationLabel.Text = "吸入药物：";
                otherLabel.Text = "其他药物：";
                durationLabel.Text = "持续使用时间：";
                medicinePanel.Height = MEDICINEHEIGHT;
                // Rows 2 and 4 are percent rows, so 23 is a percent share. Rows 3 and 5 start at
                // 15 px in the designer, and both paths that show the drug rows set them to 20.
                tplMedicine.RowStyles[2].Height = tplMedicine.RowStyles[4].Height = MEDICINEDETAILHIGHT;
                tplMedicine.RowStyles[3].Height = tplMedicine.RowStyles[5].Height = 20;
                oralLabel.Visible = inhalationLabel.Visible = otherLabel.Visible = durationLabel.Visible = true;
                return;
            }
            // Like the diagnosis section, question here is a single JSON object. Its answer holds
            // "state", the optional drug keys and "duration".
            Dictionary<string, object> question = PfmRecordTool.GetDictWithJson(dict["question"].ToString());
            Dictionary<string, object> answer = PfmRecordTool.GetDictWithJson(question["answer"].ToString());
            oldYearMedicineLabel.Text = "过去一年使用治疗呼吸系统疾病的药物：" + answer["state"].ToString();
            if (answer["state"].ToString() == "有")
            {
                medicinePanel.Height = MEDICINEHEIGHT;
                tplMedicine.RowStyles[2].Height = tplMedicine.RowStyles[4].Height = MEDICINEDETAILHIGHT;
                tplMedicine.RowStyles[3].Height = tplMedicine.RowStyles[5].Height = 20;
                // The four detail labels are shown again before they are filled, so a "no" from an
                // earlier load does not leave them hidden.
                oralLabel.Visible = inhalationLabel.Visible = otherLabel.Visible = durationLabel.Visible = true;

                //口服药物
                if (answer.Keys.Contains("oral"))
                {
                    // The first three characters of the value are removed, so the value needs at
                    // least three characters. When nothing is left, "有" is shown; a missing key
                    // shows "无".
                    oralLabel.Text = "口服药物：" + (String.IsNullOrEmpty(answer["oral"].ToString().Remove(0, 3)) ? "有" : answer["oral"].ToString().Remove(0, 3));

                }
                else
                {
                    oralLabel.Text = "口服药物：无";
                }
                //吸入性激素
                if (answer.Keys.Contains("inhalation"))
                {
                    inhalationLabel.Text = "吸入药物：" + (String.IsNullOrEmpty(answer["inhalation"].ToString().Remove(0, 3)) ? "有" : answer["inhalation"].ToString().Remove(0, 3));
                }
                else
                {
                    inhalationLabel.Text = "吸入药物：无";
                }
                //其他药物
                if (answer.Keys.Contains("other"))
                {
                    otherLabel.Text = "其他药物：" + (String.IsNullOrEmpty(answer["other"].ToString().Remove(0, 3)) ? "有" : answer["other"].ToString().Remove(0, 3));
                }
                else
                {
                    //无
                    otherLabel.Text = "其他药物：无";
                }
                // duration is required whenever the answer is "yes". It is shown as sent, without
                // a unit.
                durationLabel.Text = "持续使用时间：" + answer["duration"].ToString();
            }
            else
            {
                // Only the header row remains. Rows 2 to 5 are collapsed and the labels hidden.
                medicinePanel.Height = 44;
                tplMedicine.RowStyles[2].Height = tplMedicine.RowStyles[3].Height = tplMedicine.RowStyles[4].Height = tplMedicine.RowStyles[5].Height = 0;
                oralLabel.Visible = inhalationLabel.Visible = otherLabel.Visible = durationLabel.Visible = false;
            }

        }

        /// <summary>
        /// 设置字符串长度所对应的高度
        /// </summary>
        private void SetStringHeightUI()
        {
            // The +3 margin goes into row 0. The section height adds the fixed 20 px of row 1: a
            // measured 17.9 gives row 0 = 20.9 and a height of (int)20.9 + 20 = 40.
            float catText = FormManager.GetInstance().GetStringHeight(familyIllnessLabel.Text, this, familyIllnessLabel.Font, tplIlness.Width) + 3;
            // No margin is added to the remark height. It is measured at noteLabel's current
            // width, so a resize that narrows the label can make it wrap into more lines.
            float no100TextN = FormManager.GetInstance().GetStringHeight(noteLabel.Text, this, noteLabel.Font, noteLabel.Width);

            String respiratoryIllnessText = "";
            String noRespiratoryIllnessText = "";
            // Hidden labels are measured as empty strings, so their old text adds no height.
            if (respiratoryIllnessLabel.Visible)
            {
                respiratoryIllnessText = respiratoryIllnessLabel.Text;
            }
            if (noRespiratoryIllnessLabel.Visible)
            {
                noRespiratoryIllnessText = noRespiratoryIllnessLabel.Text;
            }
            float respiratoryIllnessHeight = FormManager.GetInstance().GetStringHeight(respiratoryIllnessText, this, respiratoryIllnessLabel.Font, respiratoryIllnessLabel.Width);
            // Only the non-respiratory height gets the extra 5. A measured 18 gives 23 for row 4,
            // while row 2 stays at 18.
            float noRespiratoryIllnessHeight = FormManager.GetInstance().GetStringHeight(noRespiratoryIllnessText, this, noRespiratoryIllnessLabel.Font, noRespiratoryIllnessLabel.Width) + 5;


            this.tplIlness.Height = (int)catText + CLINICALINCREASEDETAILHIGHT;

            // Row 0 is the only percent row in tplIlness. Whatever value is set, it takes the
            // space left after row 1's 20 px, which is (int)catText.
            this.tplIlness.RowStyles[0].Height = catText;
            // Row 12 holds the remark panel and grows with the remark text.
            this.tplRespiratory.RowStyles[12].Height = no100TextN;
            // A zero row 4 means no phlegm detail: the base is 250, otherwise 270, plus the remark
            // height and 10 px.
            if (tplRespiratory.RowStyles[4].Height == 0)
            {
                this.respiratoryPanel.Height = EXACERBATIONHIGHT + (int)no100TextN + 10;
            }
            else
            {
                // With phlegm detail shown and a remark measured at 19.5, the panel becomes 270 +
                // 19 + 10 = 299.
                this.respiratoryPanel.Height = 270 + (int)no100TextN + 10;
            }
        
            // These rows take the measured heights even when SetupDiagnosticInfo had collapsed
            // them.
            tplClinical.RowStyles[2].Height = respiratoryIllnessHeight;
            tplClinical.RowStyles[4].Height = noRespiratoryIllnessHeight;
            // This test reads the measured height just assigned above, not the collapse done in
            // SetupDiagnosticInfo. A zero height uses a base of 40, otherwise 80.
            if (tplClinical.RowStyles[2].Height == 0)
            {
                this.clinicalPanel.Height = RESPIRRATORYPHLEGMHEIGHT + (int)respiratoryIllnessHeight + (int)noRespiratoryIllnessHeight + 10;
            }
            else
            {
                // With both lines measured at 18, row 2 is 18 and row 4 is 23, so the panel is 80
                // + 18 + 23 + 10 = 131.
                this.clinicalPanel.Height = EXACERBATIONHIGHTDETAILHIGHT + (int)respiratoryIllnessHeight + (int)noRespiratoryIllnessHeight + 10;
            }

            // All three drug labels are measured even when hidden, but their heights are used only
            // in the branch that keeps the drug rows.
            float oralHeight = FormManager.GetInstance().GetStringHeight(oralLabel.Text, this, oralLabel.Font, oralLabel.Width);
            float inhalationHeight = FormManager.GetInstance().GetStringHeight(inhalationLabel.Text, this, inhalationLabel.Font, inhalationLabel.Width);
            float otherHeight = FormManager.GetInstance().GetStringHeight(otherLabel.Text, this, otherLabel.Font, otherLabel.Width);
            float[] heghtArry = new float[]{ oralHeight, inhalationHeight, otherHeight};

            // Row 2 is 0 only when SetupMedicineRecord collapsed the drug rows. Any other path
            // leaves it nonzero.
            if (tplMedicine.RowStyles[2].Height == 0)
            {
                medicinePanel.Height = 44;
            }
            else
            {
                // The three drug columns share one row sized to the tallest text plus 15. With a
                // tallest height of 20, the row is 35 and the panel 107 + 20 + 15 = 142.
                medicinePanel.Height = 107 + (int)heghtArry.Max() + 15;
                tplMedicine.RowStyles[2].Height = (int)heghtArry.Max() + 15;
            }
        }
        #endregion

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container when disposing, then lets the Form base class dispose
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every child of IllnessPanel docks to Top, and WinForms docks such children in reverse of
        /// the order they are added. linePanel1, added last, therefore sits at the top at y 0, and
        /// medicinePanel, added first, sits at the bottom at y 1248. Changing a section panel's
        /// height at runtime moves every section below it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertPatientInquireForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.IllnessPanel = new System.Windows.Forms.Panel();
            this.medicinePanel = new System.Windows.Forms.Panel();
            this.tplMedicine = new System.Windows.Forms.TableLayoutPanel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.durationLabel = new DetectionSystem.Control.DALabel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.oldYearMedicineLabel = new DetectionSystem.Control.DALabel();
            this.oralLabel = new DetectionSystem.Control.DALabel();
            this.inhalationLabel = new DetectionSystem.Control.DALabel();
            this.otherLabel = new DetectionSystem.Control.DALabel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.medicineTitleLbl = new DetectionSystem.Control.DALabel();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.linePanel9 = new DetectionSystem.Views.Control.LinePanel();
            this.linePanel8 = new DetectionSystem.Views.Control.LinePanel();
            this.clinicalPanel = new System.Windows.Forms.Panel();
            this.tplClinical = new System.Windows.Forms.TableLayoutPanel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.noRespiratoryIllnessLabel = new DetectionSystem.Control.DALabel();
            this.sureTimeLabel = new DetectionSystem.Control.DALabel();
            this.recentIllnessLabel = new DetectionSystem.Control.DALabel();
            this.illnessTypeLabel = new DetectionSystem.Control.DALabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.respiratoryIllnessLabel = new DetectionSystem.Control.DALabel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.clinicalTitleLbl = new DetectionSystem.Control.DALabel();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.linePanel7 = new DetectionSystem.Views.Control.LinePanel();
            this.linePanel6 = new DetectionSystem.Views.Control.LinePanel();
            this.exacerbationPanel = new System.Windows.Forms.Panel();
            this.tplExacerbation = new System.Windows.Forms.TableLayoutPanel();
            this.acuteExacerbationLabel = new DetectionSystem.Control.DALabel();
            this.outpatientNumberLabel = new DetectionSystem.Control.DALabel();
            this.acuteExacerbationNumberLabel = new DetectionSystem.Control.DALabel();
            this.emergencyNumberLabel = new DetectionSystem.Control.DALabel();
            this.hospitalizationNumberLabel = new DetectionSystem.Control.DALabel();
            this.needOralLabel = new DetectionSystem.Control.DALabel();
            this.antibioticsLabel = new DetectionSystem.Control.DALabel();
            this.ICUNumberLabel = new DetectionSystem.Control.DALabel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.exacerbationTitleLbl = new DetectionSystem.Control.DALabel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.linePanel5 = new DetectionSystem.Views.Control.LinePanel();
            this.respiratoryPanel = new System.Windows.Forms.Panel();
            this.tplRespiratory = new System.Windows.Forms.TableLayoutPanel();
            this.coughLabel = new DetectionSystem.Control.DALabel();
            this.phlegmNumberLabel = new DetectionSystem.Control.DALabel();
            this.phlegmLabel = new DetectionSystem.Control.DALabel();
            this.coughTimeLabel = new DetectionSystem.Control.DALabel();
            this.phlegmColorLabel = new DetectionSystem.Control.DALabel();
            this.phlegmTimeLabel = new DetectionSystem.Control.DALabel();
            this.chestLabel = new DetectionSystem.Control.DALabel();
            this.chestTimeLabel = new DetectionSystem.Control.DALabel();
            this.respiteLabel = new DetectionSystem.Control.DALabel();
            this.respiteTimeLabel = new DetectionSystem.Control.DALabel();
            this.wheezingLabel = new DetectionSystem.Control.DALabel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.noteLabel = new DetectionSystem.Control.DALabel();
            this.wheezingTimeLabel = new DetectionSystem.Control.DALabel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.respiratoryTitleLbl = new DetectionSystem.Control.DALabel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.linePanel4 = new DetectionSystem.Views.Control.LinePanel();
            this.dangerPanel = new System.Windows.Forms.Panel();
            this.tplDanger = new System.Windows.Forms.TableLayoutPanel();
            this.smokingLabel = new DetectionSystem.Control.DALabel();
            this.noSmokingTimeLabel = new DetectionSystem.Control.DALabel();
            this.smokingTimeLabel = new DetectionSystem.Control.DALabel();
            this.smokingTypeLabel = new DetectionSystem.Control.DALabel();
            this.smokingNumberLabel = new DetectionSystem.Control.DALabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dustLabel = new DetectionSystem.Control.DALabel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.repeatedInfectionLabel = new DetectionSystem.Control.DALabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.oftenExposedLabel = new DetectionSystem.Control.DALabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dangerTitleLbl = new DetectionSystem.Control.DALabel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.linePanel2 = new DetectionSystem.Views.Control.LinePanel();
            this.tplIlness = new System.Windows.Forms.TableLayoutPanel();
            this.familyIllnessLabel = new DetectionSystem.Control.DALabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.illnessTitleLbl = new DetectionSystem.Control.DALabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.IllnessPanel.SuspendLayout();
            this.medicinePanel.SuspendLayout();
            this.tplMedicine.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.clinicalPanel.SuspendLayout();
            this.tplClinical.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.exacerbationPanel.SuspendLayout();
            this.tplExacerbation.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.respiratoryPanel.SuspendLayout();
            this.tplRespiratory.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.dangerPanel.SuspendLayout();
            this.tplDanger.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tplIlness.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.bottomPanel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1077, 1045);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // bottomPanel
            // 
            this.bottomPanel.AutoScroll = true;
            this.bottomPanel.Controls.Add(this.tableLayoutPanel3);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(0, 0);
            this.bottomPanel.Margin = new System.Windows.Forms.Padding(0);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(1077, 1045);
            this.bottomPanel.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel3.Controls.Add(this.IllnessPanel, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1077, 1045);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // IllnessPanel
            // 
            this.IllnessPanel.AutoScroll = true;
            this.IllnessPanel.Controls.Add(this.medicinePanel);
            this.IllnessPanel.Controls.Add(this.panel18);
            this.IllnessPanel.Controls.Add(this.linePanel9);
            this.IllnessPanel.Controls.Add(this.linePanel8);
            this.IllnessPanel.Controls.Add(this.clinicalPanel);
            this.IllnessPanel.Controls.Add(this.panel13);
            this.IllnessPanel.Controls.Add(this.linePanel7);
            this.IllnessPanel.Controls.Add(this.linePanel6);
            this.IllnessPanel.Controls.Add(this.exacerbationPanel);
            this.IllnessPanel.Controls.Add(this.panel11);
            this.IllnessPanel.Controls.Add(this.linePanel5);
            this.IllnessPanel.Controls.Add(this.respiratoryPanel);
            this.IllnessPanel.Controls.Add(this.panel10);
            this.IllnessPanel.Controls.Add(this.linePanel4);
            this.IllnessPanel.Controls.Add(this.dangerPanel);
            this.IllnessPanel.Controls.Add(this.panel1);
            this.IllnessPanel.Controls.Add(this.linePanel2);
            this.IllnessPanel.Controls.Add(this.tplIlness);
            this.IllnessPanel.Controls.Add(this.panel6);
            this.IllnessPanel.Controls.Add(this.linePanel1);
            this.IllnessPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IllnessPanel.Location = new System.Drawing.Point(20, 0);
            this.IllnessPanel.Margin = new System.Windows.Forms.Padding(0);
            this.IllnessPanel.Name = "IllnessPanel";
            this.IllnessPanel.Size = new System.Drawing.Size(1057, 1045);
            this.IllnessPanel.TabIndex = 0;
            // 
            // medicinePanel
            // 
            this.medicinePanel.Controls.Add(this.tplMedicine);
            this.medicinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.medicinePanel.Location = new System.Drawing.Point(0, 1248);
            this.medicinePanel.Margin = new System.Windows.Forms.Padding(0);
            this.medicinePanel.Name = "medicinePanel";
            this.medicinePanel.Size = new System.Drawing.Size(1040, 120);
            this.medicinePanel.TabIndex = 26;
            // 
            // tplMedicine
            // 
            this.tplMedicine.ColumnCount = 3;
            this.tplMedicine.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tplMedicine.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplMedicine.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplMedicine.Controls.Add(this.panel16, 0, 4);
            this.tplMedicine.Controls.Add(this.panel17, 0, 0);
            this.tplMedicine.Controls.Add(this.oralLabel, 0, 2);
            this.tplMedicine.Controls.Add(this.inhalationLabel, 1, 2);
            this.tplMedicine.Controls.Add(this.otherLabel, 2, 2);
            this.tplMedicine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplMedicine.Location = new System.Drawing.Point(0, 0);
            this.tplMedicine.Margin = new System.Windows.Forms.Padding(0);
            this.tplMedicine.Name = "tplMedicine";
            this.tplMedicine.RowCount = 6;
            this.tplMedicine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tplMedicine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplMedicine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplMedicine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tplMedicine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplMedicine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tplMedicine.Size = new System.Drawing.Size(1040, 120);
            this.tplMedicine.TabIndex = 3;
            // 
            // panel16
            // 
            this.tplMedicine.SetColumnSpan(this.panel16, 3);
            this.panel16.Controls.Add(this.durationLabel);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel16.Location = new System.Drawing.Point(0, 81);
            this.panel16.Margin = new System.Windows.Forms.Padding(0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(1040, 23);
            this.panel16.TabIndex = 6;
            // 
            // durationLabel
            // 
            this.durationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.durationLabel.Font = ResourceCulture.GetFont(12F);
            this.durationLabel.Location = new System.Drawing.Point(0, 0);
            this.durationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.Size = new System.Drawing.Size(1040, 23);
            this.durationLabel.TabIndex = 3;
            this.durationLabel.Text = "持续使用时间：";
            this.durationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel17
            // 
            this.tplMedicine.SetColumnSpan(this.panel17, 3);
            this.panel17.Controls.Add(this.oldYearMedicineLabel);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel17.Location = new System.Drawing.Point(0, 0);
            this.panel17.Margin = new System.Windows.Forms.Padding(0);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(1040, 23);
            this.panel17.TabIndex = 7;
            // 
            // oldYearMedicineLabel
            // 
            this.oldYearMedicineLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oldYearMedicineLabel.Font = ResourceCulture.GetFont(12F);
            this.oldYearMedicineLabel.Location = new System.Drawing.Point(0, 0);
            this.oldYearMedicineLabel.Margin = new System.Windows.Forms.Padding(0);
            this.oldYearMedicineLabel.Name = "oldYearMedicineLabel";
            this.oldYearMedicineLabel.Size = new System.Drawing.Size(1040, 23);
            this.oldYearMedicineLabel.TabIndex = 0;
            this.oldYearMedicineLabel.Text = "过去一年使用治疗呼吸系统疾病的药物：";
            this.oldYearMedicineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oralLabel
            // 
            this.oralLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oralLabel.Font = ResourceCulture.GetFont(12F);
            this.oralLabel.Location = new System.Drawing.Point(0, 43);
            this.oralLabel.Margin = new System.Windows.Forms.Padding(0);
            this.oralLabel.Name = "oralLabel";
            this.oralLabel.Size = new System.Drawing.Size(346, 23);
            this.oralLabel.TabIndex = 1;
            this.oralLabel.Text = "口服药物：";
            this.oralLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // inhalationLabel
            // 
            this.inhalationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inhalationLabel.Font = ResourceCulture.GetFont(12F);
            this.inhalationLabel.Location = new System.Drawing.Point(346, 43);
            this.inhalationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.inhalationLabel.Name = "inhalationLabel";
            this.inhalationLabel.Size = new System.Drawing.Size(346, 23);
            this.inhalationLabel.TabIndex = 2;
            this.inhalationLabel.Text = "吸入药物：";
            this.inhalationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // otherLabel
            // 
            this.otherLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherLabel.Font = ResourceCulture.GetFont(12F);
            this.otherLabel.Location = new System.Drawing.Point(692, 43);
            this.otherLabel.Margin = new System.Windows.Forms.Padding(0);
            this.otherLabel.Name = "otherLabel";
            this.otherLabel.Size = new System.Drawing.Size(348, 23);
            this.otherLabel.TabIndex = 4;
            this.otherLabel.Text = "其他药物：";
            this.otherLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.medicineTitleLbl);
            this.panel18.Controls.Add(this.pictureBox7);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 1188);
            this.panel18.Margin = new System.Windows.Forms.Padding(0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(1040, 60);
            this.panel18.TabIndex = 25;
            // 
            // medicineTitleLbl
            // 
            this.medicineTitleLbl.AutoSize = true;
            this.medicineTitleLbl.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.medicineTitleLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.medicineTitleLbl.Location = new System.Drawing.Point(40, 20);
            this.medicineTitleLbl.Name = "medicineTitleLbl";
            this.medicineTitleLbl.Size = new System.Drawing.Size(93, 20);
            this.medicineTitleLbl.TabIndex = 1;
            this.medicineTitleLbl.Text = "治疗用药";
            this.medicineTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.White;
            this.pictureBox7.Image = global::DetectionSystem.Properties.Resources.Medicine_Icon;
            this.pictureBox7.Location = new System.Drawing.Point(0, 20);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(20, 20);
            this.pictureBox7.TabIndex = 0;
            this.pictureBox7.TabStop = false;
            // 
            // linePanel9
            // 
            this.linePanel9.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel9.Location = new System.Drawing.Point(0, 1187);
            this.linePanel9.Name = "linePanel9";
            this.linePanel9.Size = new System.Drawing.Size(1040, 1);
            this.linePanel9.TabIndex = 24;
            // 
            // linePanel8
            // 
            this.linePanel8.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel8.Location = new System.Drawing.Point(0, 1186);
            this.linePanel8.Name = "linePanel8";
            this.linePanel8.Size = new System.Drawing.Size(1040, 1);
            this.linePanel8.TabIndex = 23;
            // 
            // clinicalPanel
            // 
            this.clinicalPanel.Controls.Add(this.tplClinical);
            this.clinicalPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.clinicalPanel.Location = new System.Drawing.Point(0, 1066);
            this.clinicalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.clinicalPanel.Name = "clinicalPanel";
            this.clinicalPanel.Size = new System.Drawing.Size(1040, 120);
            this.clinicalPanel.TabIndex = 22;
            // 
            // tplClinical
            // 
            this.tplClinical.ColumnCount = 3;
            this.tplClinical.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tplClinical.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplClinical.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplClinical.Controls.Add(this.panel14, 0, 4);
            this.tplClinical.Controls.Add(this.sureTimeLabel, 2, 0);
            this.tplClinical.Controls.Add(this.recentIllnessLabel, 0, 0);
            this.tplClinical.Controls.Add(this.illnessTypeLabel, 1, 0);
            this.tplClinical.Controls.Add(this.panel2, 0, 2);
            this.tplClinical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplClinical.Location = new System.Drawing.Point(0, 0);
            this.tplClinical.Margin = new System.Windows.Forms.Padding(0);
            this.tplClinical.Name = "tplClinical";
            this.tplClinical.RowCount = 6;
            this.tplClinical.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tplClinical.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplClinical.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplClinical.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tplClinical.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplClinical.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tplClinical.Size = new System.Drawing.Size(1040, 120);
            this.tplClinical.TabIndex = 3;
            // 
            // panel14
            // 
            this.tplClinical.SetColumnSpan(this.panel14, 3);
            this.panel14.Controls.Add(this.noRespiratoryIllnessLabel);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel14.Location = new System.Drawing.Point(0, 81);
            this.panel14.Margin = new System.Windows.Forms.Padding(0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(1040, 23);
            this.panel14.TabIndex = 6;
            // 
            // noRespiratoryIllnessLabel
            // 
            this.noRespiratoryIllnessLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noRespiratoryIllnessLabel.Font = ResourceCulture.GetFont(12F);
            this.noRespiratoryIllnessLabel.Location = new System.Drawing.Point(0, 0);
            this.noRespiratoryIllnessLabel.Margin = new System.Windows.Forms.Padding(0);
            this.noRespiratoryIllnessLabel.Name = "noRespiratoryIllnessLabel";
            this.noRespiratoryIllnessLabel.Size = new System.Drawing.Size(1040, 23);
            this.noRespiratoryIllnessLabel.TabIndex = 3;
            this.noRespiratoryIllnessLabel.Text = "其他非呼吸系统疾病：";
            this.noRespiratoryIllnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sureTimeLabel
            // 
            this.sureTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sureTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.sureTimeLabel.Location = new System.Drawing.Point(692, 0);
            this.sureTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sureTimeLabel.Name = "sureTimeLabel";
            this.sureTimeLabel.Size = new System.Drawing.Size(348, 23);
            this.sureTimeLabel.TabIndex = 4;
            this.sureTimeLabel.Text = "确诊时间：";
            this.sureTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // recentIllnessLabel
            // 
            this.recentIllnessLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recentIllnessLabel.Font = ResourceCulture.GetFont(12F);
            this.recentIllnessLabel.Location = new System.Drawing.Point(0, 0);
            this.recentIllnessLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recentIllnessLabel.Name = "recentIllnessLabel";
            this.recentIllnessLabel.Size = new System.Drawing.Size(346, 23);
            this.recentIllnessLabel.TabIndex = 0;
            this.recentIllnessLabel.Text = "最近就诊病情：";
            this.recentIllnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // illnessTypeLabel
            // 
            this.illnessTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.illnessTypeLabel.Font = ResourceCulture.GetFont(12F);
            this.illnessTypeLabel.Location = new System.Drawing.Point(346, 0);
            this.illnessTypeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.illnessTypeLabel.Name = "illnessTypeLabel";
            this.illnessTypeLabel.Size = new System.Drawing.Size(346, 23);
            this.illnessTypeLabel.TabIndex = 2;
            this.illnessTypeLabel.Text = "疾病类型：";
            this.illnessTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.tplClinical.SetColumnSpan(this.panel2, 3);
            this.panel2.Controls.Add(this.respiratoryIllnessLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 43);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1040, 23);
            this.panel2.TabIndex = 5;
            // 
            // respiratoryIllnessLabel
            // 
            this.respiratoryIllnessLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.respiratoryIllnessLabel.Font = ResourceCulture.GetFont(12F);
            this.respiratoryIllnessLabel.Location = new System.Drawing.Point(0, 0);
            this.respiratoryIllnessLabel.Margin = new System.Windows.Forms.Padding(0);
            this.respiratoryIllnessLabel.Name = "respiratoryIllnessLabel";
            this.respiratoryIllnessLabel.Size = new System.Drawing.Size(1040, 23);
            this.respiratoryIllnessLabel.TabIndex = 1;
            this.respiratoryIllnessLabel.Text = "其他呼吸系统疾病：";
            this.respiratoryIllnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.clinicalTitleLbl);
            this.panel13.Controls.Add(this.pictureBox6);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel13.Location = new System.Drawing.Point(0, 1006);
            this.panel13.Margin = new System.Windows.Forms.Padding(0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(1040, 60);
            this.panel13.TabIndex = 21;
            // 
            // clinicalTitleLbl
            // 
            this.clinicalTitleLbl.AutoSize = true;
            this.clinicalTitleLbl.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.clinicalTitleLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.clinicalTitleLbl.Location = new System.Drawing.Point(40, 20);
            this.clinicalTitleLbl.Name = "clinicalTitleLbl";
            this.clinicalTitleLbl.Size = new System.Drawing.Size(135, 20);
            this.clinicalTitleLbl.TabIndex = 1;
            this.clinicalTitleLbl.Text = "临床诊断信息";
            this.clinicalTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.White;
            this.pictureBox6.Image = global::DetectionSystem.Properties.Resources.Diagnosis;
            this.pictureBox6.Location = new System.Drawing.Point(0, 20);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(20, 20);
            this.pictureBox6.TabIndex = 0;
            this.pictureBox6.TabStop = false;
            // 
            // linePanel7
            // 
            this.linePanel7.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel7.Location = new System.Drawing.Point(0, 1005);
            this.linePanel7.Name = "linePanel7";
            this.linePanel7.Size = new System.Drawing.Size(1040, 1);
            this.linePanel7.TabIndex = 20;
            // 
            // linePanel6
            // 
            this.linePanel6.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel6.Location = new System.Drawing.Point(0, 1004);
            this.linePanel6.Name = "linePanel6";
            this.linePanel6.Size = new System.Drawing.Size(1040, 1);
            this.linePanel6.TabIndex = 19;
            // 
            // exacerbationPanel
            // 
            this.exacerbationPanel.Controls.Add(this.tplExacerbation);
            this.exacerbationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.exacerbationPanel.Location = new System.Drawing.Point(0, 764);
            this.exacerbationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.exacerbationPanel.Name = "exacerbationPanel";
            this.exacerbationPanel.Size = new System.Drawing.Size(1040, 240);
            this.exacerbationPanel.TabIndex = 18;
            // 
            // tplExacerbation
            // 
            this.tplExacerbation.ColumnCount = 3;
            this.tplExacerbation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tplExacerbation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplExacerbation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplExacerbation.Controls.Add(this.acuteExacerbationLabel, 0, 0);
            this.tplExacerbation.Controls.Add(this.outpatientNumberLabel, 0, 4);
            this.tplExacerbation.Controls.Add(this.acuteExacerbationNumberLabel, 0, 2);
            this.tplExacerbation.Controls.Add(this.emergencyNumberLabel, 0, 6);
            this.tplExacerbation.Controls.Add(this.hospitalizationNumberLabel, 1, 6);
            this.tplExacerbation.Controls.Add(this.needOralLabel, 0, 8);
            this.tplExacerbation.Controls.Add(this.antibioticsLabel, 0, 10);
            this.tplExacerbation.Controls.Add(this.ICUNumberLabel, 2, 6);
            this.tplExacerbation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplExacerbation.Location = new System.Drawing.Point(0, 0);
            this.tplExacerbation.Margin = new System.Windows.Forms.Padding(0);
            this.tplExacerbation.Name = "tplExacerbation";
            this.tplExacerbation.RowCount = 12;
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66713F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66714F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66714F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66547F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66647F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplExacerbation.Size = new System.Drawing.Size(1040, 240);
            this.tplExacerbation.TabIndex = 2;
            // 
            // acuteExacerbationLabel
            // 
            this.acuteExacerbationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.acuteExacerbationLabel.Font = ResourceCulture.GetFont(12F);
            this.acuteExacerbationLabel.Location = new System.Drawing.Point(0, 0);
            this.acuteExacerbationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.acuteExacerbationLabel.Name = "acuteExacerbationLabel";
            this.acuteExacerbationLabel.Size = new System.Drawing.Size(346, 20);
            this.acuteExacerbationLabel.TabIndex = 0;
            this.acuteExacerbationLabel.Text = "过去一年急性加重：";
            this.acuteExacerbationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // outpatientNumberLabel
            // 
            this.outpatientNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outpatientNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.outpatientNumberLabel.Location = new System.Drawing.Point(0, 80);
            this.outpatientNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.outpatientNumberLabel.Name = "outpatientNumberLabel";
            this.outpatientNumberLabel.Size = new System.Drawing.Size(346, 20);
            this.outpatientNumberLabel.TabIndex = 3;
            this.outpatientNumberLabel.Text = "因加重去当地诊所/门诊：";
            this.outpatientNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // acuteExacerbationNumberLabel
            // 
            this.acuteExacerbationNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.acuteExacerbationNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.acuteExacerbationNumberLabel.Location = new System.Drawing.Point(0, 40);
            this.acuteExacerbationNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.acuteExacerbationNumberLabel.Name = "acuteExacerbationNumberLabel";
            this.acuteExacerbationNumberLabel.Size = new System.Drawing.Size(346, 20);
            this.acuteExacerbationNumberLabel.TabIndex = 1;
            this.acuteExacerbationNumberLabel.Text = "发生急性加重：";
            this.acuteExacerbationNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // emergencyNumberLabel
            // 
            this.emergencyNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emergencyNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.emergencyNumberLabel.Location = new System.Drawing.Point(0, 120);
            this.emergencyNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.emergencyNumberLabel.Name = "emergencyNumberLabel";
            this.emergencyNumberLabel.Size = new System.Drawing.Size(346, 19);
            this.emergencyNumberLabel.TabIndex = 7;
            this.emergencyNumberLabel.Text = "急诊：";
            this.emergencyNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // hospitalizationNumberLabel
            // 
            this.hospitalizationNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hospitalizationNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.hospitalizationNumberLabel.Location = new System.Drawing.Point(346, 120);
            this.hospitalizationNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.hospitalizationNumberLabel.Name = "hospitalizationNumberLabel";
            this.hospitalizationNumberLabel.Size = new System.Drawing.Size(346, 19);
            this.hospitalizationNumberLabel.TabIndex = 8;
            this.hospitalizationNumberLabel.Text = "住院：";
            this.hospitalizationNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // needOralLabel
            // 
            this.needOralLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.needOralLabel.Font = ResourceCulture.GetFont(12F);
            this.needOralLabel.Location = new System.Drawing.Point(0, 159);
            this.needOralLabel.Margin = new System.Windows.Forms.Padding(0);
            this.needOralLabel.Name = "needOralLabel";
            this.needOralLabel.Size = new System.Drawing.Size(346, 19);
            this.needOralLabel.TabIndex = 6;
            this.needOralLabel.Text = "需要口服或静脉激素：";
            this.needOralLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // antibioticsLabel
            // 
            this.antibioticsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.antibioticsLabel.Font = ResourceCulture.GetFont(12F);
            this.antibioticsLabel.Location = new System.Drawing.Point(0, 198);
            this.antibioticsLabel.Margin = new System.Windows.Forms.Padding(0);
            this.antibioticsLabel.Name = "antibioticsLabel";
            this.antibioticsLabel.Size = new System.Drawing.Size(346, 20);
            this.antibioticsLabel.TabIndex = 10;
            this.antibioticsLabel.Text = "需要用抗菌素治疗：";
            this.antibioticsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ICUNumberLabel
            // 
            this.ICUNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ICUNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.ICUNumberLabel.Location = new System.Drawing.Point(692, 120);
            this.ICUNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.ICUNumberLabel.Name = "ICUNumberLabel";
            this.ICUNumberLabel.Size = new System.Drawing.Size(348, 19);
            this.ICUNumberLabel.TabIndex = 9;
            this.ICUNumberLabel.Text = "ICU：";
            this.ICUNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.exacerbationTitleLbl);
            this.panel11.Controls.Add(this.pictureBox5);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel11.Location = new System.Drawing.Point(0, 704);
            this.panel11.Margin = new System.Windows.Forms.Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(1040, 60);
            this.panel11.TabIndex = 17;
            // 
            // exacerbationTitleLbl
            // 
            this.exacerbationTitleLbl.AutoSize = true;
            this.exacerbationTitleLbl.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.exacerbationTitleLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.exacerbationTitleLbl.Location = new System.Drawing.Point(40, 20);
            this.exacerbationTitleLbl.Name = "exacerbationTitleLbl";
            this.exacerbationTitleLbl.Size = new System.Drawing.Size(198, 20);
            this.exacerbationTitleLbl.TabIndex = 1;
            this.exacerbationTitleLbl.Text = "慢阻肺急性加重病史";
            this.exacerbationTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.White;
            this.pictureBox5.Image = global::DetectionSystem.Properties.Resources.Aggravation_His;
            this.pictureBox5.Location = new System.Drawing.Point(0, 20);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(20, 20);
            this.pictureBox5.TabIndex = 0;
            this.pictureBox5.TabStop = false;
            // 
            // linePanel5
            // 
            this.linePanel5.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel5.Location = new System.Drawing.Point(0, 703);
            this.linePanel5.Name = "linePanel5";
            this.linePanel5.Size = new System.Drawing.Size(1040, 1);
            this.linePanel5.TabIndex = 16;
            // 
            // respiratoryPanel
            // 
            this.respiratoryPanel.Controls.Add(this.tplRespiratory);
            this.respiratoryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.respiratoryPanel.Location = new System.Drawing.Point(0, 423);
            this.respiratoryPanel.Margin = new System.Windows.Forms.Padding(0);
            this.respiratoryPanel.Name = "respiratoryPanel";
            this.respiratoryPanel.Size = new System.Drawing.Size(1040, 280);
            this.respiratoryPanel.TabIndex = 15;
            // 
            // tplRespiratory
            // 
            this.tplRespiratory.ColumnCount = 3;
            this.tplRespiratory.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tplRespiratory.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplRespiratory.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tplRespiratory.Controls.Add(this.coughLabel, 0, 0);
            this.tplRespiratory.Controls.Add(this.phlegmNumberLabel, 0, 4);
            this.tplRespiratory.Controls.Add(this.phlegmLabel, 0, 2);
            this.tplRespiratory.Controls.Add(this.coughTimeLabel, 1, 0);
            this.tplRespiratory.Controls.Add(this.phlegmColorLabel, 1, 4);
            this.tplRespiratory.Controls.Add(this.phlegmTimeLabel, 1, 2);
            this.tplRespiratory.Controls.Add(this.chestLabel, 0, 6);
            this.tplRespiratory.Controls.Add(this.chestTimeLabel, 1, 6);
            this.tplRespiratory.Controls.Add(this.respiteLabel, 0, 8);
            this.tplRespiratory.Controls.Add(this.respiteTimeLabel, 1, 8);
            this.tplRespiratory.Controls.Add(this.wheezingLabel, 0, 10);
            this.tplRespiratory.Controls.Add(this.panel12, 0, 12);
            this.tplRespiratory.Controls.Add(this.wheezingTimeLabel, 1, 10);
            this.tplRespiratory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplRespiratory.Location = new System.Drawing.Point(0, 0);
            this.tplRespiratory.Margin = new System.Windows.Forms.Padding(0);
            this.tplRespiratory.Name = "tplRespiratory";
            this.tplRespiratory.RowCount = 14;
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28611F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28611F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28611F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28469F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28554F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tplRespiratory.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tplRespiratory.Size = new System.Drawing.Size(1040, 280);
            this.tplRespiratory.TabIndex = 1;
            // 
            // coughLabel
            // 
            this.coughLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.coughLabel.Font = ResourceCulture.GetFont(12F);
            this.coughLabel.Location = new System.Drawing.Point(0, 0);
            this.coughLabel.Margin = new System.Windows.Forms.Padding(0);
            this.coughLabel.Name = "coughLabel";
            this.coughLabel.Size = new System.Drawing.Size(346, 21);
            this.coughLabel.TabIndex = 0;
            this.coughLabel.Tag = "1000";
            this.coughLabel.Text = "反复咳嗽：";
            this.coughLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // phlegmNumberLabel
            // 
            this.phlegmNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phlegmNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.phlegmNumberLabel.Location = new System.Drawing.Point(0, 82);
            this.phlegmNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.phlegmNumberLabel.Name = "phlegmNumberLabel";
            this.phlegmNumberLabel.Size = new System.Drawing.Size(346, 21);
            this.phlegmNumberLabel.TabIndex = 3;
            this.phlegmNumberLabel.Tag = "1004";
            this.phlegmNumberLabel.Text = "痰量：";
            this.phlegmNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // phlegmLabel
            // 
            this.phlegmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phlegmLabel.Font = ResourceCulture.GetFont(12F);
            this.phlegmLabel.Location = new System.Drawing.Point(0, 41);
            this.phlegmLabel.Margin = new System.Windows.Forms.Padding(0);
            this.phlegmLabel.Name = "phlegmLabel";
            this.phlegmLabel.Size = new System.Drawing.Size(346, 21);
            this.phlegmLabel.TabIndex = 1;
            this.phlegmLabel.Tag = "1002";
            this.phlegmLabel.Text = "反复咳痰：";
            this.phlegmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // coughTimeLabel
            // 
            this.coughTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.coughTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.coughTimeLabel.Location = new System.Drawing.Point(346, 0);
            this.coughTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.coughTimeLabel.Name = "coughTimeLabel";
            this.coughTimeLabel.Size = new System.Drawing.Size(346, 21);
            this.coughTimeLabel.TabIndex = 5;
            this.coughTimeLabel.Text = "已持续：";
            this.coughTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // phlegmColorLabel
            // 
            this.phlegmColorLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phlegmColorLabel.Font = ResourceCulture.GetFont(12F);
            this.phlegmColorLabel.Location = new System.Drawing.Point(346, 82);
            this.phlegmColorLabel.Margin = new System.Windows.Forms.Padding(0);
            this.phlegmColorLabel.Name = "phlegmColorLabel";
            this.phlegmColorLabel.Size = new System.Drawing.Size(346, 21);
            this.phlegmColorLabel.TabIndex = 4;
            this.phlegmColorLabel.Text = "颜色：";
            this.phlegmColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // phlegmTimeLabel
            // 
            this.phlegmTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phlegmTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.phlegmTimeLabel.Location = new System.Drawing.Point(346, 41);
            this.phlegmTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.phlegmTimeLabel.Name = "phlegmTimeLabel";
            this.phlegmTimeLabel.Size = new System.Drawing.Size(346, 21);
            this.phlegmTimeLabel.TabIndex = 2;
            this.phlegmTimeLabel.Text = "已持续：";
            this.phlegmTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chestLabel
            // 
            this.chestLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chestLabel.Font = ResourceCulture.GetFont(12F);
            this.chestLabel.Location = new System.Drawing.Point(0, 123);
            this.chestLabel.Margin = new System.Windows.Forms.Padding(0);
            this.chestLabel.Name = "chestLabel";
            this.chestLabel.Size = new System.Drawing.Size(346, 21);
            this.chestLabel.TabIndex = 7;
            this.chestLabel.Tag = "1006";
            this.chestLabel.Text = "反复胸闷：";
            this.chestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chestTimeLabel
            // 
            this.chestTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chestTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.chestTimeLabel.Location = new System.Drawing.Point(346, 123);
            this.chestTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.chestTimeLabel.Name = "chestTimeLabel";
            this.chestTimeLabel.Size = new System.Drawing.Size(346, 21);
            this.chestTimeLabel.TabIndex = 8;
            this.chestTimeLabel.Text = "已持续：";
            this.chestTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // respiteLabel
            // 
            this.respiteLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.respiteLabel.Font = ResourceCulture.GetFont(12F);
            this.respiteLabel.Location = new System.Drawing.Point(0, 164);
            this.respiteLabel.Margin = new System.Windows.Forms.Padding(0);
            this.respiteLabel.Name = "respiteLabel";
            this.respiteLabel.Size = new System.Drawing.Size(346, 21);
            this.respiteLabel.TabIndex = 6;
            this.respiteLabel.Tag = "1008";
            this.respiteLabel.Text = "多次喘息：";
            this.respiteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // respiteTimeLabel
            // 
            this.respiteTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.respiteTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.respiteTimeLabel.Location = new System.Drawing.Point(346, 164);
            this.respiteTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.respiteTimeLabel.Name = "respiteTimeLabel";
            this.respiteTimeLabel.Size = new System.Drawing.Size(346, 21);
            this.respiteTimeLabel.TabIndex = 9;
            this.respiteTimeLabel.Text = "已持续：";
            this.respiteTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // wheezingLabel
            // 
            this.wheezingLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wheezingLabel.Font = ResourceCulture.GetFont(12F);
            this.wheezingLabel.Location = new System.Drawing.Point(0, 205);
            this.wheezingLabel.Margin = new System.Windows.Forms.Padding(0);
            this.wheezingLabel.Name = "wheezingLabel";
            this.wheezingLabel.Size = new System.Drawing.Size(346, 21);
            this.wheezingLabel.TabIndex = 10;
            this.wheezingLabel.Tag = "1010";
            this.wheezingLabel.Text = "活动后气促：";
            this.wheezingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel12
            // 
            this.tplRespiratory.SetColumnSpan(this.panel12, 3);
            this.panel12.Controls.Add(this.noteLabel);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(0, 246);
            this.panel12.Margin = new System.Windows.Forms.Padding(0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(1040, 21);
            this.panel12.TabIndex = 12;
            // 
            // noteLabel
            // 
            this.noteLabel.BackColor = System.Drawing.Color.White;
            this.noteLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noteLabel.Font = ResourceCulture.GetFont(12F);
            this.noteLabel.Location = new System.Drawing.Point(0, 0);
            this.noteLabel.Margin = new System.Windows.Forms.Padding(0);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(1040, 21);
            this.noteLabel.TabIndex = 12;
            this.noteLabel.Text = "备注：";
            this.noteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // wheezingTimeLabel
            // 
            this.wheezingTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wheezingTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.wheezingTimeLabel.Location = new System.Drawing.Point(346, 205);
            this.wheezingTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.wheezingTimeLabel.Name = "wheezingTimeLabel";
            this.wheezingTimeLabel.Size = new System.Drawing.Size(346, 21);
            this.wheezingTimeLabel.TabIndex = 11;
            this.wheezingTimeLabel.Text = "已持续：";
            this.wheezingTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.respiratoryTitleLbl);
            this.panel10.Controls.Add(this.pictureBox4);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Location = new System.Drawing.Point(0, 363);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(1040, 60);
            this.panel10.TabIndex = 14;
            // 
            // respiratoryTitleLbl
            // 
            this.respiratoryTitleLbl.AutoSize = true;
            this.respiratoryTitleLbl.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.respiratoryTitleLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.respiratoryTitleLbl.Location = new System.Drawing.Point(40, 20);
            this.respiratoryTitleLbl.Name = "respiratoryTitleLbl";
            this.respiratoryTitleLbl.Size = new System.Drawing.Size(135, 20);
            this.respiratoryTitleLbl.TabIndex = 1;
            this.respiratoryTitleLbl.Text = "呼吸疾病症状";
            this.respiratoryTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.White;
            this.pictureBox4.Image = global::DetectionSystem.Properties.Resources.Symptom;
            this.pictureBox4.Location = new System.Drawing.Point(0, 20);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(20, 20);
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // linePanel4
            // 
            this.linePanel4.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel4.Location = new System.Drawing.Point(0, 362);
            this.linePanel4.Name = "linePanel4";
            this.linePanel4.Size = new System.Drawing.Size(1040, 1);
            this.linePanel4.TabIndex = 13;
            // 
            // dangerPanel
            // 
            this.dangerPanel.Controls.Add(this.tplDanger);
            this.dangerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.dangerPanel.Location = new System.Drawing.Point(0, 162);
            this.dangerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.dangerPanel.Name = "dangerPanel";
            this.dangerPanel.Size = new System.Drawing.Size(1040, 200);
            this.dangerPanel.TabIndex = 12;
            // 
            // tplDanger
            // 
            this.tplDanger.ColumnCount = 3;
            this.tplDanger.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplDanger.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplDanger.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tplDanger.Controls.Add(this.smokingLabel, 0, 0);
            this.tplDanger.Controls.Add(this.noSmokingTimeLabel, 1, 0);
            this.tplDanger.Controls.Add(this.smokingTimeLabel, 0, 2);
            this.tplDanger.Controls.Add(this.smokingTypeLabel, 1, 2);
            this.tplDanger.Controls.Add(this.smokingNumberLabel, 2, 2);
            this.tplDanger.Controls.Add(this.panel3, 0, 4);
            this.tplDanger.Controls.Add(this.panel8, 0, 6);
            this.tplDanger.Controls.Add(this.panel9, 0, 8);
            this.tplDanger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplDanger.Location = new System.Drawing.Point(0, 0);
            this.tplDanger.Margin = new System.Windows.Forms.Padding(0);
            this.tplDanger.Name = "tplDanger";
            this.tplDanger.RowCount = 10;
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tplDanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplDanger.Size = new System.Drawing.Size(1040, 200);
            this.tplDanger.TabIndex = 11;
            // 
            // smokingLabel
            // 
            this.smokingLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smokingLabel.Font = ResourceCulture.GetFont(12F);
            this.smokingLabel.Location = new System.Drawing.Point(0, 0);
            this.smokingLabel.Margin = new System.Windows.Forms.Padding(0);
            this.smokingLabel.Name = "smokingLabel";
            this.smokingLabel.Size = new System.Drawing.Size(346, 20);
            this.smokingLabel.TabIndex = 1;
            this.smokingLabel.Text = "是否吸烟：";
            this.smokingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // noSmokingTimeLabel
            // 
            this.noSmokingTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noSmokingTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.noSmokingTimeLabel.Location = new System.Drawing.Point(346, 0);
            this.noSmokingTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.noSmokingTimeLabel.Name = "noSmokingTimeLabel";
            this.noSmokingTimeLabel.Size = new System.Drawing.Size(346, 20);
            this.noSmokingTimeLabel.TabIndex = 2;
            this.noSmokingTimeLabel.Text = "戒烟年限：";
            this.noSmokingTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // smokingTimeLabel
            // 
            this.smokingTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smokingTimeLabel.Font = ResourceCulture.GetFont(12F);
            this.smokingTimeLabel.Location = new System.Drawing.Point(0, 40);
            this.smokingTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.smokingTimeLabel.Name = "smokingTimeLabel";
            this.smokingTimeLabel.Size = new System.Drawing.Size(346, 20);
            this.smokingTimeLabel.TabIndex = 3;
            this.smokingTimeLabel.Text = "吸烟年限：";
            this.smokingTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // smokingTypeLabel
            // 
            this.smokingTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smokingTypeLabel.Font = ResourceCulture.GetFont(12F);
            this.smokingTypeLabel.Location = new System.Drawing.Point(346, 40);
            this.smokingTypeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.smokingTypeLabel.Name = "smokingTypeLabel";
            this.smokingTypeLabel.Size = new System.Drawing.Size(346, 20);
            this.smokingTypeLabel.TabIndex = 4;
            this.smokingTypeLabel.Text = "吸烟类型：";
            this.smokingTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // smokingNumberLabel
            // 
            this.smokingNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smokingNumberLabel.Font = ResourceCulture.GetFont(12F);
            this.smokingNumberLabel.Location = new System.Drawing.Point(692, 40);
            this.smokingNumberLabel.Margin = new System.Windows.Forms.Padding(0);
            this.smokingNumberLabel.Name = "smokingNumberLabel";
            this.smokingNumberLabel.Size = new System.Drawing.Size(348, 20);
            this.smokingNumberLabel.TabIndex = 5;
            this.smokingNumberLabel.Text = "每天支数：";
            this.smokingNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.tplDanger.SetColumnSpan(this.panel3, 3);
            this.panel3.Controls.Add(this.dustLabel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 80);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1040, 20);
            this.panel3.TabIndex = 6;
            // 
            // dustLabel
            // 
            this.dustLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dustLabel.Font = ResourceCulture.GetFont(12F);
            this.dustLabel.Location = new System.Drawing.Point(0, 0);
            this.dustLabel.Margin = new System.Windows.Forms.Padding(0);
            this.dustLabel.Name = "dustLabel";
            this.dustLabel.Size = new System.Drawing.Size(1040, 20);
            this.dustLabel.TabIndex = 9;
            this.dustLabel.Text = "是否经常接触粉尘、有害气体：";
            this.dustLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel8
            // 
            this.tplDanger.SetColumnSpan(this.panel8, 3);
            this.panel8.Controls.Add(this.repeatedInfectionLabel);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 120);
            this.panel8.Margin = new System.Windows.Forms.Padding(0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1040, 20);
            this.panel8.TabIndex = 7;
            // 
            // repeatedInfectionLabel
            // 
            this.repeatedInfectionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repeatedInfectionLabel.Font = ResourceCulture.GetFont(12F);
            this.repeatedInfectionLabel.Location = new System.Drawing.Point(0, 0);
            this.repeatedInfectionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.repeatedInfectionLabel.Name = "repeatedInfectionLabel";
            this.repeatedInfectionLabel.Size = new System.Drawing.Size(1040, 20);
            this.repeatedInfectionLabel.TabIndex = 6;
            this.repeatedInfectionLabel.Text = "既往（或幼年）反复呼吸道感染或有长期呼吸道症状病史：";
            this.repeatedInfectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel9
            // 
            this.tplDanger.SetColumnSpan(this.panel9, 3);
            this.panel9.Controls.Add(this.oftenExposedLabel);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 160);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1040, 20);
            this.panel9.TabIndex = 8;
            // 
            // oftenExposedLabel
            // 
            this.oftenExposedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oftenExposedLabel.Font = ResourceCulture.GetFont(12F);
            this.oftenExposedLabel.Location = new System.Drawing.Point(0, 0);
            this.oftenExposedLabel.Margin = new System.Windows.Forms.Padding(0);
            this.oftenExposedLabel.Name = "oftenExposedLabel";
            this.oftenExposedLabel.Size = new System.Drawing.Size(1040, 20);
            this.oftenExposedLabel.TabIndex = 6;
            this.oftenExposedLabel.Text = "既往是否经常暴露于生物燃料烟雾：";
            this.oftenExposedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dangerTitleLbl);
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 102);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1040, 60);
            this.panel1.TabIndex = 9;
            // 
            // dangerTitleLbl
            // 
            this.dangerTitleLbl.AutoSize = true;
            this.dangerTitleLbl.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dangerTitleLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.dangerTitleLbl.Location = new System.Drawing.Point(40, 20);
            this.dangerTitleLbl.Name = "dangerTitleLbl";
            this.dangerTitleLbl.Size = new System.Drawing.Size(93, 20);
            this.dangerTitleLbl.TabIndex = 1;
            this.dangerTitleLbl.Text = "危险因素";
            this.dangerTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.White;
            this.pictureBox3.Image = global::DetectionSystem.Properties.Resources.Danager;
            this.pictureBox3.Location = new System.Drawing.Point(0, 20);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 20);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // linePanel2
            // 
            this.linePanel2.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel2.Location = new System.Drawing.Point(0, 101);
            this.linePanel2.Name = "linePanel2";
            this.linePanel2.Size = new System.Drawing.Size(1040, 1);
            this.linePanel2.TabIndex = 7;
            // 
            // tplIlness
            // 
            this.tplIlness.ColumnCount = 1;
            this.tplIlness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tplIlness.Controls.Add(this.familyIllnessLabel, 0, 0);
            this.tplIlness.Dock = System.Windows.Forms.DockStyle.Top;
            this.tplIlness.Location = new System.Drawing.Point(0, 61);
            this.tplIlness.Margin = new System.Windows.Forms.Padding(0);
            this.tplIlness.Name = "tplIlness";
            this.tplIlness.RowCount = 2;
            this.tplIlness.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tplIlness.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplIlness.Size = new System.Drawing.Size(1040, 40);
            this.tplIlness.TabIndex = 6;
            // 
            // familyIllnessLabel
            // 
            this.familyIllnessLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.familyIllnessLabel.Font = ResourceCulture.GetFont(12F);
            this.familyIllnessLabel.Location = new System.Drawing.Point(0, 0);
            this.familyIllnessLabel.Margin = new System.Windows.Forms.Padding(0);
            this.familyIllnessLabel.Name = "familyIllnessLabel";
            this.familyIllnessLabel.Size = new System.Drawing.Size(1040, 20);
            this.familyIllnessLabel.TabIndex = 3;
            this.familyIllnessLabel.Text = "家族患病史：";
            this.familyIllnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.illnessTitleLbl);
            this.panel6.Controls.Add(this.pictureBox2);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 1);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1040, 60);
            this.panel6.TabIndex = 5;
            // 
            // illnessTitleLbl
            // 
            this.illnessTitleLbl.AutoSize = true;
            this.illnessTitleLbl.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.illnessTitleLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.illnessTitleLbl.Location = new System.Drawing.Point(40, 20);
            this.illnessTitleLbl.Name = "illnessTitleLbl";
            this.illnessTitleLbl.Size = new System.Drawing.Size(72, 20);
            this.illnessTitleLbl.TabIndex = 1;
            this.illnessTitleLbl.Text = "患病史";
            this.illnessTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.Image = global::DetectionSystem.Properties.Resources.Family;
            this.pictureBox2.Location = new System.Drawing.Point(0, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(199, 199, 204);
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linePanel1.Location = new System.Drawing.Point(0, 0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(1040, 1);
            this.linePanel1.TabIndex = 4;
            // 
            // AlertPatientInquireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1077, 1045);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AlertPatientInquireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查看问询";
            this.Load += new System.EventHandler(this.PatientInfoForm_Load);
            this.SizeChanged += new System.EventHandler(this.PatientInfoForm_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.IllnessPanel.ResumeLayout(false);
            this.medicinePanel.ResumeLayout(false);
            this.tplMedicine.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.clinicalPanel.ResumeLayout(false);
            this.tplClinical.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.exacerbationPanel.ResumeLayout(false);
            this.tplExacerbation.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.respiratoryPanel.ResumeLayout(false);
            this.tplRespiratory.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.dangerPanel.ResumeLayout(false);
            this.tplDanger.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tplIlness.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// The AutoScroll container stacking every section. Clicks and resizes select it so that it
        /// holds the focus.
        /// </summary>
        private System.Windows.Forms.Panel IllnessPanel;
        /// <summary>
        /// SetupDangerFactors sets its height to 200 with the smoking details or 160 without them.
        /// SetStringHeightUI does not change it.
        /// </summary>
        private System.Windows.Forms.Panel dangerPanel;
        /// <summary>
        /// Ten rows: even rows are 20 percent content rows and odd rows 20 px spacers. Rows 2 and 3
        /// hold the duration, type and count and collapse for "never smoked".
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tplDanger;
        private DetectionSystem.Control.DALabel smokingLabel;
        /// <summary>
        /// The quit duration, in row 0 column 1. It is hidden for the "never" and "still smoking"
        /// answers.
        /// </summary>
        private DetectionSystem.Control.DALabel noSmokingTimeLabel;
        private System.Windows.Forms.Panel panel1;
        private DetectionSystem.Control.DALabel dangerTitleLbl;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DetectionSystem.Views.Control.LinePanel linePanel2;
        /// <summary>
        /// Row 0 holds familyIllnessLabel and is sized by SetStringHeightUI. Row 1 is a fixed 20 px
        /// gap below it.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tplIlness;
        /// <summary>
        /// Its text is measured at tplIlness's width, plus 3, to size the family history block.
        /// </summary>
        private DetectionSystem.Control.DALabel familyIllnessLabel;
        private System.Windows.Forms.Panel panel6;
        private DetectionSystem.Control.DALabel illnessTitleLbl;
        private System.Windows.Forms.PictureBox pictureBox2;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private DetectionSystem.Control.DALabel smokingTimeLabel;
        private DetectionSystem.Control.DALabel smokingTypeLabel;
        /// <summary>
        /// The per-day count, in row 2 column 2. It becomes visible again on the next smoker answer
        /// but is hidden whenever the type is not 卷烟.
        /// </summary>
        private DetectionSystem.Control.DALabel smokingNumberLabel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private DetectionSystem.Control.DALabel dustLabel;
        private DetectionSystem.Control.DALabel repeatedInfectionLabel;
        private DetectionSystem.Control.DALabel oftenExposedLabel;
        private DetectionSystem.Views.Control.LinePanel linePanel4;
        private System.Windows.Forms.Panel panel10;
        private DetectionSystem.Control.DALabel respiratoryTitleLbl;
        private System.Windows.Forms.PictureBox pictureBox4;
        /// <summary>
        /// Its final height comes from SetStringHeightUI: 250 or 270 depending on whether row 4 is
        /// collapsed, plus the remark height and 10.
        /// </summary>
        private System.Windows.Forms.Panel respiratoryPanel;
        /// <summary>
        /// Even rows hold content and odd rows are 20 px spacers. Row 12 holds the remark panel and
        /// row 13 is 10 px. Row numbers in code depend on this order.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tplRespiratory;
        private DetectionSystem.Control.DALabel coughLabel;
        /// <summary>
        /// The phlegm amount, in row 4 column 0. It is filled only when expectoration is answered
        /// "yes".
        /// </summary>
        private DetectionSystem.Control.DALabel phlegmNumberLabel;
        private DetectionSystem.Control.DALabel phlegmLabel;
        private DetectionSystem.Control.DALabel coughTimeLabel;
        private DetectionSystem.Control.DALabel phlegmColorLabel;
        private DetectionSystem.Control.DALabel phlegmTimeLabel;
        private DetectionSystem.Control.DALabel respiteLabel;
        private DetectionSystem.Control.DALabel chestLabel;
        private DetectionSystem.Control.DALabel chestTimeLabel;
        private DetectionSystem.Control.DALabel respiteTimeLabel;
        private DetectionSystem.Control.DALabel wheezingLabel;
        private DetectionSystem.Control.DALabel wheezingTimeLabel;
        private System.Windows.Forms.Panel panel12;
        /// <summary>
        /// The remark text, docked in panel12 at row 12. Its alignment is switched to top-left in
        /// the constructor so that wrapped lines start at the top.
        /// </summary>
        private DetectionSystem.Control.DALabel noteLabel;
        private DetectionSystem.Views.Control.LinePanel linePanel5;
        private System.Windows.Forms.Panel panel11;
        private DetectionSystem.Control.DALabel exacerbationTitleLbl;
        private System.Windows.Forms.PictureBox pictureBox5;
        /// <summary>
        /// SetupCopdHistory sets its height to 250 with the exacerbation counts or 130 without
        /// them. SetStringHeightUI leaves it unchanged.
        /// </summary>
        private System.Windows.Forms.Panel exacerbationPanel;
        /// <summary>
        /// Rows 0, 2, 4 and 6 hold the header and counts, and rows 8 and 10 hold hormone and
        /// antibiotics. The code collapses rows 2 to 7 together.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tplExacerbation;
        private DetectionSystem.Control.DALabel acuteExacerbationLabel;
        private DetectionSystem.Control.DALabel outpatientNumberLabel;
        private DetectionSystem.Control.DALabel acuteExacerbationNumberLabel;
        private DetectionSystem.Control.DALabel emergencyNumberLabel;
        private DetectionSystem.Control.DALabel hospitalizationNumberLabel;
        private DetectionSystem.Control.DALabel needOralLabel;
        private DetectionSystem.Control.DALabel ICUNumberLabel;
        private DetectionSystem.Control.DALabel antibioticsLabel;
        private DetectionSystem.Views.Control.LinePanel linePanel6;
        private DetectionSystem.Views.Control.LinePanel linePanel7;
        private System.Windows.Forms.Panel panel13;
        private DetectionSystem.Control.DALabel clinicalTitleLbl;
        private System.Windows.Forms.PictureBox pictureBox6;
        /// <summary>
        /// SetStringHeightUI resizes it after every data load and every resize, from the measured
        /// heights of the two other-disease lines.
        /// </summary>
        private System.Windows.Forms.Panel clinicalPanel;
        /// <summary>
        /// Rows 2 and 4 hold the two full-width other-disease lines. Their heights are replaced by
        /// measured text heights.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tplClinical;
        private DetectionSystem.Control.DALabel recentIllnessLabel;
        private DetectionSystem.Control.DALabel noRespiratoryIllnessLabel;
        private DetectionSystem.Control.DALabel respiratoryIllnessLabel;
        private DetectionSystem.Control.DALabel illnessTypeLabel;
        /// <summary>
        /// The diagnosis date, formatted yyyy-MM-dd from the "time" value of the "type" detail.
        /// </summary>
        private DetectionSystem.Control.DALabel sureTimeLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel14;
        private DetectionSystem.Views.Control.LinePanel linePanel8;
        private System.Windows.Forms.Panel panel18;
        private DetectionSystem.Control.DALabel medicineTitleLbl;
        private System.Windows.Forms.PictureBox pictureBox7;
        private DetectionSystem.Views.Control.LinePanel linePanel9;
        /// <summary>
        /// 44 px when no drug was used. Otherwise 107 plus the tallest drug text plus 15, as set in
        /// SetStringHeightUI.
        /// </summary>
        private System.Windows.Forms.Panel medicinePanel;
        /// <summary>
        /// Row 2 holds the three drug labels and row 4 the duration. Rows 3 and 5 are spacers.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tplMedicine;
        private System.Windows.Forms.Panel panel16;
        private DetectionSystem.Control.DALabel durationLabel;
        private System.Windows.Forms.Panel panel17;
        private DetectionSystem.Control.DALabel oldYearMedicineLabel;
        /// <summary>
        /// The oral, inhaled and other drug labels share row 2. The tallest measured text of the
        /// three sets that row's height.
        /// </summary>
        private DetectionSystem.Control.DALabel oralLabel;
        private DetectionSystem.Control.DALabel inhalationLabel;
        private DetectionSystem.Control.DALabel otherLabel;
        #endregion
    }
}

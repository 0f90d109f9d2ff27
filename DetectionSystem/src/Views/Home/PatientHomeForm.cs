/*
 * Hosts one patient's workspace: a left navigation column built in code and a content panel that
 * shows one embedded page at a time. The constructor builds the navigation, routes every
 * navigation button to OnLabelClick and subscribes to the notification hub, which FormClosing
 * undoes. After Load, a one-shot timer opens the lung page on the UI thread. CurrentPatient is the
 * shared state: the edit and delete callbacks replace it, ReloadBasePanel redraws the header from
 * it, and it is pushed into the screening pages. Callbacks from child pages come back through
 * OnLabelClick to rebuild or re-show the current page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using DetectionSystem.Control;
using BasicModule;
using BasicModule.SqlData.Model;
using BasicModule.Patient.Model;
using BasicModule.Investigation.Model;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.LungFuncation;
using DetectionSystem.Views.InspectionRecords;
using DetectionSystem.Views.Questionnaire;
using DetectionSystem.Properties;
using DetectionSystem.Views.PatientInfo;
using Tool;
using DetectionSystem.Views.FeedbackCenter;
using DetectionSystem.Views.DailyMonitor;

namespace DetectionSystem.Views.Home
{
    public partial class PatientHomeForm : Form
    {
        /// <summary>
        /// Signature of the notification raised after the current patient has been deleted from the
        /// edit dialog.
        /// </summary>
        public delegate void DeleteCurrentPatientHandler();

        /// <summary>
        /// Set by the owner of this form. DeletePatientCallback invokes it after CurrentPatient is
        /// cleared and the header is redrawn; a null value means nobody is notified.
        /// </summary>
        public DeleteCurrentPatientHandler DeleteCurrentPatient;

        private NavButton lungFuncNav;
        private NavButton inspectionNav;
        private NavButton bronchialNav;
        private NavButton questionnaireNav;
        private NavButton inspectionReportNav;
        private NavButton deviceManagerNav;
        private NavButton annotationReportNav;
        public NavButton messageCenterNav;   //消息中心需要更改导航颜色
        /// <summary>
        /// Kept here so it survives page switches. PftestApplyRecordChangeLister replaces it, and
        /// OnLabelClick hands it to the lung or bronchial page each time one of them is shown.
        /// </summary>
        public ViewPftestApplyRecord PftestApplyRecord;     //肺功能申请记录
        /// <summary>
        /// The lung and bronchial pages are built once here, with arguments 1 and 2, and reused on
        /// every visit. DeleteInspectionSuccess treats projectType 1 as the lung page and any other
        /// value as the bronchial page.
        /// </summary>
        public PulmonaryScreeningForm lungFuncForm = new PulmonaryScreeningForm(1);
        public PulmonaryScreeningForm bronchialForm = new PulmonaryScreeningForm(2);
        /// <summary>
        /// The screening page shown most recently. Only the lung and bronchial cases assign it, so
        /// it keeps pointing at that page after the user moves to another one. It is null until the
        /// first screening page opens.
        /// </summary>
        public PulmonaryScreeningForm currentScreeenForm;
        /// <summary>
        /// Holds the enum's default value until OnLabelClick first runs.
        /// </summary>
        public NavButton.NavLabelType CurrentNavType;

        /// <summary>
        /// Aliases of the designer labels. They are assigned in the constructor before
        /// ReloadBasePanel runs, because the patient branch of ReloadBasePanel uses them.
        /// </summary>
        private DALabel nameLabel;  //姓名
        private DALabel sexAndBirthLabel;   //性别 生日

        /// <summary>
        /// Write-only. The value is forwarded to the active screening page; it is dropped if no
        /// screening page has been shown yet.
        /// </summary>
        public bool DeviceChange
        {
            set
            {
                if (currentScreeenForm != null)
                {
                    currentScreeenForm.DeviceChange = value;
                }
            }
        }

        public PatientHomeForm()
        {
            InitializeComponent();
            // InitNav must run before the OnLabelClick assignments below, because it creates the
            // NavButton instances those lines use.
            InitForm();
            InitNav();
            
            nameLabel = lbl_name;
            sexAndBirthLabel = lbl_SexAndBirth;
            
            // CurrentPatient is still null at this point, so the header shows the no-patient
            // placeholder until a patient is assigned and ReloadBasePanel is called again.
            ReloadBasePanel();

            lungFuncNav.OnLabelClick = OnLabelClick;
            bronchialNav.OnLabelClick = OnLabelClick;
            inspectionNav.OnLabelClick = OnLabelClick;
            questionnaireNav.OnLabelClick = OnLabelClick;
            inspectionReportNav.OnLabelClick = OnLabelClick;
            deviceManagerNav.OnLabelClick = OnLabelClick;
            annotationReportNav.OnLabelClick = OnLabelClick;
            messageCenterNav.OnLabelClick = OnLabelClick;

            this.FormClosing += PatientHomeForm_FormClosing;
            // Subscribes to a process-wide singleton. PatientHomeForm_FormClosing removes the
            // handler; otherwise the singleton would keep this form reachable and keep delivering
            // height and weight edits to it.
            NotificationCenter.GetInstance().AcceptNotificationLiser += AcceptNotificationLiser;
        }

        /// <summary>
        /// Sets localized text and fonts on the designer controls. ReloadBasePanel later changes
        /// the edit button to size 9 once a patient is shown.
        /// </summary>
        private void InitForm()
        {
            btn_edit.Text = ResourceCulture.GetString("patientHomeFormEditTitle");

            lbl_name.Font = ResourceCulture.GetFont(9f);
            lbl_SexAndBirth.Font = ResourceCulture.GetFont(9f);
            btn_edit.Font = ResourceCulture.GetFont(10.5f);
        }

        private void PatientHomeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            NotificationCenter.GetInstance().AcceptNotificationLiser -= AcceptNotificationLiser;
        }

        private void PatientHomeForm_Load(object sender,EventArgs e)
        {
            // The timer is local and fires only once, because AutoReset is false. After 100 ms,
            // timer_Elapsed opens the lung page.
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = 100;
            timer.Elapsed += timer_Elapsed;
            timer.Enabled = true;
            timer.AutoReset = false;
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread. BeginInvoke queues the
            // navigation onto the form's UI thread, where controls can be touched.
            this.BeginInvoke(new Action(delegate()
            {
                OnLabelClick(NavButton.NavLabelType.NavLabelTypeLung);
            }));
        }

        private void btn_edit_Click(object sender, EventArgs e)
        {
            // A modal edit dialog. Its callbacks run while ShowDialog is blocking and may replace
            // or clear CurrentPatient before it returns.
            AlertEditPatientRecordForm form = new AlertEditPatientRecordForm();
            form.Patient = CurrentPatient;
            form.EditPatientCallback = EditPatientSuccessCallback;
            form.DeletePatientSuccessCallback = DeletePatientCallback;
            form.ShowDialog();
        }

        /// <summary>
        /// Swaps the content page and then syncs the checked state of the navigation buttons. A
        /// type with no case leaves the content panel empty, but it still updates CurrentNavType
        /// and unchecks every button.
        /// </summary>
        public void OnLabelClick(NavButton.NavLabelType type)
        {
            // The previous page is detached. The lung and bronchial pages are single reused
            // instances, so they keep their state between visits. All other pages are built new on
            // every click, so the old one is disposed once the current message has been handled.
            for (int i = contentPanel.Controls.Count - 1; i >= 0; i--)
            {
                var old = contentPanel.Controls[i];
                contentPanel.Controls.RemoveAt(i);
                if (old != lungFuncForm && old != bronchialForm)
                {
                    // Deferring the disposal matters when the navigation was triggered from inside
                    // the old page, as DeleteInspection is from the records page. That page is not
                    // torn down while its own handler is still on the call stack. The loop runs
                    // backwards so that RemoveAt does not shift the indices still to visit.
                    this.BeginInvoke(new Action(old.Dispose));
                }
            }
            CurrentNavType = type;
            switch (type)
            {
                case NavButton.NavLabelType.NavLabelTypeLung:
                    // Resets the shared screening-page state each time a screening page is shown.
                    FormGlobalAttributes.ScreeningPageStateEnum = FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal;
                    lungFuncForm.TopLevel = false;
                    lungFuncForm.FormBorderStyle = FormBorderStyle.None;
                    lungFuncForm.Dock = DockStyle.Fill;
                    lungFuncForm.PftestApplyRecord = PftestApplyRecord;
                    lungFuncForm.Patient = CurrentPatient;
                    lungFuncForm.PftestApplyRecordChangeLister = PftestApplyRecordChangeLister;
                    // Handlers are assigned with "=" rather than "+=", so showing the reused page
                    // again does not stack duplicate callbacks. Both the add and the
                    // interpretation-request events go to AddInspectionSuccess.
                    lungFuncForm.AddInspectionSuccess = AddInspectionSuccess;
                    lungFuncForm.ApplyForInterpretationSuccess = AddInspectionSuccess;
                    lungFuncForm.DeleteInspectionSuccess = DeleteInspectionSuccess;
                    contentPanel.Controls.Add(lungFuncForm);
                    lungFuncForm.Show();
                    currentScreeenForm = lungFuncForm;
                    break;
                case NavButton.NavLabelType.NavLabelTypeInspection:
                    // A fresh records list is built for the current patient. Its DeleteInspection
                    // callback rebuilds this same page through OnLabelClick.
                    InspectionRecordsListForm recordsForm = new InspectionRecordsListForm(CurrentPatient);
                    recordsForm.TopLevel = false;
                    recordsForm.FormBorderStyle = FormBorderStyle.None;
                    recordsForm.Dock = DockStyle.Fill;
                    recordsForm.DeleteInspection = DeleteInspection;
                    contentPanel.Controls.Add(recordsForm);
                    recordsForm.Show();
                    break;
                case NavButton.NavLabelType.NavLabelTypeQuestionnaire:
                    QuestionnaireForm questionnaireForm = new QuestionnaireForm();
                    questionnaireForm.TopLevel = false;
                    // The questionnaire page can open without a patient; in that case PatientId is
                    // simply left unset.
                    if (CurrentPatient != null)
                    {
                        questionnaireForm.PatientId = CurrentPatient.Id;
                    }
                    questionnaireForm.FormBorderStyle = FormBorderStyle.None;
                    questionnaireForm.Dock = DockStyle.Fill;
                    contentPanel.Controls.Add(questionnaireForm);
                    questionnaireForm.Show();
                    break;
                case NavButton.NavLabelType.NavLabelTypeBronchial:
                    FormGlobalAttributes.ScreeningPageStateEnum = FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal;
                    bronchialForm.TopLevel = false;
                    bronchialForm.FormBorderStyle = FormBorderStyle.None;
                    bronchialForm.Dock = DockStyle.Fill;
                    bronchialForm.PftestApplyRecord = PftestApplyRecord;
                    bronchialForm.Patient = CurrentPatient;
                    bronchialForm.PftestApplyRecordChangeLister = PftestApplyRecordChangeLister;
                    bronchialForm.AddInspectionSuccess = AddInspectionSuccess;
                    bronchialForm.ApplyForInterpretationSuccess = AddInspectionSuccess;
                    bronchialForm.DeleteInspectionSuccess = DeleteInspectionSuccess;
                    contentPanel.Controls.Add(bronchialForm);
                    bronchialForm.Show();
                    currentScreeenForm = bronchialForm;
                    break;
                case NavButton.NavLabelType.NavLabelTypeInspectionReport:
                    MonitorRecordHtmlForm monitorRecordForm = new MonitorRecordHtmlForm(CurrentPatient);
                    monitorRecordForm.TopLevel = false;
                    monitorRecordForm.FormBorderStyle = FormBorderStyle.None;
                    monitorRecordForm.Dock = DockStyle.Fill;
                    contentPanel.Controls.Add(monitorRecordForm);
                    monitorRecordForm.Show();
                    break;
                case NavButton.NavLabelType.NavLabelTypeDeviceManager:
                    DeviceManagerHtmlForm deviceManagerForm = new DeviceManagerHtmlForm(this.CurrentPatient);
                    deviceManagerForm.TopLevel = false;
                    deviceManagerForm.FormBorderStyle = FormBorderStyle.None;
                    deviceManagerForm.Dock = DockStyle.Fill;
                    contentPanel.Controls.Add(deviceManagerForm);
                    deviceManagerForm.Show();
                    break;
                case NavButton.NavLabelType.NavLabelTypeAnnotationReport:
                    // The annotation report and message center pages are created without the
                    // current patient.
                    ReportEndorsementHtmlForm endorsementForm = new ReportEndorsementHtmlForm();
                    endorsementForm.TopLevel = false;
                    endorsementForm.FormBorderStyle = FormBorderStyle.None;
                    endorsementForm.Dock = DockStyle.Fill;
                    contentPanel.Controls.Add(endorsementForm);
                    endorsementForm.Show();
                    break;
                case NavButton.NavLabelType.NavLabelTypeMessageCenter:
                    MessageCenterHtmlForm messageCenterForm = new MessageCenterHtmlForm();
                    messageCenterForm.TopLevel = false;
                    messageCenterForm.FormBorderStyle = FormBorderStyle.None;
                    messageCenterForm.Dock = DockStyle.Fill;
                    contentPanel.Controls.Add(messageCenterForm);
                    messageCenterForm.Show();
                    break;
            }

            foreach (var o in navPanel.Controls)
            {
                if (o is NavButton)
                {
                    var v = o as NavButton;
                    // The Tag values set in InitNav are digit strings such as "1000". Enum.Parse
                    // turns these into the enum value with that number, so a button is checked
                    // only when its Tag number equals the numeric value of type. Spacers and
                    // pictures are skipped by the type test.
                    NavButton.NavLabelType nowType = (NavButton.NavLabelType)Enum.Parse(typeof(NavButton.NavLabelType), v.Tag.ToString());
                    v.Checked = nowType == type;
                }
            }
        }

        private void PftestApplyRecordChangeLister(ViewPftestApplyRecord record)
        {
            // Stored so that the next time a screening page is shown, OnLabelClick passes the
            // updated record to it.
            PftestApplyRecord = record;
        }

        //历史检查完成之后要切换为最新的检查
        private void DeleteInspectionSuccess(int rowIndex, int projectType)
        {
            // Re-showing the reused page reassigns its patient, record and handlers.
            if (projectType == 1)
            {
                OnLabelClick(NavButton.NavLabelType.NavLabelTypeLung);
            }
            else
            {
                OnLabelClick(NavButton.NavLabelType.NavLabelTypeBronchial);
            }   
        }

        //接收到修改患者身高体重的请求
        private void AcceptNotificationLiser(string key, params Object[] obj)
        {
            // Only "EditHeightWeight" with exactly two values, and only while a patient is loaded,
            // is handled; everything else is ignored. For example, the values {170, "65.5"} become
            // Height "170" and Weight "65.5". A value that does not parse as a number throws a
            // FormatException.
            if (key == "EditHeightWeight" && obj != null && obj.Length == 2 && CurrentPatient != null)
            {
                double height = double.Parse(obj[0].ToString());
                double weight = double.Parse(obj[1].ToString());
                CurrentPatient.Height = height.ToString();
                CurrentPatient.Weight = weight.ToString();
                // The local model is updated first, so the save request and SetPf280HealthInfo
                // both see the new height and weight.
                DetectionClient.GetInstance().EditPatientRecord(CurrentPatient, new ResponseLister());
                PfmRecordTool.SetPf280HealthInfo(CurrentPatient);
            }
        }

        private void AddInspectionSuccess(InspectionSheetAPIModel inspectionSheet, int rowIndex)
        {
            // Re-assigning the same patient to the active screening page is how that page is
            // refreshed after an inspection is added or submitted for interpretation.
            if (currentScreeenForm != null)
            {
                currentScreeenForm.Patient = CurrentPatient;
            }
        }

        private void DeleteInspection()
        {
            // Rebuilds the records list. The old instance is disposed only after its own callback
            // has returned.
            OnLabelClick(NavButton.NavLabelType.NavLabelTypeInspection);
        }

        /// <summary>
        /// When oldPatientConfirmFlag is 1 and the records page is open, the health info is written
        /// and the records page is rebuilt. In every other case only the screening page, if any,
        /// gets the new patient. The header is redrawn in every case.
        /// </summary>
        public void EditPatientSuccessCallback(PatientAPIModel patient, int oldPatientConfirmFlag)
        {
            CurrentPatient = patient;
            if (oldPatientConfirmFlag == 1)
            {
                if (CurrentNavType == NavButton.NavLabelType.NavLabelTypeInspection)
                {
                    PfmRecordTool.SetPf280HealthInfo(patient);
                    OnLabelClick(CurrentNavType);
                }
                else if (currentScreeenForm != null)
                {
                    currentScreeenForm.Patient = CurrentPatient;
                }
            }
            else if (currentScreeenForm != null)
            {
                currentScreeenForm.Patient = CurrentPatient;
            }
            
            ReloadBasePanel();
        }

        public void DeletePatientCallback()
        {
            // The content page is left as it is; only the header switches to the placeholder
            // before the owner is notified.
            CurrentPatient = null;
            ReloadBasePanel();

            if (DeleteCurrentPatient != null)
            {
                DeleteCurrentPatient();
            }
        }

        /// <summary>
        /// Null means no patient is loaded. Assigning this field does not redraw anything; call
        /// ReloadBasePanel to refresh the header.
        /// </summary>
        public PatientAPIModel CurrentPatient;

        private void InitNav()
        {
            var topSapcePanel = new Panel()
            {
                Height = 10,
                BackColor = navPanel.BackColor,
                Dock = DockStyle.Top
            };

            // State 0 gives a 1-pixel-wide vertical line and state 1 a 1-pixel-high horizontal
            // line. Any other value keeps the control's default size.
            Func<int, DockStyle, LinePanel> LinePanel = delegate(int state, DockStyle dock)
            {
                var lp = new LinePanel();
                if (state == 0) lp.Width = 1;
                else if (state == 1) lp.Height = 1;
                lp.Dock = dock;
                return lp;
            };

            //根据名称、标题、Tag 创建一个NavButton
            Func<string, string, string, NavButton> CreateNavButton = delegate(string name, string title, string tag)
            {
                var b = new NavButton
                {
                    Name = name,
                    Tag = tag,
                    Dock = DockStyle.Top,
                    Title = title
                };
                return b;
            };

            Func<Panel> createSpacePanel = delegate()
            {
                return new Panel()
                {
                    Height = 20,
                    BackColor = navPanel.BackColor,
                    Dock = DockStyle.Top
                };
            };

            Func<Bitmap, PictureBox> createPictureBox = delegate(Bitmap img)
            {
                return new PictureBox()
                {
                    Image = img,
                    SizeMode = PictureBoxSizeMode.CenterImage,
                    Margin = new Padding(0, 0, 0, 0),
                    Dock = DockStyle.Top
                };
            };
            
            // The right-docked lines placed inside the spacer and picture rows continue the
            // column's right-hand divider through those rows. ll2 draws a horizontal rule across
            // the top spacer.
            var ll1 = LinePanel(0, DockStyle.Right);
            var ll2 = LinePanel(1, DockStyle.Top);
            var ll4 = LinePanel(0, DockStyle.Right);
            var ll5 = LinePanel(0, DockStyle.Right);
            var ll6 = LinePanel(0, DockStyle.Right);
            var ll7 = LinePanel(0, DockStyle.Right);

            // The tags "1000" to "1009" are parsed back into NavLabelType in OnLabelClick, so each
            // one must equal the numeric value of the enum member its button opens.
            lungFuncNav = CreateNavButton("lungFuncNav", ResourceCulture.GetString("workLedgerFormFvcTitle"), "1000");
            bronchialNav = CreateNavButton("bronchialNav", ResourceCulture.GetString("workLedgerFormBroTitle"), "1005");
            inspectionNav = CreateNavButton("inspectionNav", ResourceCulture.GetString("workLedgerFormRecordTitle"), "1002");
            questionnaireNav = CreateNavButton("patienInfoNav", ResourceCulture.GetString("patientHomeFormSupperTitle"), "1004");

            var spaceP1 = createSpacePanel();
            spaceP1.Controls.Add(ll4);

            inspectionReportNav = CreateNavButton("inspectionReportNav", "监测记录", "1006");
            deviceManagerNav = CreateNavButton("deviceManagerNav", "监测设备管理", "1007");
            var pictrue = createPictureBox(Resources.DailyInspection);
            pictrue.Controls.Add(ll5);


            annotationReportNav = CreateNavButton("annotationReportNav", "批注报告", "1008");
            messageCenterNav = CreateNavButton("messageCenterNav", "消息中心", "1009");
            
            var pictrue2 = createPictureBox(Resources.FeedbackCenter);
            pictrue2.Controls.Add(ll6);
            var spaceP2 = createSpacePanel();
            spaceP2.Controls.Add(ll7);

            topSapcePanel.Controls.Add(ll1);
            topSapcePanel.Controls.Add(ll2);
            // Controls docked to the top stack with the last one added at the top. The order here
            // gives, from the top: pl_baseInfo, the top space, lung, bronchial, records,
            // questionnaire, then the daily-monitor group and the feedback group, each under a
            // space and its picture.
            navPanel.Controls.Add(messageCenterNav);
            navPanel.Controls.Add(annotationReportNav);
            navPanel.Controls.Add(pictrue2);
            navPanel.Controls.Add(spaceP2);
            navPanel.Controls.Add(deviceManagerNav);
            navPanel.Controls.Add(inspectionReportNav);
            navPanel.Controls.Add(pictrue);
            navPanel.Controls.Add(spaceP1);
            navPanel.Controls.Add(questionnaireNav);
            navPanel.Controls.Add(inspectionNav);
            navPanel.Controls.Add(bronchialNav);
            navPanel.Controls.Add(lungFuncNav);
            navPanel.Controls.Add(topSapcePanel);
            // pl_baseInfo is already a child from the designer; sending it to the back of the
            // z-order makes it dock first and stay at the top (adding it again does that on .NET
            // but not on Mono).
            pl_baseInfo.SendToBack();
        }

        public void ReloadBasePanel()
        {
            // Clear detaches the designer labels and the edit button without disposing them, so
            // the patient branch can add them back on a later call.
            pl_baseInfo.Controls.Clear();
            if (CurrentPatient == null)
            {
                // Placeholder shown when there is no patient. It fills the header, with a 1-pixel
                // line on the right that keeps the divider.
                var label = new DALabel()
                {
                    Text = ResourceCulture.GetString("patientHomeFormAlert1Title"),
                    TextAlign = ContentAlignment.MiddleCenter,
                    ForeColor = CommonColor.TextColorWithBreathDarkGray,
                    Dock = DockStyle.Fill,
                    Font = ResourceCulture.GetFont(10.5f)
                };
                var lp = new LinePanel();
                lp.Dock = DockStyle.Right;
                lp.Width = 1;
                this.pl_baseInfo.Controls.Add(label);
                this.pl_baseInfo.Controls.Add(lp);
            }
            else
            {
                nameLabel.Location = new Point(10, 8);
                sexAndBirthLabel.Location = new Point(10, 45);
                btn_edit.Location = new Point(10, 71);
                // Uses size 9, where InitForm set 10.5, once a patient is shown.
                btn_edit.Font = ResourceCulture.GetFont(9f);

                // The chained assignment left-aligns both labels, replacing the centered alignment
                // set in the designer.
                nameLabel.TextAlign = sexAndBirthLabel.TextAlign = ContentAlignment.TopLeft;
                nameLabel.Text = CurrentPatient.Name;
                // Sex "0" shows the male title; any other value, including null, shows the female
                // title.
                string name = (CurrentPatient.Sex == "0") ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
                // Birth is converted by ToolManager and shown as yyyy-MM-dd. The label reads the
                // sex title, two spaces, then the date, for example "1992-11-13" after the title.
                string birth = ToolManager.ConvertToDateTime(CurrentPatient.Birth).ToString("yyyy-MM-dd");
                sexAndBirthLabel.Text = name + "  " + birth;

                // A new divider line is needed because Clear removed the previous one along with
                // the other children.
                var lp = new LinePanel();
                lp.Dock = DockStyle.Right;
                lp.Width = 1;
                this.pl_baseInfo.Controls.Add(btn_edit);
                this.pl_baseInfo.Controls.Add(sexAndBirthLabel);
                this.pl_baseInfo.Controls.Add(nameLabel);
                this.pl_baseInfo.Controls.Add(lp);
            }
        }
    }
}

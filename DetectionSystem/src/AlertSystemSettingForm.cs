/*
 * Hosts the system settings dialog: a left column of navigation buttons in pl_nav, one per title
 * in _titleList, and a content panel showing one embedded settings sub-form at a time. Load builds
 * the title list, adding the data-sync page when enabled, then creates the buttons and opens the
 * first page. A button click maps its text back to a page through GetType, swaps that sub-form
 * into pl_content and re-checks the matching button. Sub-forms report back through callbacks wired
 * here, which forward results to this form's public delegates and mostly close the dialog.
 */
using BasicModule.Account.Model;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.SystemSetting;
using DetectionSystem.Views.Vendor.Control;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DetectionSystem
{
    public partial class AlertSystemSettingForm : DetectionSystem.Views.Vendor.Forms.AlertBaseForm
    {
        /// <summary>
        /// Layout values for the navigation buttons: the first sits 20 px from the top and 5 px
        /// from the left, and each is 148 x 40.
        /// </summary>
        private const int _top = 20;

        private const int _left = 5;

        private const int _height = 40;

        private const int _weight = 148;

        /// <summary>
        /// InitForm's row step of 40 + 10 equals _height + _span, so rows are 50 px apart.
        /// </summary>
        private const int _span = 10;

        public delegate void EditCurveIntervalListerHandler();

        public delegate void EditSystemSettingDataSyncListerHandler(bool open);

        public delegate void SaveAccountInfoHandler(AccountInfoModel model);

        /// <summary>
        /// Raised by ClosedFormLister when the curves page closes with type 1.
        /// </summary>
        public EditCurveIntervalListerHandler EditCurveIntervalLister;

        /// <summary>
        /// Receives the model saved on the base-info page just before this dialog closes.
        /// </summary>
        public SaveAccountInfoHandler SaveAccountInfo;

        /// <summary>
        /// Pages the content panel can show; GetType picks one from a button title.
        /// </summary>
        internal enum SystemSettingType
        {
            SystemSettingTypeIndicatorsAndCurves = 0,
            SystemSettingTypeDataSync,
            SystemSettingTypeAboutUs,
            SystemSettingTypeBaseInfoSetting,
        }

        private string INDICATORSANDCURVES;

        private string BASEINFOSETTING;

        /// <summary>
        /// DATASYNC and ABOUTUS are fixed text, while the other two titles are read from
        /// ResourceCulture in the constructor.
        /// </summary>
        private string DATASYNC = "数据自动同步选择";

        private string ABOUTUS = "关于我们";

        /// <summary>
        /// Navigation titles in display order; each becomes one button, and its text is the key
        /// GetType matches on.
        /// </summary>
        private List<string> _titleList;
        /// <summary>
        /// Sub-forms are created once and reused, so a page keeps its state when the user switches
        /// away and back.
        /// </summary>
        AlertSystemSettingDataSyncForm _alertSystemSettingDataSyncForm = new AlertSystemSettingDataSyncForm();
        AlertSystemSettingAboutUsForm _alertSystemSettingAboutUsForm = new AlertSystemSettingAboutUsForm();
        AlertSystemSettingIndicatorsAndCurvesForm _alertSystemSettingIndicatorsAndCurvesForm = new AlertSystemSettingIndicatorsAndCurvesForm();
        AlertSystemSettingBaseInfoForm _alertSystemSettingBaseInfoForm = new AlertSystemSettingBaseInfoForm();

        public AlertSystemSettingForm()
        {
            InitializeComponent();

            this.Text = ResourceCulture.GetString("");

            INDICATORSANDCURVES = ResourceCulture.GetString("systemSettingFormCurveAndTargetTitle");
            BASEINFOSETTING = ResourceCulture.GetString("systemSettingFormBaseInfoTitle");

            // The data-sync title is left out here and inserted at Load only when enabled.
            _titleList = new List<string>() { BASEINFOSETTING, INDICATORSANDCURVES, ABOUTUS };
            pl_nav.BackColor = CommonColor.BackgroupColorWithMainColor;
        }

        //下面是界面逻辑部分

        private void AlertSystemSettingForm_Load(object sender, EventArgs e)
        {
            if (BasicModule.GlobalAttributes.IsShowDataSyncSwitch == 1)
            {
                // Index 1 gives the order base info, data sync, curves, about us; this must run
                // before InitForm, which builds buttons from the list.
                _titleList.Insert(1, DATASYNC);
            }

            InitForm();
            // Opens the first entry, the base-info page, and marks its button checked.
            ReloadContentPanel(_titleList.First());
        }

        /// <summary>
        /// 初始化表单
        /// </summary>
        private void InitForm()
        {
            for (var i = 0; i < _titleList.Count; i++)
            {
                OtherSystem.BorderButton btn = new OtherSystem.BorderButton();
                btn.Tag = i + 1000;
                btn.Click += btn_Click;
                btn.Text = _titleList[i];
                btn.Size = new Size(_weight, _height);
                // Example: i = 2 gives y = 20 + 2 * 50 = 120.
                btn.Location = new Point(_left, _top + i * (40 + 10));
                this.pl_nav.Controls.Add(btn);
            }

            FormClosing += AlertSystemSettingForm_FormClosing;
        }

        private void AlertSystemSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the data-sync sub-form is closed explicitly here.
            _alertSystemSettingDataSyncForm.Close();
        }

        //导航
        private void btn_Click(object sender, EventArgs e)
        {
            var btn = sender as OtherSystem.BorderButton;
            // Clicking the page already shown does nothing, so it is not rebuilt.
            if (!btn.Checked)
            {
                ReloadContentPanel(btn.Text);
            }
        }

        /// <summary>
        /// Matches the title text against the four titles; a title matching none falls back to the
        /// indicators-and-curves page.
        /// </summary>
        private SystemSettingType GetType(string title)
        {
            SystemSettingType type = SystemSettingType.SystemSettingTypeIndicatorsAndCurves;

            if (title == BASEINFOSETTING)
            {
                type = SystemSettingType.SystemSettingTypeBaseInfoSetting;
            }
            else if (title == DATASYNC)
            {
                type = SystemSettingType.SystemSettingTypeDataSync;
            }
            else if (title == INDICATORSANDCURVES)
            {
                type = SystemSettingType.SystemSettingTypeIndicatorsAndCurves;
            }
            else if (title == ABOUTUS)
            {
                type = SystemSettingType.SystemSettingTypeAboutUs;
            }
            return type;
        }

        /// <summary>
        /// 样式切换
        /// </summary>
        /// <param name="title"></param>
        private void ReloadContentPanel(string title)
        {
            // Clear detaches the previous sub-form without disposing it, so the same instance can
            // be added again later.
            this.pl_content.Controls.Clear();
            var type = GetType(title);

            switch (type)
            {
                case SystemSettingType.SystemSettingTypeDataSync:
                    // A form must stop being top-level before it can be added as a child control;
                    // borderless and docked to fill, it looks like part of this dialog.
                    this._alertSystemSettingDataSyncForm.TopLevel = false;
                    this._alertSystemSettingDataSyncForm.FormBorderStyle = FormBorderStyle.None;
                    this._alertSystemSettingDataSyncForm.Dock = DockStyle.Fill;
                    // Callbacks are assigned, not added, on every visit, so repeated switching
                    // does not stack handlers.
                    this._alertSystemSettingDataSyncForm.CloseSystemSettingLister = CloseSystemSettingLister;
                    this._alertSystemSettingDataSyncForm.EditDataSyncLister = EditDataSyncLister;
                    this.pl_content.Controls.Add(this._alertSystemSettingDataSyncForm);
                    this._alertSystemSettingDataSyncForm.Show();
                    break;
                case SystemSettingType.SystemSettingTypeAboutUs:
                    this._alertSystemSettingAboutUsForm.TopLevel = false;
                    this._alertSystemSettingAboutUsForm.FormBorderStyle = FormBorderStyle.None;
                    this._alertSystemSettingAboutUsForm.Dock = DockStyle.Fill;
                    this.pl_content.Controls.Add(this._alertSystemSettingAboutUsForm);
                    this._alertSystemSettingAboutUsForm.Show();
                    break;

                case SystemSettingType.SystemSettingTypeIndicatorsAndCurves:
                    this._alertSystemSettingIndicatorsAndCurvesForm.TopLevel = false;
                    this._alertSystemSettingIndicatorsAndCurvesForm.FormBorderStyle = FormBorderStyle.None;
                    this._alertSystemSettingIndicatorsAndCurvesForm.Dock = DockStyle.Fill;
                    this._alertSystemSettingIndicatorsAndCurvesForm.ClosedFormLister = ClosedFormLister;
                    this.pl_content.Controls.Add(this._alertSystemSettingIndicatorsAndCurvesForm);
                    this._alertSystemSettingIndicatorsAndCurvesForm.Show();
                    break;

                case SystemSettingType.SystemSettingTypeBaseInfoSetting:
                    this._alertSystemSettingBaseInfoForm.TopLevel = false;
                    this._alertSystemSettingBaseInfoForm.FormBorderStyle = FormBorderStyle.None;
                    this._alertSystemSettingBaseInfoForm.Dock = DockStyle.Fill;
                    this._alertSystemSettingBaseInfoForm.CloseFormLister = CloseSystemSettingLister;
                    this._alertSystemSettingBaseInfoForm.SaveAccountInfoLister = SaveAccountInfoLister;
                    this.pl_content.Controls.Add(this._alertSystemSettingBaseInfoForm);
                    this._alertSystemSettingBaseInfoForm.Show();
                    break;
                default:
                    break;
            }

            // Every control in pl_nav is cast to OtherSystem.BorderButton, so pl_nav must hold nothing else.
            // Only the button whose text equals the title ends up checked.
            foreach (OtherSystem.BorderButton item in this.pl_nav.Controls)
            {
                item.Checked = item.Text == title;
            }
        }

        //修改基本信息
        private void SaveAccountInfoLister(AccountInfoModel model)
        {
            // Forwards the saved model if the owner listens, then closes the dialog either way.
            if (SaveAccountInfo != null)
            {
                SaveAccountInfo.Invoke(model);
            }
            this.Close();
        }

        //指标、曲线设置关闭回调
        private void ClosedFormLister(int type)
        {
            // Type 1 asks the owner to refresh curve intervals; any other value just closes.
            if (type == 1)
            {
                if (EditCurveIntervalLister != null)
                {
                    EditCurveIntervalLister.Invoke();
                }
            }
            this.Close();
        }

        //数据自动同步编辑按钮回调
        public EditSystemSettingDataSyncListerHandler EditSystemSettingDataSyncLister;
        private void EditDataSyncLister(bool open)
        {
            // Unlike the other callbacks, this one leaves the dialog open.
            if (EditSystemSettingDataSyncLister != null)
            {
                EditSystemSettingDataSyncLister.Invoke(open);
            }
        }

        //关闭系统设置界面
        private void CloseSystemSettingLister()
        {
            this.Close();
        }
    }
}

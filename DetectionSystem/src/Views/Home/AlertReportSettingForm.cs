/*
 * Loads the report-template setting of type 3 from the server and shows it in two panels,
 * ventilation and bronchodilation, each with template radios and content-option check boxes; it
 * then saves changes back to the server and to a local file. The Load handler sends the request
 * and blocks in a modal loading dialog. Network callbacks are posted to the UI context captured in
 * the constructor. There the newest template is picked, migrated from the obsolete format if
 * needed, stored, and pushed into the controls. _reportSetting is the shared model: radio clicks
 * rewrite its Selected flags, check-box clicks rewrite the chosen template's options, reset
 * replaces it, and save serializes it into _templateAPIModel. Controls are mapped to model slots
 * only through their integer Tag values, by way of GetContentSetting and SetContentSetting.
 */
using BasicModule;
using BasicModule.Investigation.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;
using DevComponents.DotNetBar.Controls;
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Tool;

namespace DetectionSystem.Views.Home
{
    /// <summary>
    /// Dialog for choosing the ventilation and bronchodilation report templates and their content
    /// options. The setting comes from the server template of type 3 or from defaults, and it is
    /// saved both to the server and to a local file.
    /// </summary>
    public class AlertReportSettingForm : AlertBaseForm
    {
        /// <summary>
        /// Assigned in the constructor. Every network callback posts through it, so it must be set
        /// before the Load handler sends its first request.
        /// </summary>
        private SynchronizationContext mSycContext = null;
        /// <summary>
        /// The server record being worked on. Its Id decides between AddTemplate and EditTemplate
        /// on save, and its Content holds _reportSetting serialized as JSON.
        /// </summary>
        private TemplateAPIModel _templateAPIModel = null;

        /// <summary>
        /// Null until the load callback runs; the click handlers assume it is set.
        /// </summary>
        private ReportSettingVer100 _reportSetting = null;

        #region 页面组件成员
        /// <summary>
        /// Container passed to the PanelEx constructors in InitializeComponent and disposed in
        /// Dispose.
        /// </summary>
        private IContainer components = null;
        private DALabel lbl_content1Title;
        private DALabel lbl_lungTitle;
        /// <summary>
        /// Holds the ventilation radios (Tags 1000 to 1002) and content boxes (Tags 2000 to 2002).
        /// Both ventilation click handlers walk its Controls and parse the Tag of every CheckBoxX
        /// in it.
        /// </summary>
        private PanelEx pl_LVTR;
        private CheckBoxX rb_LVTRTemplate2;
        private CheckBoxX rb_LVTRTemplate1;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_ShowLVTRQualityLevel;
        private AlertButton btn_LVTRTemplate1;
        private AlertButton btn_LVTRTemplate2;
        /// <summary>
        /// Bronchodilation counterpart of pl_LVTR, walked by both bronchodilation click handlers in
        /// the same way.
        /// </summary>
        private PanelEx pl_BDTR;
        private AlertButton btn_BDTRTemplate2;
        private AlertButton btn_BDTRTemplate1;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_ShowBDTRQualityLevel;
        private DevComponents.DotNetBar.Controls.CheckBoxX rb_BDTRTemplate2;
        private DevComponents.DotNetBar.Controls.CheckBoxX rb_BDTRTemplate1;
        private DALabel lbl_broTitle;
        private AlertButton btn_reset;
        private DevComponents.DotNetBar.Controls.CheckBoxX rb_LVTRTemplate3;
        private AlertButton btn_LVTRTemplate3;
        private AlertButton btn_BDTRTemplate3;
        private DevComponents.DotNetBar.Controls.CheckBoxX rb_BDTRTemplate3;
        private TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_showBDTRMedicateTime;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_ShowBDTRBest;
        private DALabel lbl_content2Title;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_ShowLVTRPredicate;
        private DevComponents.DotNetBar.Controls.CheckBoxX cb_showLVTRBest;
        private Panel panel1;
        private DetectionSystem.Views.Control.LinePanel linePanel1;
        private OtherSystem.DAButton btn_saveSetting; 
        /// <summary>
        /// Backing field only. Read it through the LoadingForm property, which replaces a missing
        /// or disposed instance.
        /// </summary>
        private LoadingForm loadingForm; 
        #endregion

        /// <summary>
        /// 加载框
        /// </summary>
        private LoadingForm LoadingForm
        {
            // A disposed loading dialog is replaced, so the same property can show it for both
            // load and save.
            get
            {
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }
                // Checked separately from null because a disposed form cannot be shown again, and
                // the same property is used for several ShowDialog calls over the dialog's life.
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }
                return loadingForm;
            }
        }

        public AlertReportSettingForm()
        {
            InitializeComponent();
            // Captured after InitializeComponent because creating the first WinForms control
            // installs the UI synchronization context. If it were read before any control exists,
            // Current could be null.
            mSycContext = SynchronizationContext.Current;
            // Runs after InitializeComponent because it overwrites the designer's fixed texts and
            // fonts with localized ones.
            InitForm();
        }

        private void InitForm()
        {
            // The third-template radios and their preview buttons get no resource text here, so
            // they keep the text set in InitializeComponent.
            this.Text = ResourceCulture.GetString("mainFormReportSettingTitle");
            lbl_lungTitle.Text = ResourceCulture.GetString("reportSettingFormLungTitle");
            lbl_broTitle.Text = ResourceCulture.GetString("reportSettingFormBorTitle");
            rb_LVTRTemplate1.Text = ResourceCulture.GetString("reportSettingFormTemplate1Title");
            rb_LVTRTemplate2.Text = ResourceCulture.GetString("reportSettingFormTemplate2Title");
            rb_BDTRTemplate1.Text = ResourceCulture.GetString("reportSettingFormTemplate1Title");
            rb_BDTRTemplate2.Text = ResourceCulture.GetString("reportSettingFormTemplate2Title");
            btn_LVTRTemplate1.Text = ResourceCulture.GetString("reportSettingFormPreviewTitle");
            btn_LVTRTemplate2.Text = ResourceCulture.GetString("reportSettingFormPreviewTitle");
            btn_BDTRTemplate1.Text = ResourceCulture.GetString("reportSettingFormPreviewTitle");
            btn_BDTRTemplate2.Text = ResourceCulture.GetString("reportSettingFormPreviewTitle");
            lbl_content1Title.Text = ResourceCulture.GetString("reportSettingFormContextTitle");
            lbl_content2Title.Text = ResourceCulture.GetString("reportSettingFormContextTitle");
            cb_ShowLVTRQualityLevel.Text = ResourceCulture.GetString("reportSettingFormUseQCTitle");
            cb_showLVTRBest.Text = ResourceCulture.GetString("reportSettingFormOnlyShowBestTitle");
            cb_ShowLVTRPredicate.Text = ResourceCulture.GetString("reportSettingFormOnlyPredTitle");
            cb_showBDTRMedicateTime.Text = ResourceCulture.GetString("reportSettingFormShowAfterMedTitle");
            cb_ShowBDTRBest.Text = ResourceCulture.GetString("reportSettingFormOnlyShowBestTitle");
            cb_ShowBDTRQualityLevel.Text = ResourceCulture.GetString("reportSettingFormUseQCTitle");
            btn_reset.Text = ResourceCulture.GetString("reportSettingFormResetDefultTitle");
            btn_saveSetting.Text = ResourceCulture.GetString("reportSettingFormSaveTitle");

            // Titles get 10.5 bold, options and preview links 9, and the save button 10.5,
            // replacing the designer's font settings.
            lbl_lungTitle.Font = ResourceCulture.GetFont(10.5f, FontStyle.Bold);
            lbl_broTitle.Font = ResourceCulture.GetFont(10.5f, FontStyle.Bold);
            lbl_content1Title.Font = ResourceCulture.GetFont(10.5f, FontStyle.Bold);
            lbl_content2Title.Font = ResourceCulture.GetFont(10.5f, FontStyle.Bold);
            rb_LVTRTemplate1.Font = ResourceCulture.GetFont(9);
            rb_LVTRTemplate2.Font = ResourceCulture.GetFont(9);
            rb_BDTRTemplate1.Font = ResourceCulture.GetFont(9);
            rb_BDTRTemplate2.Font = ResourceCulture.GetFont(9);
            btn_LVTRTemplate1.Font = ResourceCulture.GetFont(9);
            btn_LVTRTemplate2.Font = ResourceCulture.GetFont(9);
            btn_BDTRTemplate1.Font = ResourceCulture.GetFont(9);
            btn_BDTRTemplate2.Font = ResourceCulture.GetFont(9);
            cb_ShowLVTRQualityLevel.Font = ResourceCulture.GetFont(9);
            cb_showLVTRBest.Font = ResourceCulture.GetFont(9);
            cb_ShowLVTRPredicate.Font = ResourceCulture.GetFont(9);
            cb_showBDTRMedicateTime.Font = ResourceCulture.GetFont(9);
            cb_ShowBDTRBest.Font = ResourceCulture.GetFont(9);
            cb_ShowBDTRQualityLevel.Font = ResourceCulture.GetFont(9);
            btn_reset.Font = ResourceCulture.GetFont(9);
            btn_saveSetting.Font = ResourceCulture.GetFont(10.5f);
        }

        private void AlertReportSettingForm_Load(object sender, EventArgs e)
        {
            // Both callbacks are attached before the request goes out, because the answer can
            // arrive at any point after LoadTemplate is called.
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = LoadTemplateSuccess;
            responseLister.ResponseError = LoadTemplateError;
            Dictionary<string, object> param = new Dictionary<string, object>();
            // The value is sent as the string "3". The template created from defaults on load uses
            // the integer 3 for the same type.
            param["type"] = "3";
            DetectionClient.GetInstance().LoadTemplate(param, responseLister);
            // Blocks until the posted load handler closes the loading dialog.
            LoadingForm.ShowDialog();
        }

        /// <summary>
        /// This overload matches the ResponseLister signature. The one-argument overload below is
        /// the SendOrPostCallback that does the UI work.
        /// </summary>
        private void LoadTemplateSuccess(object response, Dictionary<string, object> parames)
        {
            // The server callback may come in off the UI thread, so the work is posted to the
            // context captured in the constructor. The Load handler is still inside ShowDialog at
            // that point. The posted call therefore runs from the loading dialog's message loop,
            // and its Close ends that dialog.
            mSycContext.Post(LoadTemplateSuccess, null);
        }

        private void LoadTemplateError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Only the error code travels as the posted state. The message text in errorMg is not
            // passed on.
            mSycContext.Post(LoadTemplateError, errorCode);
        }

        private void LoadTemplateError(object state)
        {
            // Closing the loading dialog lets the ShowDialog call in the Load handler return once
            // this posted call has finished.
            LoadingForm.Close();
            // Without a loaded setting the click handlers cannot work, so the form is closed.
            AlertBaseOKForm of = new AlertBaseOKForm() { ResponseError = (state == null ? string.Empty : state.ToString()) };
            of.ShowDialog();
            // Closing here also means no click handler can run against a null _reportSetting.
            this.Close();
        }

        private void LoadTemplateSuccess(object state)
        {
            LoadingForm.Close();

            // 0 leaves the server untouched, 1 edits the existing template, 2 adds a new one.
            int actionType = 0;
            // The list is read from the client singleton after the success callback, not from the
            // response argument.
            List<TemplateAPIModel> templateList = DetectionClient.GetInstance().GetTemplateList();
            ReportSettingVer100 items;
            if (templateList == null || templateList.Count == 0)
            {
                // With no server template, the defaults are wrapped in a new model without an Id,
                // and actionType 2 sends it through AddTemplate.
                items = LocalFileManagerTool.DefaultReportSetting();
                _templateAPIModel = new TemplateAPIModel();
                _templateAPIModel.Content = JsonConvert.SerializeObject(items);
                // Type 3 matches the "type" filter sent in the load request.
                _templateAPIModel.Type = 3;
                actionType = 2;
            }
            else
            {
                //排序取最大的一个
                templateList.Sort((TemplateAPIModel item1, TemplateAPIModel item2) =>
                {
                    if (!item1.Id.HasValue || !item2.Id.HasValue)
                    {
                        return 1;
                    }
                    // Negated to sort descending, so templateList[0] holds the largest Id. For
                    // example, Ids 3, 7, 5 come out as 7, 5, 3.
                    return item1.Id.Value.CompareTo(item2.Id.Value) * -1;
                });
                // Only the first entry after sorting is used. Every other template in the list is
                // ignored.
                _templateAPIModel = templateList[0];
                if (string.IsNullOrEmpty(_templateAPIModel.Content))
                {
                    // Defaults fill an empty Content. The record keeps its Id, and actionType 2
                    // sends it through AddTemplate.
                    items = LocalFileManagerTool.DefaultReportSetting();
                    _templateAPIModel.Content = JsonConvert.SerializeObject(items);
                    actionType = 2;
                }
                else
                {
                    // Content containing "Version" is read as ReportSettingVer100. Anything else
                    // is read as the obsolete format, converted, and flagged with actionType 1 so
                    // the converted JSON replaces the old content on the server.
                    if (_templateAPIModel.Content.Contains("Version"))
                    {
                        // The format test is a plain substring search on the raw JSON text, not a
                        // parsed property check.
                        items = JsonConvert.DeserializeObject<ReportSettingVer100>(_templateAPIModel.Content);
                    }
                    else
                    {
                        ObsoleteReportSetting rs = JsonConvert.DeserializeObject<ObsoleteReportSetting>(_templateAPIModel.Content);
                        items = ReportSettingVer100.ReportSettingToReportSettingVer100(rs);
                        _templateAPIModel.Content = JsonConvert.SerializeObject(items);
                        actionType = 1;
                    }
                }
            }

            // From here on, the click handlers, reset and save all read and write this one object.
            _reportSetting = items;

            // Both branches write the local file before calling the server and pass an empty
            // ResponseLister. The local copy is therefore updated whatever the server answers.
            if (actionType == 1)
            {
                // The file on disk then matches the migrated setting even if the edit request
                // later fails.
                LocalFileManagerTool.SaveReportSetting(_reportSetting);
                DetectionClient.GetInstance().EditTemplate(_templateAPIModel, new ResponseLister());
            }
            else if (actionType == 2)
            {
                // Same order as the edit path: local file first, then the add request, whose
                // answer is not observed.
                LocalFileManagerTool.SaveReportSetting(_reportSetting);
                DetectionClient.GetInstance().AddTemplate(_templateAPIModel, new ResponseLister());
            }
            //如果没有文件就保存一个
            if (!File.Exists(LocalFileManagerTool.ReportSettingPath))
            {
                // With actionType 0 this is the only place the local file gets written.
                LocalFileManagerTool.SaveReportSetting(_reportSetting);
            }

            // _reportSetting must already be assigned here, because the radio click handlers read
            // and write it.
            ReloadSetting(_reportSetting);
        }

        /// <summary>
        /// 弹出预览窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_LVTRTemplate1_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // All six preview buttons share this handler and pass their Tag as the sheet id: 1000
            // to 1002 for ventilation, 1003 to 1005 for bronchodilation. A Tag that is not an
            // integer throws.
            int sheetTags = int.Parse(btn.Tag.ToString());
            // The preview opens modally, so this dialog stays blocked until the preview is closed.
            AlertPreviewForm previewForm = new AlertPreviewForm(sheetTags);
            previewForm.ShowDialog();
        }

        private void btn_reset_Click(object sender, EventArgs e)
        {
            // Changes memory only. Nothing is persisted until a save succeeds.
            _reportSetting = LocalFileManagerTool.DefaultReportSetting();
            // ReloadSetting also reapplies the role-based visibility and repositioning, just as on
            // load.
            ReloadSetting(_reportSetting);
        }

        /// <summary>
        /// A template with no Id has never been stored on the server, so it is added; otherwise it
        /// is edited.
        /// </summary>
        private void EditTemplate(ReportSettingVer100 rs)
        {
            // The whole setting, including each template's Selected flag, becomes the record's
            // Content.
            string station = JsonConvert.SerializeObject(rs);
            // Type is forced to 3 each time, so the record matches the filter used by the load
            // request.
            _templateAPIModel.Type = 3;
            _templateAPIModel.Content = station;
            if (_templateAPIModel.Id == null)
            {
                // An empty ResponseLister means the outcome of this request is not reported back
                // to this form.
                DetectionClient.GetInstance().AddTemplate(_templateAPIModel, new ResponseLister());
            }
            else
            {
                DetectionClient.GetInstance().EditTemplate(_templateAPIModel, new ResponseLister());
            }
        }

        /// <summary>
        /// 重载设置
        /// </summary>
        private void ReloadSetting(ReportSettingVer100 rs)
        {
            // Reused for both panels. It holds the radio whose click handler is replayed to sync
            // the model and the boxes.
            object itemObj = null;
            // Standard is tested first, then Regular, with custom as the fallback. If both
            // Standard and Regular were Selected, Standard would win, and the replayed click would
            // then clear Regular.
            if (rs.LVTRTemplate.Standard.Selected)
            {
                rb_LVTRTemplate1.Checked = true;
                itemObj = rb_LVTRTemplate1;
            }
            else if (rs.LVTRTemplate.Regular.Selected)
            {
                rb_LVTRTemplate2.Checked = true;
                itemObj = rb_LVTRTemplate2;
            }
            else
            {
                rb_LVTRTemplate3.Checked = true;
                itemObj = rb_LVTRTemplate3;
            }
            // Called with null EventArgs so the chosen template's Selected flags are updated and
            // its content options loaded into the boxes.
            rb_LVTRTemplate1_Click(itemObj, null);

            // Same priority for bronchodilation. Here the click is replayed only after the
            // role-based visibility below has been applied.
            if (rs.BDTRTemplate.Standard.Selected)
            {
                rb_BDTRTemplate1.Checked = true;
                itemObj = rb_BDTRTemplate1;
            }
            else if (rs.BDTRTemplate.Regular.Selected)
            {
                rb_BDTRTemplate2.Checked = true;
                itemObj = rb_BDTRTemplate2;
            }
            else
            {
                rb_BDTRTemplate3.Checked = true;
                itemObj = rb_BDTRTemplate3;
            }

            // ChangeCustom2Report shows the custom template in both panels.
            // ChangeCustom2ReportButNotData leaves only the bronchodilation custom template, moves
            // it up to the first row, and hides its content options. Every other role hides the
            // custom template in both panels.
            if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ChangeCustom2Report))
            {
                // This chained assignment sets all four custom-template controls at once. It only
                // makes them visible, it does not select them.
                rb_LVTRTemplate3.Visible = btn_LVTRTemplate3.Visible = rb_BDTRTemplate3.Visible = btn_BDTRTemplate3.Visible = true;
            }
            else if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ChangeCustom2ReportButNotData))
            {
                rb_LVTRTemplate3.Visible = btn_LVTRTemplate3.Visible = rb_BDTRTemplate1.Visible = btn_BDTRTemplate1.Visible = rb_BDTRTemplate2.Visible = btn_BDTRTemplate2.Visible = false;
                // Moved to y 34, the row that rb_BDTRTemplate1 holds in the designer layout. The
                // button goes to x 154 instead of its usual 172.
                rb_BDTRTemplate3.Location = new Point(2, 34);
                btn_BDTRTemplate3.Location = new Point(154, 34);
                lbl_content2Title.Visible = cb_showBDTRMedicateTime.Visible = cb_ShowBDTRQualityLevel.Visible = cb_ShowBDTRBest.Visible = false;
            }
            else
            {
                rb_LVTRTemplate3.Visible = btn_LVTRTemplate3.Visible = rb_BDTRTemplate3.Visible = btn_BDTRTemplate3.Visible = false;
            }
                
            
            // itemObj now refers to the bronchodilation radio chosen above.
            rb_BDTRTemplate1_Click(itemObj, null);
        }

        /// <summary>
        /// Maps a sheet type (1 ventilation, 2 bronchodilation) and a radio Tag (1000 Standard,
        /// 1001 Regular, any other value the custom slot) to its ContentSetting. Any other sheet
        /// type returns null.
        /// </summary>
        private ContentSetting GetContentSetting(int sheetType, int tag, ReportSettingVer100 rs)
        {
            // Stays null for any sheet type other than 1 or 2. The ventilation handler then
            // returns early, and the bronchodilation handlers fall back to defaults.
            ContentSetting cs = null;
            if (sheetType == 1)
            {
                if (tag == 1000)
                {
                    cs = rs.LVTRTemplate.Standard;
                }
                else if (tag == 1001)
                {
                    cs = rs.LVTRTemplate.Regular;
                }
                else
                {
                    cs = rs.LVTRTemplate.Custorm1;
                }

            }
            else if (sheetType == 2)
            {
                if (tag == 1000)
                {
                    cs = rs.BDTRTemplate.Standard;
                }
                else if (tag == 1001)
                {
                    cs = rs.BDTRTemplate.Regular;
                }
                else
                {
                    // For the bronchodilation custom template the slot depends on the role:
                    // Custorm2 for ChangeCustom2ReportButNotData, Custorm1 otherwise.
                    // SetContentSetting must apply the same rule, or edits would be written to a
                    // different slot than the one read.
                    if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ChangeCustom2ReportButNotData))
                    {
                        cs = rs.BDTRTemplate.Custorm2;
                    }
                    else
                    {
                        cs = rs.BDTRTemplate.Custorm1;
                    }
                }
            }
            return cs;
        }

        /// <summary>
        /// Write-back counterpart of GetContentSetting with the same mapping. An unknown sheet type
        /// changes nothing.
        /// </summary>
        private void SetContentSetting(int sheetType, int tag, ReportSettingVer100 rs, ContentSetting cs)
        {
            // The assignment matters when cs is newly built, such as a default from
            // GetDefaultContentSetting, so that the slot holds it from then on.
            if (sheetType == 1)
            {
                if (tag == 1000)
                {
                    rs.LVTRTemplate.Standard = cs;
                }
                else if (tag == 1001)
                {
                    rs.LVTRTemplate.Regular = cs;
                }
                else
                {
                    rs.LVTRTemplate.Custorm1 = cs;
                }
            }
            else if (sheetType == 2)
            {
                if (tag == 1000)
                {
                    rs.BDTRTemplate.Standard = cs;
                }
                else if (tag == 1001)
                {
                    rs.BDTRTemplate.Regular = cs;
                }
                else
                {
                    if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ChangeCustom2ReportButNotData))
                    {
                        rs.BDTRTemplate.Custorm2 = cs;
                    }
                    else
                    {
                        rs.BDTRTemplate.Custorm1 = cs;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the whole current setting, including the Selected flags. The local file is written
        /// only in EditTemplateSuccess, so a failed save leaves it as it was and keeps this dialog
        /// open.
        /// </summary>
        private void btn_saveSetting_Click(object sender, EventArgs e)
        {
            // New callbacks are attached for this request only, separate from the ones used on
            // load.
            ResponseLister responseLister = new ResponseLister();
            responseLister.ResponseSuccess = EditTemplateSuccess;
            responseLister.ResponseError = EditTemplateError;
            // Content is rebuilt right before sending so it includes every click since load or
            // reset. Type is left as it was set during load.
            _templateAPIModel.Content = JsonConvert.SerializeObject(_reportSetting);
            // A model created from defaults in the load handler has a null Id, so its first save
            // goes through AddTemplate.
            if (_templateAPIModel.Id == null)
            {
                DetectionClient.GetInstance().AddTemplate(_templateAPIModel, responseLister);
            }
            else
            {
                DetectionClient.GetInstance().EditTemplate(_templateAPIModel, responseLister);
            }
            // Blocks until the posted success or error handler closes the loading dialog.
            LoadingForm.ShowDialog();
        }

        private void EditTemplateError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // The error code becomes the posted state that the overload below turns into the
            // message.
            mSycContext.Post(EditTemplateError, errorCode);
        }

        private void EditTemplateError(object state)
        {
            // The settings dialog stays open after this error, unlike the load failure path, so
            // the setting can be saved again.
            LoadingForm.Close();
            // state carries the error code posted from the network callback.
            AlertBaseOKForm of = new AlertBaseOKForm() { ResponseError = (state.ToString()) };
            of.ShowDialog();
        }

        private void EditTemplateSuccess(object response, Dictionary<string, object> parames)
        {
            // Posting moves the file write and the closing of both dialogs onto the UI thread.
            mSycContext.Post(EditTemplateSuccess, null);
        }

        private void EditTemplateSuccess(object state)
        {
            // The local copy is written only after the server has accepted the change.
            LocalFileManagerTool.SaveReportSetting(_reportSetting);
            LoadingForm.Close();
            // Runs only after the local file has been written.
            this.Close();
        }

        #region 肺通气报表总是按钮点击
        /// <summary>
        /// Shared Click handler for the three ventilation radios. It marks only the clicked
        /// template as Selected in _reportSetting and loads that template's flags into the boxes; a
        /// null flag leaves its box unchanged. Every CheckBoxX in pl_LVTR needs an integer Tag.
        /// </summary>
        private void rb_LVTRTemplate1_Click(object sender, EventArgs e)
        {
            //单选按钮
            CheckBoxX item = sender as CheckBoxX;
            // Tag of the clicked radio: 1000 Standard, 1001 Regular, 1002 custom. A Tag that is
            // not an integer throws.
            int tag = int.Parse(item.Tag.ToString());
            //单选
            foreach (var itemObj in pl_LVTR.Controls)
            {
                // Labels and preview buttons are skipped. The content boxes have their Tags parsed
                // too, but the style test below keeps them out of the template loop.
                if (itemObj is CheckBoxX)
                {
                    CheckBoxX item2 = itemObj as CheckBoxX;
                    int tag2 = int.Parse(item2.Tag.ToString());
                    // Radios are told apart from content boxes only by CheckBoxStyle. Content
                    // boxes leave it at the designer default.
                    if (item2.CheckBoxStyle == DevComponents.DotNetBar.eCheckBoxStyle.RadioButton)
                    {
                        ContentSetting cs = GetContentSetting(1, tag2, _reportSetting);
                        // For example, clicking Tag 1001 sets Standard.Selected false,
                        // Regular.Selected true and Custorm1.Selected false.
                        cs.Selected = tag2 == tag;
                        SetContentSetting(1, tag2, _reportSetting, cs);
                    }
                }
            }


            // Read after the loop, so the model already has its Selected flag updated.
            ContentSetting model = GetContentSetting(1, tag, _reportSetting);
            // Predicted values are offered only for the standard template (Tag 1000).
            if (tag == 1000)
            {
                cb_ShowLVTRPredicate.Visible = true;
            }
            else
            {
                cb_ShowLVTRPredicate.Visible = false;
            }

            // If the slot is null, the boxes keep whatever they showed for the previously chosen
            // template.
            if (model == null)
            {
                return;
            }
            // A null option leaves its box unchanged, so nulls stored by the check-box handler do
            // not clear a box.
            if (model.OnlyShowBestCurve != null)
            {
                cb_showLVTRBest.Checked = model.OnlyShowBestCurve.Value;
            }
            if (model.ShowPredictedPfm != null)
            {
                cb_ShowLVTRPredicate.Checked = model.ShowPredictedPfm.Value;
            }
            if (model.ShowQualityLevel != null)
            {
                cb_ShowLVTRQualityLevel.Checked = model.ShowQualityLevel.Value;
            }
        }

        private void cb_ShowLVTRQualityLevel_Click(object sender, EventArgs e)
        {
            CheckBoxX item = sender as CheckBoxX;
            // Tag of the clicked content box: 2000 quality grading, 2001 best curve, 2002
            // predicted values.
            int tag = int.Parse(item.Tag.ToString());
            //获取单选按钮的选中值
            int currentReportType = 0;
            // Finds the checked template radio, because the content options belong to that
            // template's slot.
            foreach (var itemObj in pl_LVTR.Controls)
            {
                if (itemObj is CheckBoxX)
                {
                    CheckBoxX item2 = itemObj as CheckBoxX;
                    int tag2 = int.Parse(item2.Tag.ToString());
                    if (item2.CheckBoxStyle == DevComponents.DotNetBar.eCheckBoxStyle.RadioButton)
                    {
                        if (item2.Checked)
                        {
                            currentReportType = tag2;
                            // The loop stops at the first checked radio in Controls order. Only
                            // one radio is expected to be checked.
                            break;
                        }
                    }
                }
            }
            // If no template radio is checked, the tag stays 0 and falls through to the custom
            // slot in GetContentSetting.
            ContentSetting model = GetContentSetting(1, currentReportType, _reportSetting);

            // Every content box is copied into the model, so one click brings all three options in
            // line with the UI.
            foreach (var itemObj in pl_LVTR.Controls)
            {
                if (itemObj is CheckBoxX)
                {
                    CheckBoxX item2 = itemObj as CheckBoxX;
                    int tag2 = int.Parse(item2.Tag.ToString());
                    // All three content boxes are rewritten from the UI on every click, not only
                    // the clicked one. For the clicked box the inverse of Checked is stored, which
                    // treats Checked as still holding its value from before this click.
                    bool checkResult = false;
                    if (tag2 == tag)
                    {
                        checkResult = !item2.Checked;
                    }
                    else
                    {
                        checkResult = item2.Checked;
                    }
                    if (item2.CheckBoxStyle == DevComponents.DotNetBar.eCheckBoxStyle.CheckBox)
                    {
                        // In this panel 2000 is quality grading, 2001 best curve and 2002
                        // predicted values. The bronchodilation panel gives 2000 and 2002 other
                        // meanings, so the two handlers cannot be swapped.
                        if (tag2 == 2000)
                        {
                            model.ShowQualityLevel = checkResult;
                        }
                        else if (tag2 == 2001)
                        {
                            model.OnlyShowBestCurve = checkResult;
                        }
                        else if (tag2 == 2002)
                        {
                            // A hidden predicted-value box stores null. The template click handler
                            // skips null flags, so the box keeps its current state rather than
                            // being forced off. For example, with the regular template (1001) the
                            // box is hidden and ShowPredictedPfm becomes null.
                            if (item2.Visible)
                            {
                                model.ShowPredictedPfm = checkResult;
                            }
                            else
                            {
                                model.ShowPredictedPfm = null;
                            }
                        }
                    }
                }
            }
            // The edited model goes back into the slot it was read from, since currentReportType
            // is unchanged.
            SetContentSetting(1, currentReportType, _reportSetting, model);
        }
        #endregion

        #region 支气管舒张报表总是按钮点击

        /// <summary>
        /// Bronchodilation counterpart. A missing slot is filled from GetDefaultContentSetting and
        /// written back through SetContentSetting, so later reads find it.
        /// </summary>
        private void rb_BDTRTemplate1_Click(object sender, EventArgs e)
        {
            //单选按钮
            CheckBoxX item = sender as CheckBoxX;
            // Same Tag scheme as the ventilation radios. The bronchodilation custom radio also
            // uses 1002.
            int tag = int.Parse(item.Tag.ToString());
            //单选
            foreach (var itemObj in pl_BDTR.Controls)
            {
                if (itemObj is CheckBoxX)
                {
                    CheckBoxX item2 = itemObj as CheckBoxX;
                    int tag2 = int.Parse(item2.Tag.ToString());
                    if (item2.CheckBoxStyle == DevComponents.DotNetBar.eCheckBoxStyle.RadioButton)
                    {
                        ContentSetting cs = GetContentSetting(2, tag2, _reportSetting);
                        // Unlike the ventilation handler, a null slot is replaced by a default
                        // here, so Selected can be set without a null reference.
                        if (cs == null)
                        {
                            // A throwaway ReportSettingVer100 is created only to call
                            // GetDefaultContentSetting. The rest of it is discarded.
                            ReportSettingVer100 rs = new ReportSettingVer100();
                            cs = rs.GetDefaultContentSetting(2, tag2);
                        }
                        cs.Selected = tag2 == tag;
                        SetContentSetting(2, tag2, _reportSetting, cs);
                    }
                }
            }

            // Read back after the loop, so for the clicked tag it is normally the slot just
            // written.
            ContentSetting model = GetContentSetting(2, tag, _reportSetting);
            // The best-curve option applies to templates 1000 and 1002. It is never switched on
            // for the ChangeCustom2ReportButNotData role.
            if (tag == 1000 || tag == 1002)
            {
                // For the ChangeCustom2ReportButNotData role the box keeps its current visibility,
                // which ReloadSetting has already set to hidden.
                if (!ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.ChangeCustom2ReportButNotData))
                {
                    cb_ShowBDTRBest.Visible = true;
                }
            }
            else
            {
                // Hidden for the regular template (1001) whatever the role.
                cb_ShowBDTRBest.Visible = false;
            }
            
            if (model == null)
            {
                ReportSettingVer100 rs = new ReportSettingVer100();
                // This default is used only to fill the boxes. It is not stored here.
                model = rs.GetDefaultContentSetting(2, tag);
            }
            
            // Null options leave their boxes unchanged, as in the ventilation handler.
            if (model.ShowAfterMedicateTime != null)
            {
                cb_showBDTRMedicateTime.Checked = model.ShowAfterMedicateTime.Value;
            }
            if (model.OnlyShowBestCurve != null)
            {
                cb_ShowBDTRBest.Checked = model.OnlyShowBestCurve.Value;
            }
            if (model.ShowQualityLevel != null)
            {
                cb_ShowBDTRQualityLevel.Checked = model.ShowQualityLevel.Value;
            }

        }

        private void cb_showBDTRMedicateTime_Click(object sender, EventArgs e)
        {
            CheckBoxX item = sender as CheckBoxX;
            // In this panel the Tags mean 2000 time after medication, 2001 best curve and 2002
            // quality grading.
            int tag = int.Parse(item.Tag.ToString());

            //获取单选按钮的选中值
            int currentReportType = 0;
            foreach (var itemObj in pl_BDTR.Controls)
            {
                if (itemObj is CheckBoxX)
                {
                    CheckBoxX item2 = itemObj as CheckBoxX;
                    int tag2 = int.Parse(item2.Tag.ToString());
                    if (item2.CheckBoxStyle == DevComponents.DotNetBar.eCheckBoxStyle.RadioButton)
                    {
                        if (item2.Checked)
                        {
                            currentReportType = tag2;
                            break;
                        }
                    }
                }
            }
            ContentSetting model = GetContentSetting(2, currentReportType, _reportSetting);
            // A default built here is stored by the SetContentSetting call at the end, so later
            // reads find it.
            if (model == null)
            {
                ReportSettingVer100 rs = new ReportSettingVer100();
                model = rs.GetDefaultContentSetting(2, currentReportType);
            }

            foreach (var itemObj in pl_BDTR.Controls)
            {
                if (itemObj is CheckBoxX)
                {
                    CheckBoxX item2 = itemObj as CheckBoxX;
                    int tag2 = int.Parse(item2.Tag.ToString());

                    bool checkResult = false;
                    // For example, if the box was unchecked before the click, Checked is false and
                    // true is stored, which treats Checked as not yet toggled.
                    if (tag2 == tag)
                    {
                        checkResult = !item2.Checked;
                    }
                    else
                    {
                        checkResult = item2.Checked;
                    }
                    if (item2.CheckBoxStyle == DevComponents.DotNetBar.eCheckBoxStyle.CheckBox)
                    {
                        if (tag2 == 2000)  //显式给药后的时长
                        {
                            model.ShowAfterMedicateTime = checkResult;
                        }
                        else if (tag2 == 2001)   //强迫呼吸图形只显示最佳图 
                        {
                            model.OnlyShowBestCurve = checkResult;
                        }
                        else if (tag2 == 2002)   // 显示检查质量评级
                        {
                            // A hidden quality box stores null instead of a choice for that
                            // option.
                            if (item2.Visible)
                            {
                                model.ShowQualityLevel = checkResult;
                            }
                            else
                            {
                                model.ShowQualityLevel = null;
                            }

                        }
                    }
                }
            }
            // The model goes back into the slot of the checked radio found above.
            SetContentSetting(2, currentReportType, _reportSetting, model);
        }

        #endregion

        /// <summary>
        /// Releases the designer container, and the components registered with it, before the base
        /// form cleans up.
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
        /// Designer layout. A seven-column table puts the ventilation panel in column 1, a 1-pixel
        /// divider in column 3, the bronchodilation panel in column 5, and the reset and save
        /// buttons on row 3 across all columns. The Tags set here drive every handler. The three
        /// ventilation boxes share cb_ShowLVTRQualityLevel_Click, the three bronchodilation boxes
        /// share cb_showBDTRMedicateTime_Click, and all six preview buttons share
        /// btn_LVTRTemplate1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pl_LVTR = new DetectionSystem.Views.Vendor.Control.PanelEx(this.components);
            this.cb_ShowLVTRPredicate = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_showLVTRBest = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btn_LVTRTemplate3 = new DetectionSystem.Views.Control.AlertButton();
            this.rb_LVTRTemplate3 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btn_LVTRTemplate2 = new DetectionSystem.Views.Control.AlertButton();
            this.btn_LVTRTemplate1 = new DetectionSystem.Views.Control.AlertButton();
            this.cb_ShowLVTRQualityLevel = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lbl_lungTitle = new DetectionSystem.Control.DALabel();
            this.lbl_content1Title = new DetectionSystem.Control.DALabel();
            this.rb_LVTRTemplate2 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rb_LVTRTemplate1 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.pl_BDTR = new DetectionSystem.Views.Vendor.Control.PanelEx(this.components);
            this.cb_showBDTRMedicateTime = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cb_ShowBDTRBest = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lbl_content2Title = new DetectionSystem.Control.DALabel();
            this.btn_BDTRTemplate3 = new DetectionSystem.Views.Control.AlertButton();
            this.rb_BDTRTemplate3 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btn_BDTRTemplate2 = new DetectionSystem.Views.Control.AlertButton();
            this.lbl_broTitle = new DetectionSystem.Control.DALabel();
            this.btn_BDTRTemplate1 = new DetectionSystem.Views.Control.AlertButton();
            this.cb_ShowBDTRQualityLevel = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rb_BDTRTemplate2 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rb_BDTRTemplate1 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_saveSetting = new OtherSystem.DAButton();
            this.btn_reset = new DetectionSystem.Views.Control.AlertButton();
            this.linePanel1 = new DetectionSystem.Views.Control.LinePanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.pl_LVTR.SuspendLayout();
            this.pl_BDTR.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.pl_LVTR, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pl_BDTR, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.linePanel1, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(585, 385);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // pl_LVTR
            // 
            this.pl_LVTR.BorderColor = System.Drawing.Color.White;
            this.pl_LVTR.BorderSize = 1;
            this.pl_LVTR.Controls.Add(this.cb_ShowLVTRPredicate);
            this.pl_LVTR.Controls.Add(this.cb_showLVTRBest);
            this.pl_LVTR.Controls.Add(this.btn_LVTRTemplate3);
            this.pl_LVTR.Controls.Add(this.rb_LVTRTemplate3);
            this.pl_LVTR.Controls.Add(this.btn_LVTRTemplate2);
            this.pl_LVTR.Controls.Add(this.btn_LVTRTemplate1);
            this.pl_LVTR.Controls.Add(this.cb_ShowLVTRQualityLevel);
            this.pl_LVTR.Controls.Add(this.lbl_lungTitle);
            this.pl_LVTR.Controls.Add(this.lbl_content1Title);
            this.pl_LVTR.Controls.Add(this.rb_LVTRTemplate2);
            this.pl_LVTR.Controls.Add(this.rb_LVTRTemplate1);
            this.pl_LVTR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_LVTR.Location = new System.Drawing.Point(20, 40);
            this.pl_LVTR.Margin = new System.Windows.Forms.Padding(0);
            this.pl_LVTR.Name = "pl_LVTR";
            this.pl_LVTR.Size = new System.Drawing.Size(252, 245);
            this.pl_LVTR.TabIndex = 7;
            // 
            // cb_ShowLVTRPredicate
            // 
            this.cb_ShowLVTRPredicate.AutoSize = true;
            // 
            // 
            // 
            this.cb_ShowLVTRPredicate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_ShowLVTRPredicate.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_ShowLVTRPredicate.Location = new System.Drawing.Point(0, 218);
            this.cb_ShowLVTRPredicate.Margin = new System.Windows.Forms.Padding(0);
            this.cb_ShowLVTRPredicate.Name = "cb_ShowLVTRPredicate";
            this.cb_ShowLVTRPredicate.Size = new System.Drawing.Size(99, 20);
            this.cb_ShowLVTRPredicate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_ShowLVTRPredicate.TabIndex = 8;
            this.cb_ShowLVTRPredicate.TabStop = false;
            this.cb_ShowLVTRPredicate.Tag = "2002";
            this.cb_ShowLVTRPredicate.Text = "显示预计值";
            this.cb_ShowLVTRPredicate.Click += new System.EventHandler(this.cb_ShowLVTRQualityLevel_Click);
            // 
            // cb_showLVTRBest
            // 
            this.cb_showLVTRBest.AutoSize = true;
            // 
            // 
            // 
            this.cb_showLVTRBest.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_showLVTRBest.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_showLVTRBest.Location = new System.Drawing.Point(0, 194);
            this.cb_showLVTRBest.Margin = new System.Windows.Forms.Padding(0);
            this.cb_showLVTRBest.Name = "cb_showLVTRBest";
            this.cb_showLVTRBest.Size = new System.Drawing.Size(128, 20);
            this.cb_showLVTRBest.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_showLVTRBest.TabIndex = 7;
            this.cb_showLVTRBest.TabStop = false;
            this.cb_showLVTRBest.Tag = "2001";
            this.cb_showLVTRBest.Text = "图形只显示最佳";
            this.cb_showLVTRBest.Click += new System.EventHandler(this.cb_ShowLVTRQualityLevel_Click);
            // 
            // btn_LVTRTemplate3
            // 
            this.btn_LVTRTemplate3.AutoSize = true;
            this.btn_LVTRTemplate3.BackColor = System.Drawing.Color.White;
            this.btn_LVTRTemplate3.FlatAppearance.BorderSize = 0;
            this.btn_LVTRTemplate3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_LVTRTemplate3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_LVTRTemplate3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_LVTRTemplate3.Location = new System.Drawing.Point(172, 81);
            this.btn_LVTRTemplate3.Margin = new System.Windows.Forms.Padding(0);
            this.btn_LVTRTemplate3.Name = "btn_LVTRTemplate3";
            this.btn_LVTRTemplate3.Size = new System.Drawing.Size(45, 24);
            this.btn_LVTRTemplate3.TabIndex = 6;
            this.btn_LVTRTemplate3.Tag = "1002";
            this.btn_LVTRTemplate3.Text = "预览";
            this.btn_LVTRTemplate3.UseVisualStyleBackColor = false;
            this.btn_LVTRTemplate3.Click += new System.EventHandler(this.btn_LVTRTemplate1_Click);
            // 
            // rb_LVTRTemplate3
            // 
            this.rb_LVTRTemplate3.AutoSize = true;
            // 
            // 
            // 
            this.rb_LVTRTemplate3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rb_LVTRTemplate3.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rb_LVTRTemplate3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_LVTRTemplate3.Location = new System.Drawing.Point(3, 82);
            this.rb_LVTRTemplate3.Margin = new System.Windows.Forms.Padding(0);
            this.rb_LVTRTemplate3.Name = "rb_LVTRTemplate3";
            this.rb_LVTRTemplate3.Size = new System.Drawing.Size(70, 20);
            this.rb_LVTRTemplate3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_LVTRTemplate3.TabIndex = 5;
            this.rb_LVTRTemplate3.TabStop = false;
            this.rb_LVTRTemplate3.Tag = "1002";
            this.rb_LVTRTemplate3.Text = "定制版";
            this.rb_LVTRTemplate3.Click += new System.EventHandler(this.rb_LVTRTemplate1_Click);
            // 
            // btn_LVTRTemplate2
            // 
            this.btn_LVTRTemplate2.AutoSize = true;
            this.btn_LVTRTemplate2.BackColor = System.Drawing.Color.White;
            this.btn_LVTRTemplate2.FlatAppearance.BorderSize = 0;
            this.btn_LVTRTemplate2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_LVTRTemplate2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_LVTRTemplate2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_LVTRTemplate2.Location = new System.Drawing.Point(172, 56);
            this.btn_LVTRTemplate2.Margin = new System.Windows.Forms.Padding(0);
            this.btn_LVTRTemplate2.Name = "btn_LVTRTemplate2";
            this.btn_LVTRTemplate2.Size = new System.Drawing.Size(45, 24);
            this.btn_LVTRTemplate2.TabIndex = 4;
            this.btn_LVTRTemplate2.Tag = "1001";
            this.btn_LVTRTemplate2.Text = "预览";
            this.btn_LVTRTemplate2.UseVisualStyleBackColor = false;
            this.btn_LVTRTemplate2.Click += new System.EventHandler(this.btn_LVTRTemplate1_Click);
            // 
            // btn_LVTRTemplate1
            // 
            this.btn_LVTRTemplate1.AutoSize = true;
            this.btn_LVTRTemplate1.BackColor = System.Drawing.Color.White;
            this.btn_LVTRTemplate1.FlatAppearance.BorderSize = 0;
            this.btn_LVTRTemplate1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_LVTRTemplate1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_LVTRTemplate1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_LVTRTemplate1.Location = new System.Drawing.Point(172, 30);
            this.btn_LVTRTemplate1.Margin = new System.Windows.Forms.Padding(0);
            this.btn_LVTRTemplate1.Name = "btn_LVTRTemplate1";
            this.btn_LVTRTemplate1.Size = new System.Drawing.Size(45, 24);
            this.btn_LVTRTemplate1.TabIndex = 3;
            this.btn_LVTRTemplate1.Tag = "1000";
            this.btn_LVTRTemplate1.Text = "预览";
            this.btn_LVTRTemplate1.UseVisualStyleBackColor = false;
            this.btn_LVTRTemplate1.Click += new System.EventHandler(this.btn_LVTRTemplate1_Click);
            // 
            // cb_ShowLVTRQualityLevel
            // 
            this.cb_ShowLVTRQualityLevel.AutoSize = true;
            // 
            // 
            // 
            this.cb_ShowLVTRQualityLevel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_ShowLVTRQualityLevel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_ShowLVTRQualityLevel.Location = new System.Drawing.Point(0, 170);
            this.cb_ShowLVTRQualityLevel.Margin = new System.Windows.Forms.Padding(0);
            this.cb_ShowLVTRQualityLevel.Name = "cb_ShowLVTRQualityLevel";
            this.cb_ShowLVTRQualityLevel.Size = new System.Drawing.Size(142, 20);
            this.cb_ShowLVTRQualityLevel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_ShowLVTRQualityLevel.TabIndex = 2;
            this.cb_ShowLVTRQualityLevel.TabStop = false;
            this.cb_ShowLVTRQualityLevel.Tag = "2000";
            this.cb_ShowLVTRQualityLevel.Text = "使用检查质量评级";
            this.cb_ShowLVTRQualityLevel.Click += new System.EventHandler(this.cb_ShowLVTRQualityLevel_Click);
            // 
            // lbl_lungTitle
            // 
            this.lbl_lungTitle.AutoSize = true;
            this.lbl_lungTitle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_lungTitle.Location = new System.Drawing.Point(0, 0);
            this.lbl_lungTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_lungTitle.Name = "lbl_lungTitle";
            this.lbl_lungTitle.Size = new System.Drawing.Size(172, 14);
            this.lbl_lungTitle.TabIndex = 6;
            this.lbl_lungTitle.Text = "肺通气功能检查报告模板";
            this.lbl_lungTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_content1Title
            // 
            this.lbl_content1Title.AutoSize = true;
            this.lbl_content1Title.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_content1Title.Location = new System.Drawing.Point(0, 136);
            this.lbl_content1Title.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_content1Title.Name = "lbl_content1Title";
            this.lbl_content1Title.Size = new System.Drawing.Size(67, 14);
            this.lbl_content1Title.TabIndex = 0;
            this.lbl_content1Title.Text = "内容设置";
            this.lbl_content1Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rb_LVTRTemplate2
            // 
            this.rb_LVTRTemplate2.AutoSize = true;
            // 
            // 
            // 
            this.rb_LVTRTemplate2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rb_LVTRTemplate2.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rb_LVTRTemplate2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_LVTRTemplate2.Location = new System.Drawing.Point(3, 58);
            this.rb_LVTRTemplate2.Margin = new System.Windows.Forms.Padding(0);
            this.rb_LVTRTemplate2.Name = "rb_LVTRTemplate2";
            this.rb_LVTRTemplate2.Size = new System.Drawing.Size(70, 20);
            this.rb_LVTRTemplate2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_LVTRTemplate2.TabIndex = 1;
            this.rb_LVTRTemplate2.TabStop = false;
            this.rb_LVTRTemplate2.Tag = "1001";
            this.rb_LVTRTemplate2.Text = "常规版";
            this.rb_LVTRTemplate2.Click += new System.EventHandler(this.rb_LVTRTemplate1_Click);
            // 
            // rb_LVTRTemplate1
            // 
            this.rb_LVTRTemplate1.AutoSize = true;
            // 
            // 
            // 
            this.rb_LVTRTemplate1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rb_LVTRTemplate1.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rb_LVTRTemplate1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_LVTRTemplate1.Location = new System.Drawing.Point(3, 34);
            this.rb_LVTRTemplate1.Margin = new System.Windows.Forms.Padding(0);
            this.rb_LVTRTemplate1.Name = "rb_LVTRTemplate1";
            this.rb_LVTRTemplate1.Size = new System.Drawing.Size(99, 20);
            this.rb_LVTRTemplate1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_LVTRTemplate1.TabIndex = 0;
            this.rb_LVTRTemplate1.TabStop = false;
            this.rb_LVTRTemplate1.Tag = "1000";
            this.rb_LVTRTemplate1.Text = "指南标准版";
            this.rb_LVTRTemplate1.Click += new System.EventHandler(this.rb_LVTRTemplate1_Click);
            // 
            // pl_BDTR
            // 
            this.pl_BDTR.BorderColor = System.Drawing.Color.White;
            this.pl_BDTR.BorderSize = 1;
            this.pl_BDTR.Controls.Add(this.cb_showBDTRMedicateTime);
            this.pl_BDTR.Controls.Add(this.cb_ShowBDTRBest);
            this.pl_BDTR.Controls.Add(this.lbl_content2Title);
            this.pl_BDTR.Controls.Add(this.btn_BDTRTemplate3);
            this.pl_BDTR.Controls.Add(this.rb_BDTRTemplate3);
            this.pl_BDTR.Controls.Add(this.btn_BDTRTemplate2);
            this.pl_BDTR.Controls.Add(this.lbl_broTitle);
            this.pl_BDTR.Controls.Add(this.btn_BDTRTemplate1);
            this.pl_BDTR.Controls.Add(this.cb_ShowBDTRQualityLevel);
            this.pl_BDTR.Controls.Add(this.rb_BDTRTemplate2);
            this.pl_BDTR.Controls.Add(this.rb_BDTRTemplate1);
            this.pl_BDTR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_BDTR.Location = new System.Drawing.Point(313, 40);
            this.pl_BDTR.Margin = new System.Windows.Forms.Padding(0);
            this.pl_BDTR.Name = "pl_BDTR";
            this.pl_BDTR.Size = new System.Drawing.Size(252, 245);
            this.pl_BDTR.TabIndex = 9;
            // 
            // cb_showBDTRMedicateTime
            // 
            this.cb_showBDTRMedicateTime.AutoSize = true;
            // 
            // 
            // 
            this.cb_showBDTRMedicateTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_showBDTRMedicateTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_showBDTRMedicateTime.Location = new System.Drawing.Point(0, 170);
            this.cb_showBDTRMedicateTime.Margin = new System.Windows.Forms.Padding(0);
            this.cb_showBDTRMedicateTime.Name = "cb_showBDTRMedicateTime";
            this.cb_showBDTRMedicateTime.Size = new System.Drawing.Size(128, 20);
            this.cb_showBDTRMedicateTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_showBDTRMedicateTime.TabIndex = 11;
            this.cb_showBDTRMedicateTime.TabStop = false;
            this.cb_showBDTRMedicateTime.Tag = "2000";
            this.cb_showBDTRMedicateTime.Text = "显示给药后时长";
            this.cb_showBDTRMedicateTime.Click += new System.EventHandler(this.cb_showBDTRMedicateTime_Click);
            // 
            // cb_ShowBDTRBest
            // 
            this.cb_ShowBDTRBest.AutoSize = true;
            // 
            // 
            // 
            this.cb_ShowBDTRBest.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_ShowBDTRBest.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_ShowBDTRBest.Location = new System.Drawing.Point(0, 218);
            this.cb_ShowBDTRBest.Margin = new System.Windows.Forms.Padding(0);
            this.cb_ShowBDTRBest.Name = "cb_ShowBDTRBest";
            this.cb_ShowBDTRBest.Size = new System.Drawing.Size(128, 20);
            this.cb_ShowBDTRBest.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_ShowBDTRBest.TabIndex = 10;
            this.cb_ShowBDTRBest.TabStop = false;
            this.cb_ShowBDTRBest.Tag = "2001";
            this.cb_ShowBDTRBest.Text = "图形只显示最佳";
            this.cb_ShowBDTRBest.Click += new System.EventHandler(this.cb_showBDTRMedicateTime_Click);
            // 
            // lbl_content2Title
            // 
            this.lbl_content2Title.AutoSize = true;
            this.lbl_content2Title.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_content2Title.Location = new System.Drawing.Point(0, 136);
            this.lbl_content2Title.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_content2Title.Name = "lbl_content2Title";
            this.lbl_content2Title.Size = new System.Drawing.Size(67, 14);
            this.lbl_content2Title.TabIndex = 9;
            this.lbl_content2Title.Text = "内容设置";
            this.lbl_content2Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_BDTRTemplate3
            // 
            this.btn_BDTRTemplate3.AutoSize = true;
            this.btn_BDTRTemplate3.BackColor = System.Drawing.Color.White;
            this.btn_BDTRTemplate3.FlatAppearance.BorderSize = 0;
            this.btn_BDTRTemplate3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_BDTRTemplate3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_BDTRTemplate3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_BDTRTemplate3.Location = new System.Drawing.Point(172, 81);
            this.btn_BDTRTemplate3.Margin = new System.Windows.Forms.Padding(0);
            this.btn_BDTRTemplate3.Name = "btn_BDTRTemplate3";
            this.btn_BDTRTemplate3.Size = new System.Drawing.Size(45, 24);
            this.btn_BDTRTemplate3.TabIndex = 8;
            this.btn_BDTRTemplate3.Tag = "1005";
            this.btn_BDTRTemplate3.Text = "预览";
            this.btn_BDTRTemplate3.UseVisualStyleBackColor = false;
            this.btn_BDTRTemplate3.Click += new System.EventHandler(this.btn_LVTRTemplate1_Click);
            // 
            // rb_BDTRTemplate3
            // 
            this.rb_BDTRTemplate3.AutoSize = true;
            // 
            // 
            // 
            this.rb_BDTRTemplate3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rb_BDTRTemplate3.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rb_BDTRTemplate3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_BDTRTemplate3.Location = new System.Drawing.Point(2, 82);
            this.rb_BDTRTemplate3.Margin = new System.Windows.Forms.Padding(0);
            this.rb_BDTRTemplate3.Name = "rb_BDTRTemplate3";
            this.rb_BDTRTemplate3.Size = new System.Drawing.Size(70, 20);
            this.rb_BDTRTemplate3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_BDTRTemplate3.TabIndex = 7;
            this.rb_BDTRTemplate3.TabStop = false;
            this.rb_BDTRTemplate3.Tag = "1002";
            this.rb_BDTRTemplate3.Text = "定制版";
            this.rb_BDTRTemplate3.Click += new System.EventHandler(this.rb_BDTRTemplate1_Click);
            // 
            // btn_BDTRTemplate2
            // 
            this.btn_BDTRTemplate2.AutoSize = true;
            this.btn_BDTRTemplate2.BackColor = System.Drawing.Color.White;
            this.btn_BDTRTemplate2.FlatAppearance.BorderSize = 0;
            this.btn_BDTRTemplate2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_BDTRTemplate2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_BDTRTemplate2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_BDTRTemplate2.Location = new System.Drawing.Point(172, 56);
            this.btn_BDTRTemplate2.Margin = new System.Windows.Forms.Padding(0);
            this.btn_BDTRTemplate2.Name = "btn_BDTRTemplate2";
            this.btn_BDTRTemplate2.Size = new System.Drawing.Size(45, 24);
            this.btn_BDTRTemplate2.TabIndex = 4;
            this.btn_BDTRTemplate2.Tag = "1004";
            this.btn_BDTRTemplate2.Text = "预览";
            this.btn_BDTRTemplate2.UseVisualStyleBackColor = false;
            this.btn_BDTRTemplate2.Click += new System.EventHandler(this.btn_LVTRTemplate1_Click);
            // 
            // lbl_broTitle
            // 
            this.lbl_broTitle.AutoSize = true;
            this.lbl_broTitle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_broTitle.Location = new System.Drawing.Point(0, 0);
            this.lbl_broTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_broTitle.Name = "lbl_broTitle";
            this.lbl_broTitle.Size = new System.Drawing.Size(172, 14);
            this.lbl_broTitle.TabIndex = 8;
            this.lbl_broTitle.Text = "支气管舒张试验报告模板";
            this.lbl_broTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_BDTRTemplate1
            // 
            this.btn_BDTRTemplate1.AutoSize = true;
            this.btn_BDTRTemplate1.BackColor = System.Drawing.Color.White;
            this.btn_BDTRTemplate1.FlatAppearance.BorderSize = 0;
            this.btn_BDTRTemplate1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_BDTRTemplate1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_BDTRTemplate1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_BDTRTemplate1.Location = new System.Drawing.Point(172, 34);
            this.btn_BDTRTemplate1.Margin = new System.Windows.Forms.Padding(0);
            this.btn_BDTRTemplate1.Name = "btn_BDTRTemplate1";
            this.btn_BDTRTemplate1.Size = new System.Drawing.Size(45, 24);
            this.btn_BDTRTemplate1.TabIndex = 3;
            this.btn_BDTRTemplate1.Tag = "1003";
            this.btn_BDTRTemplate1.Text = "预览";
            this.btn_BDTRTemplate1.UseVisualStyleBackColor = false;
            this.btn_BDTRTemplate1.Click += new System.EventHandler(this.btn_LVTRTemplate1_Click);
            // 
            // cb_ShowBDTRQualityLevel
            // 
            this.cb_ShowBDTRQualityLevel.AutoSize = true;
            // 
            // 
            // 
            this.cb_ShowBDTRQualityLevel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cb_ShowBDTRQualityLevel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_ShowBDTRQualityLevel.Location = new System.Drawing.Point(0, 194);
            this.cb_ShowBDTRQualityLevel.Margin = new System.Windows.Forms.Padding(0);
            this.cb_ShowBDTRQualityLevel.Name = "cb_ShowBDTRQualityLevel";
            this.cb_ShowBDTRQualityLevel.Size = new System.Drawing.Size(142, 20);
            this.cb_ShowBDTRQualityLevel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_ShowBDTRQualityLevel.TabIndex = 2;
            this.cb_ShowBDTRQualityLevel.TabStop = false;
            this.cb_ShowBDTRQualityLevel.Tag = "2002";
            this.cb_ShowBDTRQualityLevel.Text = "使用检查质量评级";
            this.cb_ShowBDTRQualityLevel.Click += new System.EventHandler(this.cb_showBDTRMedicateTime_Click);
            // 
            // rb_BDTRTemplate2
            // 
            this.rb_BDTRTemplate2.AutoSize = true;
            // 
            // 
            // 
            this.rb_BDTRTemplate2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rb_BDTRTemplate2.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rb_BDTRTemplate2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_BDTRTemplate2.Location = new System.Drawing.Point(2, 58);
            this.rb_BDTRTemplate2.Margin = new System.Windows.Forms.Padding(0);
            this.rb_BDTRTemplate2.Name = "rb_BDTRTemplate2";
            this.rb_BDTRTemplate2.Size = new System.Drawing.Size(70, 20);
            this.rb_BDTRTemplate2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_BDTRTemplate2.TabIndex = 1;
            this.rb_BDTRTemplate2.TabStop = false;
            this.rb_BDTRTemplate2.Tag = "1001";
            this.rb_BDTRTemplate2.Text = "常规版";
            this.rb_BDTRTemplate2.Click += new System.EventHandler(this.rb_BDTRTemplate1_Click);
            // 
            // rb_BDTRTemplate1
            // 
            this.rb_BDTRTemplate1.AutoSize = true;
            // 
            // 
            // 
            this.rb_BDTRTemplate1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rb_BDTRTemplate1.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rb_BDTRTemplate1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rb_BDTRTemplate1.Location = new System.Drawing.Point(2, 34);
            this.rb_BDTRTemplate1.Margin = new System.Windows.Forms.Padding(0);
            this.rb_BDTRTemplate1.Name = "rb_BDTRTemplate1";
            this.rb_BDTRTemplate1.Size = new System.Drawing.Size(99, 20);
            this.rb_BDTRTemplate1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rb_BDTRTemplate1.TabIndex = 0;
            this.rb_BDTRTemplate1.TabStop = false;
            this.rb_BDTRTemplate1.Tag = "1000";
            this.rb_BDTRTemplate1.Text = "指南标准版";
            this.rb_BDTRTemplate1.Click += new System.EventHandler(this.rb_BDTRTemplate1_Click);
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 7);
            this.panel1.Controls.Add(this.btn_saveSetting);
            this.panel1.Controls.Add(this.btn_reset);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 335);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(585, 30);
            this.panel1.TabIndex = 10;
            // 
            // btn_saveSetting
            // 
            this.btn_saveSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_saveSetting.FlatAppearance.BorderSize = 0;
            this.btn_saveSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_saveSetting.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_saveSetting.ForeColor = System.Drawing.Color.White;
            this.btn_saveSetting.Location = new System.Drawing.Point(240, -1);
            this.btn_saveSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btn_saveSetting.Name = "btn_saveSetting";
            this.btn_saveSetting.Size = new System.Drawing.Size(107, 30);
            this.btn_saveSetting.TabIndex = 11;
            this.btn_saveSetting.Text = "保存设置";
            this.btn_saveSetting.UseVisualStyleBackColor = false;
            this.btn_saveSetting.Click += new System.EventHandler(this.btn_saveSetting_Click);
            // 
            // btn_reset
            // 
            this.btn_reset.AutoSize = true;
            this.btn_reset.BackColor = System.Drawing.Color.White;
            this.btn_reset.FlatAppearance.BorderSize = 0;
            this.btn_reset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_reset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_reset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_reset.Location = new System.Drawing.Point(33, 3);
            this.btn_reset.Margin = new System.Windows.Forms.Padding(0);
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.Size = new System.Drawing.Size(103, 24);
            this.btn_reset.TabIndex = 10;
            this.btn_reset.Text = "重置为默认设置";
            this.btn_reset.UseVisualStyleBackColor = false;
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // linePanel1
            // 
            this.linePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(199)))), ((int)(((byte)(204)))));
            this.linePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linePanel1.Location = new System.Drawing.Point(292, 40);
            this.linePanel1.Margin = new System.Windows.Forms.Padding(0);
            this.linePanel1.Name = "linePanel1";
            this.linePanel1.Size = new System.Drawing.Size(1, 245);
            this.linePanel1.TabIndex = 11;
            // 
            // AlertReportSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(585, 385);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertReportSettingForm";
            this.Load += new System.EventHandler(this.AlertReportSettingForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pl_LVTR.ResumeLayout(false);
            this.pl_LVTR.PerformLayout();
            this.pl_BDTR.ResumeLayout(false);
            this.pl_BDTR.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

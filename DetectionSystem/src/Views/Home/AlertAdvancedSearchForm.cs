/*
 * Advanced search dialog that edits a SearchConditionModel saved through LocalFileManagerTool. The
 * constructor loads the saved conditions into the two date pickers, the two combo boxes, the
 * checkbox and a stack of MoreConditionItemPanel rows inside pl_more. Adding or deleting a row
 * writes the saved row list at once. The dates, combos, checkbox and row contents are written only
 * when confirm passes validation; confirm then raises AdvancedSearchLister and closes the form.
 * The saved list and the panels in pl_more stay in the same order, and each panel's Tag is 1000
 * plus its index, which the delete handler uses to find the list entry.
 */
using BasicModule.Client.Investigation.Model;
using DetectionSystem;
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tool;

namespace DetectionSystem.Views.Home
{
    /// <summary>
    /// 高级搜索
    /// </summary>
    public partial class AlertAdvancedSearchForm : AlertBaseForm
    {
        /// <summary>
        /// Raised by the confirm handler after the model has been written to the local file; if it
        /// is left null, confirm only saves and closes.
        /// </summary>
        public AdvancedSearchListerHandler AdvancedSearchLister;
        public delegate void AdvancedSearchListerHandler(SearchConditionModel model);

        /// <summary>
        /// 高级搜索界面
        /// </summary>
        public AlertAdvancedSearchForm()
        {
            InitializeComponent();

            InitForm();

            // Both combos get their three items only in InitForm, so these assignments must come
            // after it; index 0 is the first array entry added there.
            this.cb_status.SelectedIndex = 0;
            this.cb_type.SelectedIndex = 0;

            this.panel1.BackColor = this.pl_more.BackColor = CommonColor.BackgroupColorWithMainColor;

            // Both pickers share one handler because it checks the pair no matter which one lost
            // focus.
            this.dt_startTime.LostFocus += dt_startTime_LostFocus;
            this.dt_endTime.LostFocus += dt_startTime_LostFocus;

            this.noteTitleLabel.ForeColor = CommonColor.TextColorWithBreathDarkGray;

            // The saved condition may be null, and ReloadForm then falls back to defaults and the
            // empty placeholder; when a model exists, its values replace the zero indices set
            // above.
            SearchConditionModel model = LocalFileManagerTool.ReadSearchCondition();
            this.ReloadForm(model);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitForm()
        {
            Title = ResourceCulture.GetString("workLedgerFormSuperSearchTitle");
            this.sheetTimeTitleLabel.Text = ResourceCulture.GetString("workLedgerFormOpenSheetTimeTitle") + ":";
            this.sheetTypeTitleLabel.Text = ResourceCulture.GetString("advancedSearchFormSheetTypeTitle") + ":";
            this.sheetStateTitleLabel.Text = ResourceCulture.GetString("advancedSearchFormSheetStateTitle") + ":";
            this.moreTitleLabel.Text = ResourceCulture.GetString("advancedSearchFormMoreTitle") + ":";
            this.noteTitleLabel.Text = ResourceCulture.GetString("advancedSearchFormNoteTitle");
            this.cb_LastValid.Text = ResourceCulture.GetString("advancedSearchFormLastReportTitle");
            this.btn_reset.Text = ResourceCulture.GetString("advancedSearchFormResetTitle");
            this.btn_sure.Text = ResourceCulture.GetString("qcDataListFormSureTitle");

            this.sheetTimeTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            this.dt_startTime.Font = ResourceCulture.GetFont(9F);
            this.dt_endTime.Font = ResourceCulture.GetFont(9F);
            this.cb_LastValid.Font = ResourceCulture.GetFont(9F);
            this.cb_status.Font = ResourceCulture.GetFont(9F);
            this.cb_type.Font = ResourceCulture.GetFont(9F);
            this.sheetTypeTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            this.sheetStateTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            this.moreTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            this.noteTitleLabel.Font = ResourceCulture.GetFont(9f);
            this.cb_LastValid.Font = ResourceCulture.GetFont(10.5f);
            this.btn_reset.Font = ResourceCulture.GetFont(10.5f);
            this.btn_sure.Font = ResourceCulture.GetFont(9F);

            // The reset button is sized to the measured width of its localized text, truncated by
            // the cast, and moved to x=20.
            var btn_reset_width = FormManager.GetInstance().GetStringWidth(this.btn_reset.Text, this.CreateGraphics(), this.btn_reset.Font, int.MaxValue);
            this.btn_reset.Size = new Size((int)btn_reset_width, this.btn_reset.Height);
            this.btn_reset.Location = new Point(20, this.btn_reset.Location.Y);

            // The start picker is placed 10 pixels right of the measured label text and the dash
            // 10 pixels right of that picker, so longer translations push both right; the end
            // picker keeps its designer position.
            var sheetTimeTitleLabel_width = FormManager.GetInstance().GetStringWidth(this.sheetTimeTitleLabel.Text, this.CreateGraphics(), this.sheetTimeTitleLabel.Font, int.MaxValue);
            this.dt_startTime.Location = new Point((int)(sheetTimeTitleLabel.Location.X + sheetTimeTitleLabel_width + 10), this.dt_startTime.Location.Y);
            this.daLabel2.Location = new Point(this.dt_startTime.Location.X + this.dt_startTime.Width + 10, this.daLabel2.Location.Y);

            // 开单类型
            String[] typeArray = { ResourceCulture.GetString("workLedgerFormAllTitle"), ResourceCulture.GetString("workLedgerFormFvcTitle"), ResourceCulture.GetString("workLedgerFormBroTitle") };
            // SelectedIndex is saved directly as InspectionType, so the order of this array
            // defines what each saved value means.
            for (int i = 0; i < typeArray.Length; i++)
            {
                DevComponents.Editors.ComboItem comboItem = new DevComponents.Editors.ComboItem(typeArray[i]);
                this.cb_type.Items.Add(comboItem);
            }

            // 开单状态
            String[] statusArray = { ResourceCulture.GetString("workLedgerFormAllTitle"), ResourceCulture.GetString("workLedgerFormHasReportTitle"), ResourceCulture.GetString("workLedgerFormNoReportTitle") };
            // As with the type combo, the order of this array defines the values saved as
            // InspectionStatus.
            for (int i = 0; i < statusArray.Length; i++)
            {
                DevComponents.Editors.ComboItem comboItem = new DevComponents.Editors.ComboItem(statusArray[i]);
                this.cb_status.Items.Add(comboItem);
            }
        }

        #region 控件回调

        /// <summary>
        /// 开始时间或结束时间焦点离开；校验时间
        /// </summary>
        private void dt_startTime_LostFocus(object sender, EventArgs e)
        {
            // The check runs only when both pickers hold a date; a cleared picker leaves the alert
            // visibility as it was.
            if (this.dt_startTime.ValueObject != null && this.dt_endTime.ValueObject != null)
            {
                DateTime start_dt = this.dt_startTime.Value;
                DateTime end_dt = this.dt_endTime.Value;

                this.lbl_alert.Visible = this.StartTimeGreaterEndTime(start_dt, end_dt);
            }
        }

        /// <summary>
        /// 添加更多搜索条件
        /// </summary>
        private void pb_add_Click(object sender, EventArgs e)
        {
            // Works on the saved list rather than the panels, so the list on disk and the controls
            // in pl_more must already match in count and order.
            SearchConditionModel localModel = LocalFileManagerTool.ReadSearchCondition();
            if (localModel == null)
            {
                localModel = new SearchConditionModel();
            }

            List<SearchConditionMoreModel> moreConditionList = localModel.SearchConditionMoreList;
            if (moreConditionList == null)
            {
                moreConditionList = new List<SearchConditionMoreModel>();
            }

            // With no saved rows, pl_more may be showing the placeholder picture, which must go
            // before the first real row is added.
            if (moreConditionList.Count == 0)
            {
                this.pl_more.Controls.Clear();
            }

            // At most seven rows are allowed; with seven saved rows the alert dialog is shown
            // instead.
            if (moreConditionList.Count < 7)
            {
                // New rows start with the resource-defined name and comparison, empty content and
                // Parallel set to 1.
                SearchConditionMoreModel moreModel = new SearchConditionMoreModel();
                moreModel.Condition = ResourceCulture.GetString("workLedgerFormBiggerTitle");
                moreModel.Content = "";
                moreModel.Name = ResourceCulture.GetString("editPatientFormAgeTitle");
                moreModel.Parallel = 1;

                moreConditionList.Add(moreModel);

                // The new model is already appended, so index Controls.Count - 1 is the former
                // last row. For example, with two panels the list now holds three entries and
                // index 1 is updated. The write-back keeps the change whether the model type is a
                // class or a struct.
                if (this.pl_more.Controls.Count > 0)
                {
                    // This cast expects only row panels in pl_more; the placeholder was cleared
                    // above whenever the saved list was empty.
                    MoreConditionItemPanel deteItem = this.pl_more.Controls[this.pl_more.Controls.Count - 1] as MoreConditionItemPanel;
                    deteItem.SetLastItem(false);

                    SearchConditionMoreModel lastItem = moreConditionList[this.pl_more.Controls.Count - 1];
                    lastItem.Parallel = 1;
                    moreConditionList[this.pl_more.Controls.Count - 1] = lastItem;
                }

                MoreConditionItemPanel newItem = new MoreConditionItemPanel();
                newItem.SetLastItem(true);
                // Rows sit 55 pixels apart below a 10-pixel top margin; with two existing panels
                // the new one goes at y=120 with Tag 1002.
                newItem.Location = new Point(0, this.pl_more.Controls.Count * 55 + 10);
                newItem.Margin = new Padding(0);
                newItem.Tag = this.pl_more.Controls.Count + 1000;
                newItem.MoreConditionDeteItemLister = MoreConditionDeteItemLister;
                newItem.ReloadSearchConditionMoreModel(moreModel);

                this.pl_more.Controls.Add(newItem);

                // Only the row list changes; the other fields are written back as read from the
                // file, not taken from the form's current controls.
                localModel.SearchConditionMoreList = moreConditionList;
                LocalFileManagerTool.WriteSearchCondition(localModel);
            }
            else
            {
                AlertBaseOKForm alert = new AlertBaseOKForm();
                alert.NormalNoBtnError = ResourceCulture.GetString("advancedSearchFormAlert1Title");
                alert.ShowDialog();
            }
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void btn_sure_Click(object sender, EventArgs e)
        {
            // Any row that reports LegalData false, or a start date after the end date, blocks
            // saving; the form then stays open and nothing is written.
            Boolean isLegalDate = true;
            List<SearchConditionMoreModel> more_condition_list = new List<SearchConditionMoreModel>();

            // Rows are read from the panels rather than the saved list, so edits made inside the
            // panels are captured here in panel order; the placeholder picture is skipped, which
            // gives an empty list.
            foreach (System.Windows.Forms.Control c in this.pl_more.Controls)
            {
                if (c is MoreConditionItemPanel)
                {
                    MoreConditionItemPanel deteItem = c as MoreConditionItemPanel;
                    if (deteItem.LegalData == false)
                    {
                        isLegalDate = false;
                    }

                    SearchConditionMoreModel deteModel = deteItem.GetSearchConditionMoreModelByForm();
                    more_condition_list.Add(deteModel);
                }
            }

            if (this.dt_startTime.ValueObject != null && this.dt_endTime.ValueObject != null)
            {
                DateTime start_dt = this.dt_startTime.Value;
                DateTime end_dt = this.dt_endTime.Value;

                if (this.StartTimeGreaterEndTime(start_dt, end_dt))
                {
                    isLegalDate = false;
                }
            }

            if (isLegalDate)
            {
                SearchConditionModel localModel = LocalFileManagerTool.ReadSearchCondition();
                if (localModel == null)
                {
                    localModel = new SearchConditionModel();
                }

                // A cleared picker is saved as a null bound instead of a timestamp.
                if (this.dt_startTime.ValueObject == null)
                {
                    localModel.BeginTime = null;
                }
                else
                {
                    localModel.BeginTime = Tool.ToolManager.ConvertToTimeStamp(this.dt_startTime.Value);
                }

                if (this.dt_endTime.ValueObject == null)
                {
                    localModel.EndTime = null;
                }
                else
                {
                    localModel.EndTime = Tool.ToolManager.ConvertToTimeStamp(this.dt_endTime.Value);
                }

                localModel.InspectionStatus = this.cb_status.SelectedIndex;
                localModel.InspectionType = this.cb_type.SelectedIndex;
                localModel.LastValid = this.cb_LastValid.Checked;
                localModel.SearchConditionMoreList = more_condition_list;
                // Every confirmed save marks the condition as effective.
                localModel.Effective = true;

                LocalFileManagerTool.WriteSearchCondition(localModel);

                // The listener runs after the write, so it receives the same model that was saved.
                if (this.AdvancedSearchLister != null)
                {
                    this.AdvancedSearchLister(localModel);
                }

                this.Close();
            }
        }

        /// <summary>
        /// 重置条件
        /// </summary>
        private void btn_reset_Click(object sender, EventArgs e)
        {
            // Whatever the reset returns, including null, is shown through ReloadForm, which
            // covers both cases.
            SearchConditionModel model = LocalFileManagerTool.ResetSearchCondition();
            this.ReloadForm(model);
        }

        #endregion

        #region 辅助功能函数

        /// <summary>
        /// 开始时间是否晚于结束时间
        /// </summary>
        private Boolean StartTimeGreaterEndTime(DateTime startDt, DateTime endDt)
        {
            // Each date is converted to a timestamp, and its string form is passed to the
            // day-bound helpers with offset 0; the start date gives the lower bound and the end
            // date the upper one.
            string startStamp = Tool.ToolManager.ConvertToTimeStamp(startDt).ToString();
            string endStamp = Tool.ToolManager.ConvertToTimeStamp(endDt).ToString();

            long minStart = Tool.ToolManager.GetDayStartTimestamp(startStamp, 0);
            long maxEnd = Tool.ToolManager.GetDayEndTimestamp(endStamp, 0);

            // The test is strict, so equal bounds count as a valid range and return false.
            return maxEnd < minStart;
        }

        /// <summary>
        /// 根据数据模型，刷新界面
        /// </summary>
        /// <param name="model"></param>
        private void ReloadForm(SearchConditionModel model)
        {
            // Clears any earlier range warning, because both dates are replaced below.
            this.lbl_alert.Visible = false;

            if (model != null)
            {
                if (model.BeginTime == null)
                {
                    this.dt_startTime.ValueObject = null;
                }
                else
                {
                    // Saved timestamps are turned back into dates through their string form,
                    // paired with ConvertToTimeStamp used when saving.
                    this.dt_startTime.ValueObject = Tool.ToolManager.ConvertToDateTime(model.BeginTime.ToString());
                }

                if (model.EndTime == null)
                {
                    this.dt_endTime.ValueObject = null;
                }
                else
                {
                    this.dt_endTime.ValueObject = Tool.ToolManager.ConvertToDateTime(model.EndTime.ToString());
                }

                // Saved indices must stay within the three items each combo received in InitForm.
                this.cb_status.SelectedIndex = model.InspectionStatus;
                this.cb_type.SelectedIndex = model.InspectionType;
                this.cb_LastValid.Checked = model.LastValid;

                this.ReloadMoreItemPanel(model.SearchConditionMoreList);
            }
            else
            {
                // A null model restores the defaults: no dates, the first entry in both combos,
                // the checkbox cleared and the placeholder shown.
                this.dt_startTime.ValueObject = null;
                this.dt_endTime.ValueObject = null;
                this.cb_status.SelectedIndex = 0;
                this.cb_type.SelectedIndex = 0;
                this.cb_LastValid.Checked = false;

                this.AddEmpty();
            }
        }

        /// <summary>
        /// 添加空状态界面
        /// </summary>
        private void AddEmpty()
        {
            // Rows are cleared first, so in the empty state pl_more holds exactly one control, the
            // docked picture.
            this.pl_more.Controls.Clear();

            PictureBox pb = new PictureBox();
            pb.Dock = DockStyle.Fill;
            // English uses its own placeholder image; every other language uses the default one.
            if (ResourceCulture.language == ResourceCulture.Language.English)
            {
                pb.Image = DetectionSystem.Properties.Resources.More_Empty_en;
            }
            else
            {
                pb.Image = DetectionSystem.Properties.Resources.More_Empty;
            }
            this.pl_more.Controls.Add(pb);
        }

        /// <summary>
        /// 刷新更多搜索条件
        /// </summary>
        private void ReloadMoreItemPanel(List<SearchConditionMoreModel> itemList)
        {
            if (itemList == null || itemList.Count == 0)
            {
                this.AddEmpty();
                return;
            }

            this.pl_more.Controls.Clear();

            // Panels are added in list order with Tag 1000 + i and y = i * 55 + 10, so the third
            // row gets Tag 1002 at y=120; only the final row is marked as last.
            for (int i = 0; i < itemList.Count; i++)
            {
                SearchConditionMoreModel model = itemList[i];

                MoreConditionItemPanel item = new MoreConditionItemPanel();
                if (i == itemList.Count - 1)
                {
                    item.SetLastItem(true);
                }
                item.ReloadSearchConditionMoreModel(model);
                item.MoreConditionDeteItemLister = MoreConditionDeteItemLister;
                item.Location = new Point(0, i * 55 + 10);
                item.Margin = new Padding(0);
                item.Tag = 1000 + i;

                this.pl_more.Controls.Add(item);
            }
        }

        /// <summary>
        /// 删除更多搜索条件
        /// </summary>
        private void MoreConditionDeteItemLister(object tag)
        {
            // The tag is the value handed back by a row panel; anything that does not parse as an
            // integer is ignored.
            int temp = 0;
            if (tag == null || !int.TryParse(tag.ToString(), out temp))
            {
                return;
            }

            // The list index comes from the tag, so tag 1001 maps to entry 1.
            int itemIndex = int.Parse(tag.ToString()) - 1000;

            // Deletion works on the saved list, so it relies on the panel order set up by
            // ReloadMoreItemPanel and pb_add_Click.
            SearchConditionModel localModel = LocalFileManagerTool.ReadSearchCondition();
            if (localModel == null)
            {
                localModel = new SearchConditionModel();
            }

            if (localModel.SearchConditionMoreList == null || localModel.SearchConditionMoreList.Count == 0)
            {
                this.AddEmpty();
                return;
            }

            // An index past the end returns early and leaves both the panels and the saved list
            // unchanged.
            if (itemIndex >= localModel.SearchConditionMoreList.Count)
            {
                return;
            }

            for (int i = 0; i < this.pl_more.Controls.Count; i++)
            {
                MoreConditionItemPanel deteItem = this.pl_more.Controls[i] as MoreConditionItemPanel;
                // Both sides are typed object, so this compares references; it matches only when
                // the panel hands back its own Tag object.
                if (deteItem.Tag == tag)
                {
                    this.pl_more.Controls.Remove(deteItem);
                    break;
                }
            }

            // After the removal, the new last entry gets Parallel 0.
            localModel.SearchConditionMoreList.RemoveAt(itemIndex);
            if (localModel.SearchConditionMoreList.Count > 0)
            {
                SearchConditionMoreModel lastItem = localModel.SearchConditionMoreList.Last();

                lastItem.Parallel = 0;
                localModel.SearchConditionMoreList[localModel.SearchConditionMoreList.Count - 1] = lastItem;
            }

            if (localModel.SearchConditionMoreList.Count > 0)
            {
                // The remaining panels are renumbered and restacked. For example, deleting Tag
                // 1001 out of three rows leaves Tags 1000 and 1001 at y=10 and y=65, so tags again
                // equal list indices plus 1000.
                for (int i = 0; i < this.pl_more.Controls.Count; i++)
                {
                    MoreConditionItemPanel deteItem = this.pl_more.Controls[i] as MoreConditionItemPanel;

                    deteItem.Tag = 1000 + i;
                    deteItem.Location = new Point(0, i * 55 + 10);

                    if (i == this.pl_more.Controls.Count - 1)
                    {
                        deteItem.SetLastItem(true);
                    }
                }
            }
            else
            {
                // Deleting the only row brings back the placeholder.
                this.AddEmpty();
            }

            // The removal is saved at once, without waiting for confirm.
            LocalFileManagerTool.WriteSearchCondition(localModel);
        }

        #endregion

    }
}

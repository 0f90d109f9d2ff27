/*
 * Loads the templates for one state from DetectionClient, shows them in a grid, and lets the user
 * add, edit, delete or pick one. Load sends the request and blocks in a modal loading dialog until
 * a success or error callback closes it. Every client callback is posted through mSycContext to
 * the UI thread, where _contentList is replaced and the grid is rebuilt. Grid row i always shows
 * _contentList[i], and the click, delete and edit handlers rely on that. Double-clicking a row
 * hands its text to SelectTemplateActionLister and closes the form, and each close passes the
 * current list to TemplateListCallback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using DetectionSystem.Views.Vendor.Forms;
using BasicModule;
using BasicModule.Investigation.Model;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// 检测/查询页面的模板编辑
    /// </summary>
    public class AlertTemplateForm : AlertBaseForm
    {
        private SynchronizationContext mSycContext;
        /// <summary>
        /// Backing field for the LoadingForm property; the code reads it only through that
        /// property.
        /// </summary>
        private LoadingForm loadingForm;
        /// <summary>
        /// Returns a usable instance and replaces it once disposed, so ShowDialog is never called
        /// on a disposed form.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                // The instance is created on first use, not in the constructor.
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }
                return loadingForm;
            }
        }
        /// <summary>
        /// Receives _contentList itself, not a copy, from the FormClosing handler.
        /// </summary>
        public TemplateListCallbackHandler TemplateListCallback;
        /// <summary>
        /// Receives the double-clicked template's Content and this form's _state.
        /// </summary>
        public SelectTemplateActionHandler SelectTemplateActionLister;
        // 肺功能参数状态
        private int _state;
        /// <summary>
        /// Starts empty, so a close before loading finishes reports an empty list. It is replaced
        /// whole by GetTemplateList results and never edited item by item here.
        /// </summary>
        private List<TemplateAPIModel> _contentList = new List<TemplateAPIModel>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private OtherSystem.BorderButton btn_addTemolate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_content;
        private System.Windows.Forms.DataGridViewTextBoxColumn content;
        private System.Windows.Forms.DataGridViewLinkColumn delete;
        private System.Windows.Forms.DataGridViewLinkColumn add;

        /// <summary>
        /// The state picks both the dialog size and the "type" sent when templates load.
        /// </summary>
        public AlertTemplateForm(int state)
        {
            InitializeComponent();
            btn_addTemolate.Font = ResourceCulture.GetFont(10.5f);
            this._state = state;
            // States 2 and 4 enlarge the dialog from the designer's 460x217 client size.
            if (_state == 2||_state==4)
            {
                this.Size = new System.Drawing.Size(820, 486);
            }
            // Captured after InitializeComponent has created controls, so on the UI thread this is
            // the Windows Forms context that DeleteTemplateSuccess and LoadTemplateSuccess post
            // to.
            mSycContext = SynchronizationContext.Current;
            dgv_content.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_content.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_content.BorderStyle = BorderStyle.None;
            //设置为白色，这样就真正隐藏了
            dgv_content.BackgroundColor = System.Drawing.Color.White;
            dgv_content.AllowUserToResizeRows = false;

            // Closing is hooked here, while Load is hooked in InitializeComponent.
            this.FormClosing += AlertTemplateForm_FormClosing;
        }

        private void AlertTemplateForm_Load(object sender, EventArgs e)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The state is sent as the "type" parameter to select which templates load.
            dic["type"] = _state.ToString();
            // Each request gets its own lister, and both outcomes are posted to the UI thread
            // before they touch controls.
            ResponseLister listerResult = new ResponseLister();
            listerResult.ResponseSuccess += this.LoadTemplateSuccess;
            listerResult.ResponseError += this.LoadTemplateError;
            // The request starts before the dialog opens. Its result is posted to the UI thread,
            // so it is handled by a message loop such as the one ShowDialog runs below.
            DetectionClient.GetInstance().LoadTemplate(dic, listerResult);
            // Modal, so Load waits here until LoadTemplateSuccess or LoadTemplateError closes it.
            LoadingForm.ShowDialog();
        }
        private void AlertTemplateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close hands the current list back, including the close after a double-click
            // insert.
            if (TemplateListCallback != null)
            {
                // The list is passed as it stands at close time, after any deletes or saves made
                // while the form was open.
                TemplateListCallback(_contentList);
            }            
        }
        
        private void dgv_content_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row or column index of -1 is a header click and has no list entry.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // The list index equals the grid row index because ReloadDgvContent adds one row per
            // entry, in list order.
            TemplateAPIModel formules = this._contentList[e.RowIndex];
            // Entries with IsModify == 1 get no delete or edit text in ReloadDgvContent, and
            // clicks on them are ignored.
            if (formules.IsModify == 1)
            {
                return;
            }
            // Column order comes from the designer: 0 is content, 1 is delete, 2 is add (used here
            // as edit).
            if (e.ColumnIndex == 1)
            {
                // Nothing is deleted here; the delete request is sent only if the user confirms,
                // through OKButton_Click.
                AlertBaseOKForm alert = new AlertBaseOKForm();
                alert.NormalError = ResourceCulture.GetString("pulmonaryScreeningFormDeleteTemplateAlertTitle");
                alert.OKButton.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
                alert.OKButton.Click += this.OKButton_Click;//删除方法
                alert.ShowDialog();

            }
            else if (e.ColumnIndex == 2)
            {
                // The row index is passed as the id, which puts AlertAddForm into edit mode.
                AlertAddForm(e.RowIndex);            
            }
            
        }
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Reads CurrentRow when the user confirms. The confirm dialog is modal, so this is
            // still the row clicked in dgv_content_CellClick.
            TemplateAPIModel tmpFormules = this._contentList[dgv_content.CurrentRow.Index];
            ResponseLister listerResult = new ResponseLister();
            listerResult.ResponseSuccess += this.DeleteTemplateSuccess;
            // The grid is not changed here; on success DeleteTemplateSuccess fetches the whole
            // list again.
            DetectionClient.GetInstance().DeleteTemplate(tmpFormules, listerResult);
        }
        private void btn_addTemolate_Click(object sender, EventArgs e)
        {
            AlertAddForm();
        }
        /// <summary>
        /// An id of -1 means a new template. Any other id is the row index of the template to edit.
        /// </summary>
        private void AlertAddForm(int id=-1)
        {
            // The add/edit form receives the same state, so it works on the same type of template.
            AlertAddTemplateForm alert = new AlertAddTemplateForm(this._state);
            string title = "";
            if (id<0)
            {
                title = ResourceCulture.GetString("pulmonaryScreeningFormAddTemplateTitle");
            }
            else
            {
                title = ResourceCulture.GetString("pulmonaryScreeningFormEditTemplateTitle");
            }
            // Keeps the text before the first '-' of this form's title. For example, "A-B" with an
            // edit title E gives "A-E". With no '-', the whole title is kept.
            alert.Text = this.Text.Split('-')[0]+"-" + title;
            // The callback only redraws the grid from _contentList as it stands. It does not fetch
            // the list again.
            alert.SaveTemplateAction = this.SaveTemplateAction;
            if (id>=0)
            {
                // The model instance from the list is passed, not a copy made here.
                alert.Template = _contentList[id];
            }
            // Id is set in both modes: -1 for add, or the row index for edit.
            alert.Id = id;
            alert.ShowDialog();
        }


        /// <summary>
        /// 保存检测值回调
        /// </summary>
        /// <param name="id"></param>
        private void SaveTemplateAction(int id)
        {
            // The id argument is not used; the whole grid is rebuilt.
            this.ReloadDgvContent();
        }
        /// <summary>
        /// 删除模板完成
        /// </summary>
        /// <param name="response"></param>
        /// <param name="parames"></param>
        private void DeleteTemplateSuccess(object response, Dictionary<string, object> parames)
        {
            // Client callbacks may arrive off the UI thread, so the grid work is posted back
            // through the context captured in the constructor.
            mSycContext.Post(DeleteTemplateSuccess, null);
        }
        /// <summary>
        /// Runs on the UI thread. The list is replaced before the redraw, so rows line up with the
        /// new indices.
        /// </summary>
        private void DeleteTemplateSuccess(object state)
        {
            this._contentList = DetectionClient.GetInstance().GetTemplateList();
            this.ReloadDgvContent();
        }
        /// <summary>
        /// 重新加载模板
        /// </summary>
        private void ReloadDgvContent()
        {
            // Rows are rebuilt from scratch so they stay aligned with _contentList by index.
            dgv_content.Rows.Clear();
            for (int i = 0; i < _contentList.Count; i++)
            {
                // Each row is built by hand so it can get centered cells and a fixed height.
                DataGridViewRow tmpRow = new DataGridViewRow();
                tmpRow.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // This 30 overrides the RowTemplate height of 23 set in InitializeComponent.
                tmpRow.Height = 30;
                // Cells must be created from the grid's columns before Cells[0..2] can be
                // assigned.
                tmpRow.CreateCells(dgv_content);
                tmpRow.Cells[0].Value = this._contentList[i].Content;
                // Only IsModify == 0 shows the delete and edit links. Any other value leaves those
                // cells empty. Clicks are blocked only for 1, so other values still react to
                // clicks on the blank cells.
                if (_contentList[i].IsModify == 0)
                {
                    tmpRow.Cells[1].Value = ResourceCulture.GetString("accountInfoFormDeleteTitle");
                    tmpRow.Cells[2].Value = ResourceCulture.GetString("patientHomeFormEditTitle");
                }
                dgv_content.Rows.Add(tmpRow);
            }
            // Selection styling is applied again after every rebuild.
            dgv_content.PaintEnhancedSelection = false;
            dgv_content.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
        }
        /// <summary>
        /// 加载模板完成
        /// </summary>
        /// <param name="response"></param>
        /// <param name="parames"></param>
        private void LoadTemplateSuccess(object response, Dictionary<string, object> parames)
        {
            mSycContext.Post(LoadTemplateSuccess, null);
        }
        private void LoadTemplateSuccess(object state)
        {
            // The dialog is closed first so ShowDialog in AlertTemplateForm_Load returns. The list
            // is then read from the client, not from the response argument.
            LoadingForm.Close();
            this._contentList = DetectionClient.GetInstance().GetTemplateList();
            this.ReloadDgvContent();
        }
        private void LoadTemplateError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            // Only the error code is posted; errorMg is not passed on.
            mSycContext.Post(LoadTemplateError, errorCode);
        }
        private void LoadTemplateError(object state)
        {
            LoadingForm.Close();
            AlertBaseOKForm alert = new AlertBaseOKForm();
            // A null state, when no code was given, is shown as an empty message.
            alert.ResponseError = state == null ? string.Empty : state.ToString();
            alert.ShowDialog();
        }
        /// <summary>
        /// Signature of the listener called on double-click with the template text and the state.
        /// </summary>
        public delegate void SelectTemplateActionHandler(string template, int state);
        /// <summary>
        /// Unlike the single-click handler, this does not check IsModify, so entries with IsModify
        /// == 1 can still be picked.
        /// </summary>
        private void dgv_content_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // Without a listener, a double-click neither inserts nor closes.
            if (SelectTemplateActionLister != null)
            {
                TemplateAPIModel formules = this._contentList[e.RowIndex];
                // The listener runs before Close, so it gets the text before TemplateListCallback
                // gets the list.
                SelectTemplateActionLister(formules.Content, this._state);
                Close();
            }
        }
        /// <summary>
        /// Signature of the callback that gets the template list when the form closes.
        /// </summary>
        public delegate void TemplateListCallbackHandler(List<TemplateAPIModel> contentList);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.dgv_content = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.delete = new System.Windows.Forms.DataGridViewLinkColumn();
            this.add = new System.Windows.Forms.DataGridViewLinkColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_addTemolate = new OtherSystem.BorderButton();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_content)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Controls.Add(this.dgv_content, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 45);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(460, 172);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // dgv_content
            // 
            this.dgv_content.AllowUserToAddRows = false;
            this.dgv_content.AllowUserToDeleteRows = false;
            this.dgv_content.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_content.ColumnHeadersVisible = false;
            this.dgv_content.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.content,
            this.delete,
            this.add});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = ResourceCulture.GetFont(9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_content.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_content.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dgv_content.Location = new System.Drawing.Point(13, 3);
            this.dgv_content.Name = "dgv_content";
            this.dgv_content.ReadOnly = true;
            this.dgv_content.RowHeadersVisible = false;
            this.dgv_content.RowTemplate.Height = 23;
            this.dgv_content.Size = new System.Drawing.Size(434, 156);
            this.dgv_content.TabIndex = 0;
            this.dgv_content.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_content_CellClick);
            this.dgv_content.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_content_CellMouseDoubleClick);
            // 
            // content
            // 
            this.content.FillWeight = 300F;
            this.content.HeaderText = ResourceCulture.GetString("pulmonaryScreeningFormHeaderTitle");
            this.content.Name = "content";
            this.content.ReadOnly = true;
            // 
            // delete
            // 
            this.delete.HeaderText = ResourceCulture.GetString("accountInfoFormDeleteTitle");
            this.delete.LinkColor = System.Drawing.Color.FromArgb(244, 53, 48);
            this.delete.Name = "delete";
            this.delete.ReadOnly = true;
            this.delete.VisitedLinkColor = System.Drawing.Color.FromArgb(244, 53, 48);
            // 
            // add
            // 
            this.add.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.add.HeaderText = ResourceCulture.GetString("pulmonaryScreeningFormAddTitle");
            this.add.LinkColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.add.Name = "add";
            this.add.ReadOnly = true;
            this.add.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 141, 255);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(460, 45);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_addTemolate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 10);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 25);
            this.panel1.TabIndex = 0;
            // 
            // btn_addTemolate
            // 
            this.btn_addTemolate.BackColor = System.Drawing.Color.White;
            this.btn_addTemolate.Checked = false;
            this.btn_addTemolate.DefaultColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_addTemolate.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_addTemolate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_addTemolate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_addTemolate.Font = ResourceCulture.GetFont(10.5F);
            this.btn_addTemolate.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_addTemolate.Location = new System.Drawing.Point(336, 0);
            this.btn_addTemolate.Margin = new System.Windows.Forms.Padding(0);
            this.btn_addTemolate.Name = "btn_addTemolate";
            this.btn_addTemolate.Size = new System.Drawing.Size(114, 25);
            this.btn_addTemolate.TabIndex = 0;
            this.btn_addTemolate.Text = ResourceCulture.GetString("pulmonaryScreeningFormAddTemplateTitle");
            this.btn_addTemolate.UseVisualStyleBackColor = false;
            this.btn_addTemolate.Click += new System.EventHandler(this.btn_addTemolate_Click);
            // 
            // AlertTemplateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 217);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertTemplateForm";
            this.Text = "AlertTemplateForm";
            this.Title = "AlertTemplateForm";
            this.Load += new System.EventHandler(this.AlertTemplateForm_Load);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_content)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

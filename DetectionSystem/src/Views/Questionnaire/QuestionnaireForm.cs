/*
 * Lists one patient's saved questionnaires page by page and opens new or saved CAT and COPD-SQ
 * forms as modal dialogs. LoadPage sends the paged request to the DetectionClient singleton, and
 * its success callback hands off to ShowList on the UI thread. ShowList then reads the cached list
 * and totals back from that client and fills the grid. The list field mirrors the grid rows in
 * order, so a row index picks the questionnaire to reopen. While PatientId is null, loading does
 * nothing and the buttons disable on the next visibility change.
 */
using BasicModule;
using BasicModule.Questionnaire.Model;
using DetectionSystem.Views.Vendor.Control;
using OtherSystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Questionnaire
{
    /// <summary>
    /// Questionnaire page of the patient home: the patient's saved questionnaires (newest first,
    /// 20 a page, each opened read-only from its row) and the buttons that fill a new CAT
    /// (type 1) or COPD-SQ (type 3).
    /// </summary>
    public class QuestionnaireForm : Form
    {
        public string PatientId;
        private const int PageSize = 20;
        private DataGridView grid = new DataGridView();
        private PageControl pageControl = new PageControl();
        private List<QuestionnaireAPIModel> list = new List<QuestionnaireAPIModel>();

        public QuestionnaireForm()
        {
            BackColor = Color.White;
            Font = new Font("宋体", 10.5F);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 56, Padding = new Padding(10) };
            // The factory lambdas read PatientId when clicked, not when the buttons are built, so
            // a PatientId set after construction still reaches the new form.
            top.Controls.Add(CreateButton("慢阻肺评估测试（CAT）", () => new AlertCATQuestionnaireForm { PatientId = PatientId }));
            top.Controls.Add(CreateButton("慢阻肺自我筛查问卷（COPD-SQ）", () => new AlertCOPDSQQuestionnaireForm { PatientId = PatientId }));
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.BackgroundColor = Color.White;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("time", "测评时间");
            grid.Columns.Add("type", "问卷");
            grid.Columns.Add("score", "总分");
            grid.Columns.Add(new DataGridViewLinkColumn { Name = "see", HeaderText = "操作" });
            grid.CellContentClick += Grid_CellContentClick;
            pageControl.Dock = DockStyle.Bottom;
            pageControl.SearchAction = LoadPage;
            // Docked controls are laid out from the last-added backwards, so the grid, added
            // first, fills whatever space the top bar and the pager leave.
            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(pageControl);
            Load += (s, e) => LoadPage(1);
        }

        private Button CreateButton(string text, Func<Form> createForm)
        {
            DAButton button = new DAButton { Text = text, AutoSize = true, Height = 36 };
            button.Click += (s, e) =>
            {
                createForm().ShowDialog();
                // After the dialog closes, the pager returns to page 1 without a callback, and
                // page 1 is reloaded explicitly so a newly saved questionnaire can be seen.
                pageControl.InitPageControl();
                LoadPage(1);
            };
            // Each button adds its own handler to the form's VisibleChanged event, so Enabled is
            // refreshed only when the form is shown or hidden, not when PatientId changes.
            VisibleChanged += (s, e) => button.Enabled = PatientId != null;
            return button;
        }

        private void LoadPage(int page)
        {
            if (PatientId == null)
            {
                return;
            }
            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["patientId"] = PatientId;
            parames["pageNum"] = page;
            parames["pageSize"] = PageSize;
            ResponseLister rl = new ResponseLister();
            // BeginInvoke moves the work to the UI thread before the grid is touched. The response
            // argument is unused because ShowList reads the client's cached results instead.
            rl.ResponseSuccess = (response, p) => BeginInvoke(new Action(ShowList));
            DetectionClient.GetInstance().LoadQuestionnaireList(parames, rl);
        }

        private void ShowList()
        {
            list = DetectionClient.GetInstance().GetQuestionnaireList();
            // Rows and list are replaced together so that row index i always refers to the i-th
            // item of list.
            grid.Rows.Clear();
            foreach (QuestionnaireAPIModel item in list)
            {
                string time = Tool.ToolManager.ConvertToDateTime(item.Timestamp).ToString("yyyy-MM-dd HH:mm");
                // Any type other than 1 is labelled COPD-SQ.
                grid.Rows.Add(time, item.Type == 1 ? "CAT" : "COPD-SQ", item.Score, "查看");
            }
            // Setting TotalPage also clamps the pager's current page into the new range.
            pageControl.TotalCount = DetectionClient.GetInstance().GetQuestionnaireListTotalCount();
            pageControl.TotalPage = DetectionClient.GetInstance().GetQuestionnaireListTotalPage();
        }

        private void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row (RowIndex -1) and clicks outside the link column are
            // ignored.
            if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex].Name != "see")
            {
                return;
            }
            QuestionnaireAPIModel item = list[e.RowIndex];
            // Type 1 opens the CAT form and any other type the COPD-SQ form, each receiving the
            // saved record through Questionnaire.
            Form form = item.Type == 1
                ? (Form)new AlertCATQuestionnaireForm { PatientId = PatientId, Questionnaire = item }
                : new AlertCOPDSQQuestionnaireForm { PatientId = PatientId, Questionnaire = item };
            form.ShowDialog();
        }
    }
}

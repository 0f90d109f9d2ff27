/*
 * Pager bar whose state lives in _currentPage, _totalCount and _totalPage. ReloadLabels redraws
 * the page label, the count label and the navigation buttons' enabled state after every change.
 * All four navigation buttons and the typed page number go through GoToPage, which validates the
 * target before calling SearchAction. The owner answers by loading data and setting TotalCount and
 * TotalPage, and these setters only redraw; they never call back. The choose-patient button stays
 * hidden until ChoosePatientAction is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Vendor.Control
{
    /// <summary>
    /// Pager under a list: first, previous, next and last page, a page number to go to, and the
    /// totals. Moving to another page calls SearchAction with the new page (1-based); the owner
    /// loads it and sets TotalCount and TotalPage. InitPageControl goes back to page 1 without a call.
    /// </summary>
    public class PageControl : UserControl
    {
        public delegate void SearchActionHandler(int currentPage);
        public delegate void ChoosePatientActionHandler();

        public SearchActionHandler SearchAction;
        private ChoosePatientActionHandler _choosePatientAction;

        private int _currentPage = 1;
        private int _totalCount;
        private int _totalPage = 1;
        private readonly Label lbl_count = new Label();
        private readonly Label lbl_page = new Label();
        private readonly Button btn_first = new Button();
        private readonly Button btn_previous = new Button();
        private readonly Button btn_next = new Button();
        private readonly Button btn_last = new Button();
        private readonly TextBox tb_page = new TextBox();
        private readonly Button btn_go = new Button();
        private readonly Button btn_choose = new Button();

        public PageControl()
        {
            // RightToLeft flow puts the first-added control at the right edge. The AddRange order
            // below therefore reads right to left on screen: choose, Go, page box, last, next,
            // page label, previous, first, count.
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, WrapContents = false, Padding = new Padding(0, 10, 10, 0) };
            InitButton(btn_choose, ResourceCulture.GetString("pulmonaryScreeningFormChoosePatientTitle"), 120, (s, e) => _choosePatientAction?.Invoke());
            btn_choose.Visible = false;
            InitButton(btn_go, "Go", 40, (s, e) => GoToTypedPage());
            tb_page.Width = 40;
            // Pressing Enter in the page box acts as a Go click.
            tb_page.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) GoToTypedPage(); };
            InitButton(btn_last, ">|", 36, (s, e) => GoToPage(_totalPage));
            // Next and previous pass the neighbouring page unchecked; GoToPage drops any page
            // outside 1..TotalPage.
            InitButton(btn_next, ">", 36, (s, e) => GoToPage(_currentPage + 1));
            InitButton(btn_previous, "<", 36, (s, e) => GoToPage(_currentPage - 1));
            InitButton(btn_first, "|<", 36, (s, e) => GoToPage(1));
            lbl_page.AutoSize = lbl_count.AutoSize = true;
            lbl_page.Padding = lbl_count.Padding = new Padding(0, 6, 0, 0);
            flow.Controls.AddRange(new System.Windows.Forms.Control[] { btn_choose, btn_go, tb_page, btn_last, btn_next, lbl_page, btn_previous, btn_first, lbl_count });
            Controls.Add(flow);
            Size = new Size(600, 50);
            Font = ResourceCulture.GetFont(10.5f);
            // Draws the initial state: 1/1, a count of 0, and all four navigation buttons
            // disabled.
            ReloadLabels();
        }

        public ChoosePatientActionHandler ChoosePatientAction
        {
            get { return _choosePatientAction; }
            // Assigning null hides the button again.
            set { _choosePatientAction = value; btn_choose.Visible = value != null; }
        }

        public int CurrentPage
        {
            get { return _currentPage; }
        }

        public int TotalCount
        {
            get { return _totalCount; }
            set { _totalCount = value; ReloadLabels(); }
        }

        /// <summary>Never below 1; the current page is kept within it.</summary>
        public int TotalPage
        {
            get { return _totalPage; }
            // Example: on page 5, when the total shrinks to 3, the current page becomes 3 without
            // calling SearchAction, so the owner must reload it itself if needed. A total of 0 is
            // stored as 1.
            set { _totalPage = Math.Max(1, value); _currentPage = Math.Min(_currentPage, _totalPage); ReloadLabels(); }
        }

        public bool GoButtonVisible
        {
            get { return btn_go.Visible; }
            set { btn_go.Visible = tb_page.Visible = value; }
        }

        public void InitPageControl()
        {
            // This does not call SearchAction; the caller loads page 1 itself.
            _currentPage = 1;
            tb_page.Text = "";
            ReloadLabels();
        }

        /// <summary>Pages outside 1..TotalPage and the current page itself are ignored.</summary>
        private void GoToPage(int page)
        {
            // A request for the page already shown is skipped, so pressing Go on the current
            // number does not reload it.
            if (page < 1 || page > _totalPage || page == _currentPage)
            {
                return;
            }
            _currentPage = page;
            // State is updated and redrawn before SearchAction runs, so the handler already sees
            // CurrentPage as the new page.
            ReloadLabels();
            SearchAction?.Invoke(_currentPage);
        }

        private void GoToTypedPage()
        {
            int page;
            // Empty or non-numeric text does nothing. Whitespace around a number is trimmed.
            if (int.TryParse(tb_page.Text.Trim(), out page))
            {
                GoToPage(page);
            }
        }

        private void InitButton(Button button, string text, int width, EventHandler click)
        {
            button.Text = text;
            button.Size = new Size(width, 28);
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderColor = CommonColor.LineColorWithLightGray;
            button.Click += click;
        }

        private void ReloadLabels()
        {
            lbl_page.Text = _currentPage + "/" + _totalPage;
            lbl_count.Text = _totalCount.ToString();
            // Example: at 1/1 all four buttons are disabled; at 2/3 all four are enabled.
            btn_first.Enabled = btn_previous.Enabled = _currentPage > 1;
            btn_next.Enabled = btn_last.Enabled = _currentPage < _totalPage;
        }
    }
}

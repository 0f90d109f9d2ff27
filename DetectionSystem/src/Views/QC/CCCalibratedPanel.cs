/*
 * Shows the outcome of a two-stroke volume calibration as a small two-row table under a title and
 * a subtitle line. The caller assigns TestValues, ReferenceValues and Times, then calls
 * ReloadDgvData, which rebuilds both rows from them. The Main and Sub properties are write-only
 * and pass text and state to the child title panels. Until the data is set, every row shows "--".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Pfm680Driver.Data;

namespace DetectionSystem.Views.QC
{
    /// <summary>
    /// Capacity calibration result: the LVDataPanel table with two rows, expiration and
    /// inspiration, against the 3 L syringe.
    /// </summary>
    public class CCCalibratedPanel : UserControl
    {
        /// <summary>
        /// Volumes in hundredths of a litre: expiration, then inspiration.
        /// </summary>
        public int[] TestValues;
        /// <summary>
        /// Same units and order as TestValues; at least two entries are read whenever it is set.
        /// </summary>
        public int[] ReferenceValues;
        /// <summary>
        /// Stroke counts: Mx gates the expiration verdict and Mi the inspiration verdict.
        /// </summary>
        public PushAndPullTimes Times;

        private TitleItemPanel tip_title;
        private SubTitleItemPanel stip_title;
        private DataGridViewX dgv_data;

        public int MainState
        {
            set { tip_title.State = value; }
        }

        public string MainContent
        {
            set { tip_title.Content = value; }
        }

        public string SubContent1
        {
            set { stip_title.Content1 = value; }
        }

        public string SubContent2
        {
            set { stip_title.Content2 = value; }
        }

        /// <summary>
        /// Header order fixes cell indexes: 0 label, 1 test litres, 2 reference litres, 3 deviation
        /// percent, 4 verdict.
        /// </summary>
        private string[] _titles = new string[5] {
            "",
            ResourceCulture.GetString("lvDataTestValueTitle") + "(L)",
            ResourceCulture.GetString("lvDataReferValueTitle") + "(L)",
            ResourceCulture.GetString("lvDataDiffPReferTitle"),
            ResourceCulture.GetString("lvDataResultTitle")
        };

        /// <summary>
        /// One weight per title, matched by index; both arrays must stay the same length.
        /// </summary>
        private float[] _fillWeights = new float[] { 167F, 61F, 61F, 84F, 92F };

        public CCCalibratedPanel()
        {
            tip_title = new TitleItemPanel { Dock = DockStyle.Fill, Margin = new Padding(0) };
            stip_title = new SubTitleItemPanel { Dock = DockStyle.Fill, Margin = new Padding(0) };
            dgv_data = new DataGridViewX();
            dgv_data.AllowUserToAddRows = false;
            dgv_data.AllowUserToDeleteRows = false;
            dgv_data.ReadOnly = true;
            dgv_data.Dock = DockStyle.Fill;
            dgv_data.Margin = new Padding(20, 0, 0, 0);
            dgv_data.GridColor = Color.FromArgb(208, 215, 229);
            dgv_data.DefaultCellStyle.Font = ResourceCulture.GetFont(9F);
            dgv_data.BackgroundColor = Color.White;
            dgv_data.ColumnHeadersVisible = true;
            dgv_data.RowHeadersVisible = false;
            dgv_data.BorderStyle = BorderStyle.None;
            dgv_data.MultiSelect = false;
            dgv_data.AllowUserToResizeRows = false;
            dgv_data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_data.ColumnHeadersHeight = 30;
            dgv_data.PaintEnhancedSelection = false;
            for (int i = 0; i < _titles.Length; i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.HeaderText = _titles[i];
                col.FillWeight = _fillWeights[i];
                col.ReadOnly = true;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv_data.Columns.Add(col);
            }
            // Rows: 20 px title, a 10 px gap, a 30 px subtitle line, then the table in the rest.
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, Margin = new Padding(0), BackColor = Color.White, ColumnCount = 1, RowCount = 4 };
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tip_title, 0, 0);
            tableLayoutPanel1.Controls.Add(stip_title, 0, 2);
            tableLayoutPanel1.Controls.Add(dgv_data, 0, 3);
            tableLayoutPanel1.Padding = new Padding(0);
            Controls.Add(tableLayoutPanel1);
            Size = new Size(484, 174);
            dgv_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Every row starts as "--" until the fields are set and this is called again.
            ReloadDgvData();
        }

        /// <summary>
        /// Rebuilds both rows from scratch, so it is safe to call after each new reading.
        /// </summary>
        public void ReloadDgvData()
        {
            dgv_data.Rows.Clear();
            // Counts in the row order: expiration, then inspiration. With no Times, no verdict is
            // shown.
            int[] times = new int[2];
            if (Times != null)
            {
                times[0] = Times.Mx;
                times[1] = Times.Mi;
            }
            string[] tests = new string[] {
                ResourceCulture.GetString("ccFormExpirationTitle"),
                ResourceCulture.GetString("ccFormInhaleTitle")
            };
            for (int i = 0; i < tests.Length; i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row.Height = 30;
                row.CreateCells(dgv_data);
                row.Cells[0].Value = tests[i];
                row.Cells[1].Value = "--";
                row.Cells[2].Value = "--";
                row.Cells[3].Value = "--";
                row.Cells[4].Value = "--";
                // A zero test value counts as not measured, so the row stays at "--".
                if (TestValues != null && ReferenceValues != null && TestValues[i] != 0)
                {
                    // Deviation in percent, one decimal, both bounds inclusive, as in LVDataPanel.
                    double value = Math.Round((TestValues[i] - ReferenceValues[i]) * 100.0 / (double)ReferenceValues[i], 1, MidpointRounding.AwayFromZero);
                    bool pass = value >= -3 && value <= 3;
                    // Hundredths become litres with two decimals, so 295 is shown as 2.95.
                    row.Cells[1].Value = Math.Round(TestValues[i] * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                    row.Cells[3].Value = value.ToString("0.0");
                    if (!pass)
                    {
                        row.Cells[3].Style.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                    }
                    // The verdict appears once the matching stroke count reaches three.
                    if (times[i] >= 3)
                    {
                        row.Cells[4].Value = pass ? ResourceCulture.GetString("lvFormPassTitle") : ResourceCulture.GetString("lvFormNoPassTitle");
                        row.Cells[4].Style.ForeColor = pass ? CommonColor.ButtonColorWithBreathGreen : CommonColor.AdjuvantColorWithBreathRed;
                    }
                }
                // The reference is shown on its own whenever it is non-zero, even when no test
                // value exists yet.
                if (ReferenceValues != null && ReferenceValues[i] != 0)
                {
                    row.Cells[2].Value = Math.Round(ReferenceValues[i] * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                }
                dgv_data.Rows.Add(row);
            }
            // Removes the default selection so no row looks highlighted.
            dgv_data.ClearSelection();
        }
    }
}

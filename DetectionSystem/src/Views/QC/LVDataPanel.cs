/*
 * Shows a fixed six-row grid that compares measured and reference volumes, one row for each exhale
 * or inhale pass at low, mid and high flow. Callers fill TestValues, ReferenceValues and Times,
 * then call ReloadDgvData, which clears the grid and rebuilds every row from those three fields.
 * The constructor runs it once while all three are null, so each row starts with only its label
 * and "--" cells. The setter-only properties pass title text and state on to the two header panels
 * above the grid.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Model;
using DevComponents.DotNetBar.Controls;
using Pfm680Driver.Data;

namespace DetectionSystem.Views.QC
{
    public partial class LVDataPanel : UserControl
    {
        /// <summary>
        /// Measured values in hundredths of a litre, so 305 shows as 3.05. Entries follow the row
        /// order of ReloadDgvData, so the array needs at least six entries, and no more than six
        /// when ReferenceValues is also set. A zero entry leaves its row at "--".
        /// </summary>
        public int[] TestValues;
        /// <summary>
        /// Reference values on the same hundredths scale and in the same row order as TestValues.
        /// ReloadDgvData reads one entry here for each test value, so this array must be at least
        /// as long.
        /// </summary>
        public int[] ReferenceValues;
        /// <summary>
        /// Per-row counts: Lx, Li, Mx, Mi, Hx and Hi feed rows 0 to 5. A row gets a pass/fail
        /// verdict only when its count is at least 3.
        /// </summary>
        public PushAndPullTimes Times;

        public int MainState
        {
            set
            {
                tip_title.State = value;
            }
        }

        public string MainContent
        {
            set
            {
                tip_title.Content = value;
            }
        }

        public string SubContent1
        {
            set
            {
                stip_title.Content1 = value;
            }
        }

        public string SubContent2
        {
            set
            {
                stip_title.Content2 = value;
            }
        }

        /// <summary>
        /// Header texts by column index. The constructor gives column i the text _titles[i], so
        /// this array must hold at least as many entries as the grid has columns, which is five.
        /// </summary>
        private string[] _titles = new string[5] {
            "",
            ResourceCulture.GetString("lvDataTestValueTitle") + "(L)",
            ResourceCulture.GetString("lvDataReferValueTitle") + "(L)",
            ResourceCulture.GetString("lvDataDiffPReferTitle"),
            ResourceCulture.GetString("lvDataResultTitle")
        };

        public LVDataPanel()
        {
            InitializeComponent();
            dgv_data.BackgroundColor = Color.White;
            dgv_data.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_data.ColumnHeadersVisible = true;
            dgv_data.RowHeadersVisible = false;
            dgv_data.BorderStyle = BorderStyle.None;
            dgv_data.MultiSelect = false;
            dgv_data.AllowUserToResizeRows = false;
            dgv_data.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv_data.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_data.ColumnHeadersHeight = 30;
            dgv_data.PaintEnhancedSelection = false;// 去掉选中闪烁
            // Sorting is turned off so the rows keep the order in which ReloadDgvData adds them.
            for (int i = 0; i < dgv_data.Columns.Count; i++)
            {
                DataGridViewColumn col = dgv_data.Columns[i];
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.HeaderText = _titles[i];
            }
            ReloadDgvData();
        }

        public void ReloadDgvData()
        {
            dgv_data.Rows.Clear();
            double[] values = new double[6];
            int[] results = new int[6];
            int[] times = new int[6];
            // With Times unset every count stays 0, so no row reaches the threshold of 3 and the
            // verdict column keeps "--".
            if(Times != null)
            {
                times[0] = Times.Lx;
                times[1] = Times.Li;
                times[2] = Times.Mx;
                times[3] = Times.Mi;
                times[4] = Times.Hx;
                times[5] = Times.Hi;
            }else {
                times[0] = 0;
                times[1] = 0;
                times[2] = 0;
                times[3] = 0;
                times[4] = 0;
                times[5] = 0;
            }
            // Row labels. Their index order must match the times mapping above and the order of
            // TestValues and ReferenceValues.
            string[] tests = new string[]{
                                         ResourceCulture.GetString("ccFormExpirationTitle")+"-"+ResourceCulture.GetString("lvFormLowFlowTitle")
                                        ,ResourceCulture.GetString("ccFormInhaleTitle")+"-"+ResourceCulture.GetString("lvFormLowFlowTitle")
                                        ,ResourceCulture.GetString("ccFormExpirationTitle")+"-"+ResourceCulture.GetString("lvFormMidFlowTitle")
                                        ,ResourceCulture.GetString("ccFormInhaleTitle")+"-"+ResourceCulture.GetString("lvFormMidFlowTitle")
                                        ,ResourceCulture.GetString("ccFormExpirationTitle")+"-"+ResourceCulture.GetString("lvFormHighFlowTitle")
                                        ,ResourceCulture.GetString("ccFormInhaleTitle")+"-"+ResourceCulture.GetString("lvFormHighFlowTitle")
                                        };

            if (TestValues != null && ReferenceValues != null)
            {
                for (int i = 0; i < TestValues.Length; i++)
                {
                    // Deviation as a percentage of the reference, rounded to one decimal. For
                    // example, 305 against 300 gives 5*100/300 = 1.67, shown as 1.7, which passes;
                    // 290 against 300 gives -3.3, which fails.
                    values[i] = Math.Round((TestValues[i] - ReferenceValues[i]) * 100.0 / (double)ReferenceValues[i], 1
                        , MidpointRounding.AwayFromZero);
                    // The ±3 band is tested on the rounded value, so 3.04% rounds to 3.0 and
                    // passes.
                    if (values[i] >= -3 && values[i] <= 3)
                    {
                        results[i] = 1;
                    }
                    else
                    {
                        results[i] = 0;
                    }
                }
            }
            for (int i = 0; i < tests.Length; i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row.Height = 30;
                // CreateCells builds one cell for each grid column, which gives the five cells
                // indexed below.
                row.CreateCells(dgv_data);
                row.Cells[0].Value = tests[i];
                row.Cells[1].Value = "--";
                row.Cells[2].Value = "--";
                row.Cells[3].Value = "--";
                row.Cells[4].Value = "--";
                if (TestValues != null)
                {
                    // A zero test value counts as not measured. Its measured, deviation and
                    // verdict cells stay "--" even though the first loop computed a deviation for
                    // it.
                    if (TestValues[i] != 0)
                    {
                        row.Cells[1].Value = Math.Round(TestValues[i] * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                        row.Cells[3].Value = values[i].ToString("0.0");
                        // The deviation is shown, and turned red on failure, as soon as a
                        // measurement exists. Only the verdict text waits for the count to reach
                        // 3.
                        if (results[i] == 0)
                        {
                            row.Cells[3].Style.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                        }

                        if (times[i] >= 3)
                        {
                            row.Cells[4].Value = results[i] == 0 ? ResourceCulture.GetString("lvFormNoPassTitle") : ResourceCulture.GetString("lvFormPassTitle");
                            if (results[i] == 0)
                            {
                                row.Cells[4].Style.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
                            }
                            else
                            {
                                row.Cells[4].Style.ForeColor = CommonColor.ButtonColorWithBreathGreen;
                            }
                        }
                    }
                }
                if (ReferenceValues != null)
                {
                    // The reference column is filled apart from TestValues, so a row can show a
                    // reference while its measurement still reads "--".
                    if (ReferenceValues[i] != 0)
                    {
                        row.Cells[2].Value = Math.Round(ReferenceValues[i] * 0.01, 2, MidpointRounding.AwayFromZero).ToString("0.00");
                    }
                }
                dgv_data.Rows.Add(row);
            }
            // Leaves the grid with no selected cell after each rebuild.
            dgv_data.ClearSelection();
        }
    }
}

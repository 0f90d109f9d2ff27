/*
 * Lists patients that match a search and hands the double-clicked or confirmed one to the caller's
 * callback, then closes; also supplies the read-only grid builder shared with the apply-sheet
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicModule.Patient.Model;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 搜索结果：several patients match the number; the one double-clicked or chosen with the
    /// button goes to SelectedPatientCallback.
    /// </summary>
    public class AlertSearchResultForm : AlertBaseForm
    {
        public delegate void PatientSelectedHandler(PatientAPIModel patient);
        public PatientSelectedHandler SelectedPatientCallback;

        private List<PatientAPIModel> _searchResults = new List<PatientAPIModel>();
        private DataGridView dgv_patient;

        public List<PatientAPIModel> SearchResults
        {
            set
            {
                // A null assignment becomes an empty list, so SelectPatient always indexes a real
                // list.
                _searchResults = value ?? new List<PatientAPIModel>();
                // Clearing first makes each assignment replace the rows instead of adding to them.
                dgv_patient.Rows.Clear();
                foreach (PatientAPIModel patient in _searchResults)
                {
                    // Only "0" shows as male; any other value, null included, shows as female.
                    string sex = patient.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle");
                    // An empty birth leaves the cell blank instead of converting it.
                    string birth = string.IsNullOrEmpty(patient.Birth) ? "" : Tool.ToolManager.ConvertToDateTime(patient.Birth).ToString("yyyy-MM-dd");
                    dgv_patient.Rows.Add(patient.Name, sex, birth, patient.IdCard, patient.Phone);
                }
            }
        }

        /// <summary>
        /// The grid is built here, so SearchResults can only be set after construction; its setter
        /// fills this grid.
        /// </summary>
        public AlertSearchResultForm()
        {
            Title = ResourceCulture.GetString("mainFormSearchResultTitle");
            ClientSize = new Size(560, 320);
            dgv_patient = NewListGrid("姓名", "性别", "出生日期", "证件号", "电话");
            // Header clicks give RowIndex -1 and are ignored.
            dgv_patient.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) SelectPatient(e.RowIndex); };
            OtherSystem.DAButton btn_sure = new OtherSystem.DAButton { Text = ResourceCulture.GetString("qcDataListFormSureTitle"), Dock = DockStyle.Bottom, Height = 40 };
            btn_sure.Click += (s, e) => { if (dgv_patient.CurrentRow != null) SelectPatient(dgv_patient.CurrentRow.Index); };
            Controls.Add(dgv_patient);
            Controls.Add(btn_sure);
        }

        /// <summary>A read-only grid of whole-row choices, as both lists of the page show them.</summary>
        internal static DataGridView NewListGrid(params string[] columns)
        {
            // AllowUserToAddRows is off so there is no trailing new-row line, keeping grid rows
            // one-to-one with the backing list.
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White, BorderStyle = BorderStyle.None, Font = ResourceCulture.GetFont(10.5F)
            };
            foreach (string column in columns)
            {
                // Each string is both the column's name and its header text.
                grid.Columns.Add(column, column);
            }
            return grid;
        }

        private void SelectPatient(int row)
        {
            // The row index equals the list index because rows were added in list order.
            SelectedPatientCallback?.Invoke(_searchResults[row]);
            Close();
        }
    }
}

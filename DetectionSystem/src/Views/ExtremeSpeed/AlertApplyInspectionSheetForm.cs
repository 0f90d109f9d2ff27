/*
 * Shows the caller's apply records in a grid and, when one is picked by double-click or the
 * confirm button, builds a patient from it and hands both to one of two caller-set delegates
 * before closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicModule.Patient.Model;
using BasicModule.SqlData.Model;
using DetectionSystem.Views.Vendor.Forms;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 检查申请单：the third-party apply records found for a number. A record with its sheet begun
    /// (state 2) continues through GoOnExaminationLister; a new one (state 0 or 1) is made ready
    /// through ReadyAddInspectionSheetLister; a reported one (state 3) cannot be chosen.
    /// </summary>
    public class AlertApplyInspectionSheetForm : AlertBaseForm
    {
        public delegate void GoOnExaminationListerHandler(PatientAPIModel patient, int testItemCode, ViewPftestApplyRecord record);
        public delegate void ReadyAddInspectionSheetListerHandler(ViewPftestApplyRecord record, PatientAPIModel patient);
        public GoOnExaminationListerHandler GoOnExaminationLister;
        public ReadyAddInspectionSheetListerHandler ReadyAddInspectionSheetLister;

        /// <summary>
        /// Rows are added in this list's order, so a grid row index is used directly as an index
        /// here.
        /// </summary>
        private List<ViewPftestApplyRecord> _recordList;
        private DataGridView dgv_record;

        public AlertApplyInspectionSheetForm(List<ViewPftestApplyRecord> recordList)
        {
            _recordList = recordList;
            Title = "检查申请单";
            ClientSize = new Size(640, 320);
            dgv_record = AlertSearchResultForm.NewListGrid("申请单号", "姓名", "检查项目", "申请时间", "状态");
            foreach (ViewPftestApplyRecord record in recordList)
            {
                // Any state other than 3 or 2, including 0 and 1, shows as waiting.
                string state = record.State == 3 ? "已出报告" : (record.State == 2 ? "检查中" : "待检查");
                dgv_record.Rows.Add(record.ApplySheetId, record.PatientName, record.InspectionItemName, record.ApplyTime.ToString("yyyy-MM-dd HH:mm"), state);
            }
            // RowIndex is -1 for the header row, which must not pick a record.
            dgv_record.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Choose(e.RowIndex); };
            OtherSystem.DAButton btn_sure = new OtherSystem.DAButton { Text = ResourceCulture.GetString("qcDataListFormSureTitle"), Dock = DockStyle.Bottom, Height = 40 };
            // CurrentRow is null when the grid has no rows, so the button then does nothing.
            btn_sure.Click += (s, e) => { if (dgv_record.CurrentRow != null) Choose(dgv_record.CurrentRow.Index); };
            Controls.Add(dgv_record);
            Controls.Add(btn_sure);
        }

        private void Choose(int row)
        {
            ViewPftestApplyRecord record = _recordList[row];
            // Returning before Close leaves the dialog open, so a reported record is ignored and
            // another can be picked.
            if (record.State == 3)
            {
                return;
            }
            PatientAPIModel patient = new PatientAPIModel(record);
            if (record.State == 2)
            {
                // A missing item code is passed on as 0.
                GoOnExaminationLister?.Invoke(patient, record.InspectionItemCode ?? 0, record);
            }
            else
            {
                // This delegate takes the record first and the patient second, the reverse of the
                // other one.
                ReadyAddInspectionSheetLister?.Invoke(record, patient);
            }
            // The form closes even when the chosen delegate is unset.
            Close();
        }
    }
}

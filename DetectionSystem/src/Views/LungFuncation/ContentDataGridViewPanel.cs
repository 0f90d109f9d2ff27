/*
 * Shows the trials of one inspection item in a grid, followed by best, predicted and
 * best/predicted rows, and lets the user pick which item to view from buttons in a top strip. For
 * the FvcAndPef type, the buttons also pick the before- or after-medication stage. Assigning
 * InspectionSheet, or calling a Set*PfmData method, runs ReloadAllData. ReloadAllData rebuilds the
 * buttons and calls SelectItem, which reports the item through UpdateInspectionItemLister and then
 * calls ReloadGrid. ReloadGrid fills the grid through FillGrid and NewRow and passes the trial
 * lists to the matching Fvc, Mvv or Vc callback. _currentType and IsBefore decide what is shown,
 * and _rowRecords maps grid rows back to the sheet's trial objects so a click can change and save
 * their selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BasicModule;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// 检测数据表格：当前检查单的试验列表（选中标记、各指标、评价），以及最佳值、预计值和最佳/预计行。
    /// 顶部按钮切换 FVC/MVV/VC 项目，支气管舒张检查单切换用药前/用药后。
    /// </summary>
    public class ContentDataGridViewPanel : UserControl
    {
        /// <summary>
        /// state is the shown project type. Both stage lists are the sheet's own objects, or the
        /// reference sheet's for the before stage. isManual is true only after the user toggles a
        /// selection in the grid.
        /// </summary>
        public delegate void FvcContentDataGridviewCellActionHandler(int state, bool isBefore, List<FvcPfmRecordAPIModel> beforeList, List<FvcPfmRecordAPIModel> afterList, bool isManual);
        public delegate void MvvContentDataGridviewCellActionHandler(List<MvvRawPfmRecordAPIModel> mvvPfmRecordList);
        public delegate void VcContentDataGridviewCellActionHandler(List<VcRawPfmRecordAPIModel> vcPfmRecordList);
        public delegate void ChangeMedicineOrderActionHandler(bool before, List<FvcPfmRecordAPIModel> dataList);
        public delegate void CopyEvaluationListerHandler(string content);
        /// <summary>
        /// type is the project type just selected; item is the inspection item SelectItem resolved
        /// for it (see there for the fallback).
        /// </summary>
        public delegate void UpdateInspectionItemListerHandler(int type, InspectionSheetAPIModel.InspectionItemAPIModel item);

        public FvcContentDataGridviewCellActionHandler FvcContentDataGridviewCellAction;
        public MvvContentDataGridviewCellActionHandler MvvContentDataGridviewCellAction;
        public VcContentDataGridviewCellActionHandler VcContentDataGridviewCellAction;
        public ChangeMedicineOrderActionHandler ChangeMedicineOrderAction;
        public CopyEvaluationListerHandler CopyEvaluationListerCallback;
        public UpdateInspectionItemListerHandler UpdateInspectionItemLister;

        public PatientAPIModel Patient;
        public FormGlobalAttributes.ScreeningPageState ScreeningEnum;
        /// <summary>新试验和表格显示的用药阶段；只有支气管舒张检查单会切到用药后。</summary>
        public bool IsBefore = true;
        /// <summary>
        /// When set, clicks in column 0 no longer change selections and the evaluation button does
        /// nothing.
        /// </summary>
        public bool ReadOnly;

        private int _sheetType;
        /// <summary>
        /// Project type of the shown grid. 0 means there is nothing to show: ReloadGrid then clears
        /// the grid and stops.
        /// </summary>
        private int _currentType;
        private InspectionSheetAPIModel _inspectionSheet;
        // 当前表格行对应的试验（与检查单中的对象相同），行号即下标
        private List<RawPfmRecordBase> _rowRecords = new List<RawPfmRecordBase>();

        private FlowLayoutPanel pl_items;
        private OtherSystem.BorderButton btn_evaluation;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_content;

        public ContentDataGridViewPanel()
        {
            InitializeComponent();
        }

        public int SheetType
        {
            get { return _sheetType; }
            // Only stores the value and resets the stage to before-medication; nothing is reloaded
            // until the next ReloadAllData.
            set
            {
                _sheetType = value;
                IsBefore = true;
            }
        }

        public InspectionSheetAPIModel InspectionSheet
        {
            get { return _inspectionSheet; }
            set
            {
                // 换检查单时回到用药前，并保留仍存在的项目类型
                if (value == null || _inspectionSheet == null || value.Id != _inspectionSheet.Id)
                {
                    IsBefore = true;
                }
                // Reloads on every assignment, even of the same sheet, so reassigning refreshes
                // buttons and grid while keeping the current stage.
                _inspectionSheet = value;
                ReloadAllData();
            }
        }

        /// <summary>
        /// 重建项目按钮并按当前项目重载表格和曲线。
        /// </summary>
        public void ReloadAllData()
        {
            pl_items.Controls.Clear();
            // Duplicates are removed and types sorted ascending, so each type yields its buttons
            // once and in a fixed order. For example, items of types 3, 1, 3 give buttons for 1
            // then 3.
            List<int> types = PfmRecordTool.GetInspectionSheetTypes(_inspectionSheet).Distinct().OrderBy(t => t).ToList();
            if (types.Count == 0)
            {
                // With no types, no buttons are added; ReloadGrid clears the grid and stops
                // because _currentType is 0.
                _currentType = 0;
                ReloadGrid(false);
                return;
            }
            // The previously shown type is kept while the sheet still has it; otherwise the lowest
            // type is shown.
            if (!types.Contains(_currentType))
            {
                _currentType = types[0];
            }
            foreach (int type in types)
            {
                // FvcAndPef gets a before-medication and an after-medication button. Every other
                // type gets one button tagged as before.
                if (type == (int)PatientInfoPanel.ProjectType.FvcAndPef)
                {
                    AddItemButton(type, true, ResourceCulture.GetString("pulmonaryScreeningFormMediBeforeTitle"));
                    AddItemButton(type, false, ResourceCulture.GetString("pulmonaryScreeningFormMediAfterTitle"));
                }
                else
                {
                    // Any type other than Mvv and Vc takes the FVC test title.
                    string key = type == (int)PatientInfoPanel.ProjectType.Mvv ? "pulmonaryScreeningFormMvvTestTitle"
                        : type == (int)PatientInfoPanel.ProjectType.Vc ? "pulmonaryScreeningFormVcTestTitle" : "pulmonaryScreeningFormFvcTestTitle";
                    AddItemButton(type, true, ResourceCulture.GetString(key));
                }
            }
            // Marks the matching button and loads the grid, keeping the IsBefore carried over from
            // earlier.
            SelectItem(_currentType, IsBefore);
        }

        /// <summary>
        /// 身高体重修改后，检查单的预计值已由患者面板重算，这里只重绘最佳值/预计值行。
        /// </summary>
        public void ReloadBestPreAndPerRow(double height, double weidth, long birth, int sex)
        {
            // Rebuilds the whole grid from the sheet's PredictedPfmRecord. It also calls the
            // active Fvc/Mvv/Vc callback again, with isManual false.
            ReloadGrid(false);
        }

        /// <summary>
        /// 新的FVC试验（已存库）加入其项目并显示。开启系统筛选时，按包含新试验的合格试验重新选出前三。
        /// </summary>
        public void SetFvcPfmData(FvcPfmRecordAPIModel model)
        {
            // The item is found by comparing its Id text with model.ItemId. If none matches, the
            // trial is not stored anywhere, but the view still switches to an FVC type.
            InspectionSheetAPIModel.InspectionItemAPIModel item = FindItem(model.ItemId);
            if (item != null)
            {
                if (item.FvcPfmRecordList == null)
                {
                    item.FvcPfmRecordList = new List<FvcPfmRecordAPIModel>();
                }
                // A trial counts as already present if it is the same object or has the same
                // non-null Id, so a trial sent again after saving is not added twice.
                if (!item.FvcPfmRecordList.Any(p => p == model || (p.Id != null && p.Id == model.Id)))
                {
                    item.FvcPfmRecordList.Add(model);
                }
                if (LocalFileManagerTool.GetChooseType())
                {
                    // Only accepted trials (IsAccept 1) are candidates. Every trial in the item,
                    // accepted or not, is re-rated against them, and only trials whose flag
                    // changes are sent with SyncEditFvcPfmRecord.
                    List<FvcPfmRecordAPIModel> accepted = item.FvcPfmRecordList.Where(p => p.IsAccept == 1).ToList();
                    foreach (FvcPfmRecordAPIModel pfm in item.FvcPfmRecordList)
                    {
                        int isSelect = PfmRecordTool.VerificationTopThreeFvcBest(pfm, accepted) > 0 ? (int)PfmSelectedType.PfmSelectedTypeYes : (int)PfmSelectedType.PfmSelectedTypeNo;
                        if (pfm.IsSelect != isSelect)
                        {
                            pfm.IsSelect = isSelect;
                            DetectionClient.GetInstance().SyncEditFvcPfmRecord(pfm, new ResponseLister());
                        }
                    }
                }
            }
            // Without an item, the view falls back to the Fvc type and the before stage. Otherwise
            // the item's MedicationNone state means before, and any other state means after.
            int type = item != null ? item.Type : (int)PatientInfoPanel.ProjectType.Fvc;
            bool before = item == null || item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone;
            ReloadAllDataAt(type, before);
        }

        public void SetMvvPfmData(MvvRawPfmRecordAPIModel model)
        {
            InspectionSheetAPIModel.InspectionItemAPIModel item = FindItem(model.ItemId);
            if (item != null)
            {
                if (item.MvvPfmRecordList == null)
                {
                    item.MvvPfmRecordList = new List<MvvRawPfmRecordAPIModel>();
                }
                // Unlike the FVC path there is no Id comparison; a repeat is caught only by
                // Contains.
                if (!item.MvvPfmRecordList.Contains(model))
                {
                    item.MvvPfmRecordList.Add(model);
                }
            }
            // The stage argument is irrelevant here, because SelectItem forces IsBefore to true
            // for every type except FvcAndPef.
            ReloadAllDataAt((int)PatientInfoPanel.ProjectType.Mvv, true);
        }

        public void SetVcPfmData(VcRawPfmRecordAPIModel model)
        {
            InspectionSheetAPIModel.InspectionItemAPIModel item = FindItem(model.ItemId);
            if (item != null)
            {
                if (item.VcPfmRecordList == null)
                {
                    item.VcPfmRecordList = new List<VcRawPfmRecordAPIModel>();
                }
                if (!item.VcPfmRecordList.Contains(model))
                {
                    item.VcPfmRecordList.Add(model);
                }
            }
            ReloadAllDataAt((int)PatientInfoPanel.ProjectType.Vc, true);
        }

        private void ReloadAllDataAt(int type, bool before)
        {
            // If the sheet has no item of this type, ReloadAllData replaces it with the lowest
            // type present.
            _currentType = type;
            IsBefore = before;
            ReloadAllData();
        }

        private InspectionSheetAPIModel.InspectionItemAPIModel FindItem(string itemId)
        {
            if (_inspectionSheet == null || _inspectionSheet.InspectionItemList == null)
            {
                return null;
            }
            // Returns null when the sheet or its item list is missing, or when no item's Id text
            // equals itemId (including a null itemId).
            return _inspectionSheet.InspectionItemList.FirstOrDefault(item => item.Id.ToString() == itemId);
        }

        private void AddItemButton(int type, bool before, string text)
        {
            OtherSystem.BorderButton button = new OtherSystem.BorderButton();
            button.Text = text;
            button.Font = ResourceCulture.GetFont(10.5f);
            button.Size = new Size(110, 30);
            button.Margin = new Padding(10, 5, 0, 5);
            // SelectItem casts the Tag of every control in pl_items to this {type, stage} pair, so
            // only buttons made here may be added to that panel.
            button.Tag = new object[] { type, before };
            button.Click += (sender, e) =>
            {
                // A stage change on an FvcAndPef button selects first, then hands the newly shown
                // stage's list (index 0 before, 1 after) to ChangeMedicineOrderAction. GetFvcLists
                // queries the client again for this.
                if (type == (int)PatientInfoPanel.ProjectType.FvcAndPef && before != IsBefore && ChangeMedicineOrderAction != null)
                {
                    SelectItem(type, before);
                    ChangeMedicineOrderAction(before, GetFvcLists()[before ? 0 : 1]);
                    return;
                }
                SelectItem(type, before);
            };
            pl_items.Controls.Add(button);
        }

        private void SelectItem(int type, bool before)
        {
            _currentType = type;
            // The after stage exists only for FvcAndPef. For example, choosing Mvv while
            // after-medication is shown sets IsBefore back to true.
            IsBefore = type != (int)PatientInfoPanel.ProjectType.FvcAndPef || before;
            foreach (System.Windows.Forms.Control control in pl_items.Controls)
            {
                object[] tag = (object[])control.Tag;
                ((OtherSystem.BorderButton)control).Checked = (int)tag[0] == type && (bool)tag[1] == IsBefore;
            }
            // The last argument asks for the after-medication item (1) only for FvcAndPef in the
            // after stage, otherwise 0.
            InspectionSheetAPIModel.InspectionItemAPIModel item = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, type,
                type == (int)PatientInfoPanel.ProjectType.FvcAndPef && !IsBefore ? 1 : 0);
            if (item == null)
            {
                // Falls back to the first item of that type, so the sheet must contain one.
                // ReloadAllData only passes types taken from the sheet.
                item = _inspectionSheet.InspectionItemList.First(i => i.Type == type);
            }
            if (UpdateInspectionItemLister != null)
            {
                UpdateInspectionItemLister(type, item);
            }
            ReloadGrid(false);
        }

        /// <summary>
        /// 用药前、用药后的FVC试验（检查单中的原对象）。有参比检查单时，用药前取自参比单。
        /// </summary>
        private List<FvcPfmRecordAPIModel>[] GetFvcLists()
        {
            List<FvcPfmRecordAPIModel> before = new List<FvcPfmRecordAPIModel>();
            List<FvcPfmRecordAPIModel> after = new List<FvcPfmRecordAPIModel>();
            // When the client reports a reference sheet, before-medication trials come only from
            // it, and this sheet's MedicationNone items are left out.
            bool reference = DetectionClient.GetInstance().SyncExistReference(_inspectionSheet.Id);
            if (reference)
            {
                before.AddRange(DetectionClient.GetInstance().SyncLoadReferencePfmRecordList(_inspectionSheet.Id) ?? new List<FvcPfmRecordAPIModel>());
            }
            foreach (InspectionSheetAPIModel.InspectionItemAPIModel item in _inspectionSheet.InspectionItemList)
            {
                if ((item.Type == (int)PatientInfoPanel.ProjectType.Fvc || item.Type == (int)PatientInfoPanel.ProjectType.FvcAndPef) && item.FvcPfmRecordList != null)
                {
                    // Both Fvc and FvcAndPef items contribute. Items in any medication state other
                    // than MedicationNone and Medication1 are in neither list.
                    if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.MedicationNone && !reference)
                    {
                        before.AddRange(item.FvcPfmRecordList);
                    }
                    else if (item.MedicationState == (int)FvcPfmRecordAPIModel.Medication.Medication1)
                    {
                        after.AddRange(item.FvcPfmRecordList);
                    }
                }
            }
            // Index 0 is before and index 1 is after. ReloadGrid, the button click and the
            // evaluation button all index by this order.
            return new List<FvcPfmRecordAPIModel>[] { before, after };
        }

        /// <summary>
        /// 按当前项目重建表格，并把试验交给检查页（曲线、质量等级）。
        /// </summary>
        private void ReloadGrid(bool isManual)
        {
            // Columns are cleared too because each type has its own column set. _rowRecords is
            // cleared in the same step so row indexes stay aligned with it.
            dgv_content.Rows.Clear();
            dgv_content.Columns.Clear();
            _rowRecords.Clear();
            if (_inspectionSheet == null || _currentType == 0)
            {
                return;
            }
            PredictedPfmAPIModel predicted = _inspectionSheet.PredictedPfmRecord;
            if (_currentType == (int)PatientInfoPanel.ProjectType.Mvv)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel item = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, _currentType);
                List<MvvRawPfmRecordAPIModel> list = item == null || item.MvvPfmRecordList == null ? new List<MvvRawPfmRecordAPIModel>() : item.MvvPfmRecordList;
                // The best row uses only trials marked selected. If the helper returns null for an
                // empty selection, NewRow leaves that row as "--".
                FillGrid(PfmRecordTool.GetMvvColumns(), list, PfmRecordTool.GetMvvOptimunPfm(list.Where(p => p.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes).ToList()), predicted);
                if (MvvContentDataGridviewCellAction != null)
                {
                    MvvContentDataGridviewCellAction(list);
                }
            }
            else if (_currentType == (int)PatientInfoPanel.ProjectType.Vc)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel item = PfmRecordTool.GetLungInspectionItem(_inspectionSheet, _currentType);
                List<VcRawPfmRecordAPIModel> list = item == null || item.VcPfmRecordList == null ? new List<VcRawPfmRecordAPIModel>() : item.VcPfmRecordList;
                FillGrid(PfmRecordTool.GetVcColumns(), list, PfmRecordTool.GetVcOptimunPfm(list.Where(p => p.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes).ToList()), predicted);
                if (VcContentDataGridviewCellAction != null)
                {
                    VcContentDataGridviewCellAction(list);
                }
            }
            else
            {
                List<FvcPfmRecordAPIModel>[] lists = GetFvcLists();
                // The grid shows one stage, but the callback below receives both stage lists.
                List<FvcPfmRecordAPIModel> list = IsBefore ? lists[0] : lists[1];
                FillGrid(PfmRecordTool.GetFvcColumns(), list, PfmRecordTool.GetFvcOptimunPfm(list.Where(p => p.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes).ToList()), predicted);
                if (FvcContentDataGridviewCellAction != null)
                {
                    FvcContentDataGridviewCellAction(_currentType, IsBefore, lists[0], lists[1], isManual);
                }
            }
        }

        private void FillGrid<T>(Dictionary<string, string>[] columns, List<T> records, T best, PredictedPfmAPIModel predicted) where T : RawPfmRecordBase
        {
            foreach (Dictionary<string, string> column in columns)
            {
                DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                gridColumn.Name = column[PfmRecordTool.COLUMNID];
                string header = column[PfmRecordTool.COLUMNHEADERTEXT];
                string unit = PfmRecordTool.GetTargetUnit(header);
                // When GetTargetUnit finds a unit, it is put in brackets on a second header line;
                // otherwise the bare header is used.
                gridColumn.HeaderText = string.IsNullOrEmpty(unit) ? header : header + "\n[" + unit + "]";
                gridColumn.FillWeight = float.Parse(column[PfmRecordTool.COLUMNFILLWEIGHT]);
                gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv_content.Columns.Add(gridColumn);
            }
            for (int i = 0; i < records.Count; i++)
            {
                T record = records[i];
                // Trial rows are titled with a 1-based number. Column 0 holds the selection tick,
                // and the last column holds √ or × for acceptance in green or red.
                DataGridViewRow row = NewRow(columns, record, "", ResourceCulture.GetString("pulmonaryScreeningFormTestValueTitle") + (i + 1));
                row.Cells[0].Value = record.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes ? "√" : "";
                row.Cells[columns.Length - 1].Value = record.IsAccept == 1 ? "√" : "×";
                row.Cells[columns.Length - 1].Style.ForeColor = record.IsAccept == 1 ? CommonColor.AdjuvantColorWithBreathDarkGreen : CommonColor.AdjuvantColorWithBreathRed;
                dgv_content.Rows.Add(row);
                _rowRecords.Add(record);
            }
            DataGridViewRow bestRow = NewRow(columns, best, "", ResourceCulture.GetString("workLedgerFormBestTitle"));
            DataGridViewRow predictedRow = NewRow(columns, predicted, "", ResourceCulture.GetString("workLedgerFormPredTitle"));
            DataGridViewRow percentRow = NewRow(columns, null, "", ResourceCulture.GetString("pulmonaryScreeningFormRealPPredTitle"));
            // Only metric columns (2 up to the one before last) get a percentage, and only when
            // both cells parse and predicted is non-zero. For example, best "3.20" and predicted
            // "4.00" give 3.20 × 100 / 4.00 = 80, shown as "80". A value of 79.5 rounds away from
            // zero to 80.
            for (int c = 2; c < columns.Length - 1; c++)
            {
                double bestValue, predictedValue;
                if (double.TryParse(bestRow.Cells[c].Value as string, out bestValue) && double.TryParse(predictedRow.Cells[c].Value as string, out predictedValue) && predictedValue != 0)
                {
                    percentRow.Cells[c].Value = Math.Round(bestValue * 100 / predictedValue, 0, MidpointRounding.AwayFromZero).ToString();
                }
            }
            // Summary rows are added after all trial rows, so their indexes are at or beyond
            // _rowRecords.Count and CellClick ignores them.
            foreach (DataGridViewRow row in new[] { bestRow, predictedRow, percentRow })
            {
                row.DefaultCellStyle.BackColor = CommonColor.AdjuvantColorWithLightBlue;
                dgv_content.Rows.Add(row);
            }
            dgv_content.ClearSelection();
        }

        /// <summary>
        /// 一行：第0列选中标记，第1列行名，中间各指标（试验或预计值，按同名属性读取并换算成显示单位），最后一列评价。
        /// </summary>
        private DataGridViewRow NewRow(Dictionary<string, string>[] columns, object record, string mark, string title)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            row.Height = 30;
            // CreateCells takes the grid's current columns, so FillGrid must add the columns
            // before any row is built.
            row.CreateCells(dgv_content);
            row.Cells[0].Value = mark;
            row.Cells[1].Value = title;
            // Missing, non-numeric and zero values all stay "--", so a real zero shows as "--" and
            // yields no percentage.
            for (int c = 2; c < columns.Length - 1; c++)
            {
                row.Cells[c].Value = "--";
                if (record == null)
                {
                    continue;
                }
                string key = columns[c][PfmRecordTool.COLUMNHEADERTEXT];
                object value = PfmRecordTool.GetTargetValue(key, record);
                double number;
                if (value != null && double.TryParse(value.ToString(), out number) && number != 0)
                {
                    // 存储值：FEV1/FVC、FET（预计值的FEV1/VCmax也是）为千分之一，RR为十分之一，其余为百分之一
                    if (key == PfmRecordTool.FEV1PERNAME || key == PfmRecordTool.FETNAME || (key == PfmRecordTool.FEV1PVCMAXNAME && record is PredictedPfmAPIModel))
                    {
                        row.Cells[c].Value = (number / 1000).ToString("0.00");
                    }
                    else if (key == PfmRecordTool.RRNAME)
                    {
                        row.Cells[c].Value = (number / 10).ToString("0.0");
                    }
                    else
                    {
                        row.Cells[c].Value = (number / 100).ToString(key == PfmRecordTool.MVVNAME ? "0.0" : "0.00");
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// 点第0列切换本检查单试验的选中并保存；点评价列查看不合格原因。
        /// </summary>
        private void dgv_content_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (-1) and the three summary rows fall outside _rowRecords and are
            // ignored.
            if (e.RowIndex < 0 || e.RowIndex >= _rowRecords.Count)
            {
                return;
            }
            RawPfmRecordBase record = _rowRecords[e.RowIndex];
            // For an unaccepted FVC trial, the evaluation column re-runs the acceptability checks
            // with the sheet's Age parsed as an int, so Age must be numeric text.
            if (e.ColumnIndex == dgv_content.Columns.Count - 1 && record is FvcPfmRecordAPIModel && record.IsAccept != 1)
            {
                List<string> causes = Pfm680DeviceListenter.GetInstance().VerificationAcceptional((FvcPfmRecordAPIModel)record, int.Parse(_inspectionSheet.Age)).ToList();
                new AlertUnacceptableCauseForm(causes).ShowDialog();
                return;
            }
            // 参比检查单的试验（用药前）只显示，不在本检查单中修改
            if (e.ColumnIndex != 0 || ReadOnly || (IsBefore && _currentType == (int)PatientInfoPanel.ProjectType.FvcAndPef && DetectionClient.GetInstance().SyncExistReference(_inspectionSheet.Id)))
            {
                return;
            }
            // Flips the flag on the sheet's own object and saves it. ReloadGrid(true) then redraws
            // the best and percentage rows and notifies the callback with isManual true.
            record.IsSelect = record.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes ? (int)PfmSelectedType.PfmSelectedTypeNo : (int)PfmSelectedType.PfmSelectedTypeYes;
            if (record is FvcPfmRecordAPIModel)
            {
                DetectionClient.GetInstance().SyncEditFvcPfmRecord((FvcPfmRecordAPIModel)record, new ResponseLister());
            }
            else if (record is MvvRawPfmRecordAPIModel)
            {
                DetectionClient.GetInstance().SyncEditMvvPfmRecord((MvvRawPfmRecordAPIModel)record, new ResponseLister());
            }
            else if (record is VcRawPfmRecordAPIModel)
            {
                DetectionClient.GetInstance().SyncEditVcPfmRecord((VcRawPfmRecordAPIModel)record, new ResponseLister());
            }
            ReloadGrid(true);
        }

        /// <summary>
        /// 把最佳试验的评价（参考意见）追加到医生意见。
        /// </summary>
        private void btn_evaluation_Click(object sender, EventArgs e)
        {
            // Nothing happens in read-only mode, without a sheet, or when no receiver is attached.
            if (ReadOnly || _inspectionSheet == null || CopyEvaluationListerCallback == null)
            {
                return;
            }
            // Always works from the FVC lists of the current stage, whatever project type the grid
            // shows.
            List<FvcPfmRecordAPIModel>[] lists = GetFvcLists();
            List<FvcPfmRecordAPIModel> selected = (IsBefore ? lists[0] : lists[1]).Where(p => p.IsSelect == (int)PfmSelectedType.PfmSelectedTypeYes).ToList();
            // Best and VCmax are both taken for the same stage (0 before, 1 after), and the advice
            // built from them is passed to the callback.
            FvcPfmRecordAPIModel best = PfmRecordTool.GetFvcOptimunPfm(selected, _inspectionSheet, IsBefore ? 0 : 1);
            CopyEvaluationListerCallback(PfmRecordTool.GetReferenceAdvice(best, PfmRecordTool.GetVcMax(_inspectionSheet, IsBefore ? 0 : 1), _inspectionSheet));
        }

        /// <summary>
        /// The grid is added before topPanel, so the top strip docks first and the Fill grid takes
        /// the space below it. Inside the strip, the right-docked evaluation button is laid out
        /// first and the flow panel fills the remainder. The grid is read-only, but CellClick still
        /// drives selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.pl_items = new FlowLayoutPanel();
            this.btn_evaluation = new OtherSystem.BorderButton();
            this.dgv_content = new DevComponents.DotNetBar.Controls.DataGridViewX();
            Panel topPanel = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_content)).BeginInit();
            this.SuspendLayout();

            this.pl_items.Dock = DockStyle.Fill;
            this.btn_evaluation.Dock = DockStyle.Right;
            this.btn_evaluation.Width = 110;
            this.btn_evaluation.Font = ResourceCulture.GetFont(10.5f);
            this.btn_evaluation.Text = ResourceCulture.GetString("pulmonaryScreeningFormEvaluationTitle");
            this.btn_evaluation.Click += new EventHandler(this.btn_evaluation_Click);
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 40;
            topPanel.Padding = new Padding(0, 5, 10, 5);
            topPanel.Controls.Add(this.pl_items);
            topPanel.Controls.Add(this.btn_evaluation);

            this.dgv_content.Dock = DockStyle.Fill;
            this.dgv_content.AllowUserToAddRows = false;
            this.dgv_content.AllowUserToDeleteRows = false;
            this.dgv_content.AllowUserToResizeRows = false;
            this.dgv_content.ReadOnly = true;
            this.dgv_content.RowHeadersVisible = false;
            this.dgv_content.BackgroundColor = Color.White;
            this.dgv_content.BorderStyle = BorderStyle.None;
            this.dgv_content.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_content.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_content.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgv_content.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_content.PaintEnhancedSelection = false;
            this.dgv_content.RowsDefaultCellStyle.SelectionBackColor = CommonColor.ButtonColorWithBreathDarkGray;
            this.dgv_content.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            this.dgv_content.CellClick += new DataGridViewCellEventHandler(this.dgv_content_CellClick);

            this.Controls.Add(this.dgv_content);
            this.Controls.Add(topPanel);
            this.BackColor = Color.White;
            this.Name = "ContentDataGridViewPanel";
            this.Size = new Size(760, 300);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_content)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

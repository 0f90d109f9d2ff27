/*
 * Header panel that shows one patient and that patient's current inspection sheet, and runs the
 * sheet's actions: new test, reference link, height and weight edit, medication entry, delete and
 * cancel. The owner sets ScreeningEnum, SheetType, ReadOnly, InspectionSheet and Patient. Each
 * setter rewrites texts, button visibility and positions, and the InspectionSheet setter also
 * makes synchronous client calls for the reference sheet and the template list. Server requests go
 * through the DetectionClient singleton with a ResponseLister. Most replies are posted back
 * through the captured UI context, close the shared loading dialog and then raise one of the
 * public delegates so the owner can reload. Layout is computed in code from measured text widths,
 * so text changes are followed by a reflow call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BasicModule.Investigation.Model;
using BasicModule.Patient.Model;
using BasicModule.SqlData.Model;
using DetectionSystem.Control;
using DetectionSystem.Properties;
using DetectionSystem.Vendor.Model;
using Model;
using Tool;
using DetectionSystem.Views.Control;
using DetectionSystem.Views.Home;
using DetectionSystem.Views.PatientInfo;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.Editors.ComboTree;
using DevComponents.Editors.DateTimeAdv;
using BasicModule;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// Header panel for one patient and their current test sheet. Setting Patient, SheetType,
    /// ReadOnly and InspectionSheet rewrites labels, button visibility and layout. Every async
    /// client callback is posted back through mSycContext before it touches controls.
    /// </summary>
    public class PatientInfoPanel : UserControl
    {
        /// <summary>Inspection item type (item.Type): FvcAndPef is the bronchodilation sheet.</summary>
        public enum ProjectType { Fvc = 1, FvcAndPef = 2, Mvv = 3, Vc = 4 }
        /// <summary>Device of an inspection item; DefaultDevice is a sheet not yet bound to one.</summary>
        public enum DeviceType { DefaultDevice = 0, Pfm280 = 1, Pfm680 = 2 }
        /// <summary>The state NotePanel passes to the report action.</summary>
        public enum ViewReportEnum { ViewReportGenerate, ViewReportApplyForInterpretation, ViewReportWatch, ViewReportContinueTest }

        /// <summary>
        /// Raised on the UI thread after a report has been cancelled (discarded) on the server.
        /// </summary>
        public delegate void RemoveReportListerHandler();
        /// <summary>
        /// A plain delegate field rather than an event, so assigning it replaces any earlier
        /// handler. DiscardInvestigationRecordSuccess checks it for null before calling, so leaving
        /// it unset is allowed.
        /// </summary>
        public RemoveReportListerHandler RemoveReportLister;

        /// <summary>
        /// Raised on the UI thread after the sheet has been deleted on the server.
        /// </summary>
        public delegate void DeleteInspectionHandler();
        /// <summary>
        /// Invoked from DeleteInvestigationRecordSuccess, after the loading dialog is closed and
        /// after the optional data sync for roles allowed to merge databases. It is a
        /// single-subscriber field, like the other callbacks here.
        /// </summary>
        public DeleteInspectionHandler DeleteInspection;

        /// <summary>
        /// Raised with the freshly reloaded sheet after a new sheet has been created.
        /// </summary>
        public delegate void EditInspectionSheetHandler(InspectionSheetAPIModel model);
        /// <summary>
        /// The model passed here is the same object the panel has just taken through its own
        /// InspectionSheet setter. The header is therefore already refreshed when the owner
        /// receives it.
        /// </summary>
        public EditInspectionSheetHandler EditInspectionSheet;

        /// <summary>
        /// Raised whenever a new-sheet dialog or the new/reference choice dialog ends, after
        /// PftestApplyRecord has been cleared.
        /// </summary>
        public delegate void InspectionSheetBaseInfoFormClosedListerHandler();
        /// <summary>
        /// Besides the two FormClosed handlers, OKButton_Click calls this directly on the paths
        /// that use an apply record's height and weight without opening a dialog. Listeners
        /// therefore hear about every finished new-sheet request flow, with or without a dialog.
        /// </summary>
        public InspectionSheetBaseInfoFormClosedListerHandler InspectionSheetBaseInfoFormClosedLister;

        /// <summary>
        /// Pending apply record from a hospital interface. While it is set, a new sheet takes its
        /// height, weight, item code and patient id. It is cleared once the request is used or the
        /// dialog closes.
        /// </summary>
        public ViewPftestApplyRecord PftestApplyRecord = null;

        /// <summary>
        /// Raised after a height and weight edit has been saved, with the values re-read from the
        /// client.
        /// </summary>
        public delegate void EditInspectionSheetHeightAndWeightHandler(double height, double weidth, long birth, int sex);
        /// <summary>
        /// weidth carries the weight. The values are double.Parse results of the strings the client
        /// holds after the save, and those strings were already rounded to one decimal before
        /// saving.
        /// </summary>
        public EditInspectionSheetHeightAndWeightHandler EditInspectionSheetHeightAndWeight;

        /// <summary>
        /// Raised with the id chosen when the reference sheet is changed.
        /// </summary>
        public delegate void EditReferenceInspectSheetHandler(string referenceId);
        /// <summary>
        /// Receives the FVC item id of the newly chosen reference sheet, not the sheet id. The
        /// sheet id goes to _referenceSheetId instead, where the reference link reads it.
        /// </summary>
        public EditReferenceInspectSheetHandler EditReferenceInspectSheetCallback;

        /// <summary>
        /// UI context captured in the constructor. Every network callback posts through it.
        /// </summary>
        private SynchronizationContext mSycContext;

        /// <summary>
        /// Write-only trigger, and only a true value does anything. It re-checks the
        /// device-mismatch alert and the live-curve button against the devices linked now, and only
        /// on the normal page state with an editable sheet.
        /// </summary>
        public bool DeviceChange
        {
            set
            {
                if (value)
                {
                    if (ScreeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal)
                    {
                        if (inspectionSheet != null && inspectionSheet.InspectionItemList.Count > 0)
                        {
                            // 0 matches DeviceType.DefaultDevice. If no branch below assigns a
                            // value, the last block in this setter treats the sheet as unbound.
                            var deviceType = 0;
                            // Only the first item is read here. The count check just above
                            // guarantees it exists.
                            var apiModel = inspectionSheet.InspectionItemList[0];
                            // A sheet linked to a reference takes its device type from the
                            // reference's FVC item, not from its own first item.
                            if (BasicModule.DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
                            {
                                // A synchronous client call on the UI thread, repeated each time
                                // the trigger fires. Its DeviceType replaces the sheet's own, so a
                                // linked sheet follows its reference's device.
                                InspectionItem inspectCurrent =
                                    BasicModule.DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(inspectionSheet.Id);
                                deviceType = inspectCurrent.DeviceType;
                            }
                            else
                            {
                                deviceType = apiModel.DeviceType;
                            }

                            var devices = Pfm680DeviceListenter.GetInstance().Pfm680Devices;
                            // A read-only sheet skips every device check. The alert, the label and
                            // the button keep whatever the InspectionSheet setter or an earlier
                            // run left.
                            if (!readOnly)
                            {
                                // Reset at the start of each run, so only the mismatch branches
                                // below can turn the alert back on. A device that was unplugged
                                // since the last run clears the warning.
                                lbl_alertdevice.Visible = false;
                                // Device type 1 (labelled PF280 elsewhere) with a PFM680 device
                                // linked is a mismatch: show the alert and hide the live-curve
                                // button.
                                if (deviceType == 1 && Pfm680DeviceListenter.GetInstance().ExistLinkedDevice())
                                {
                                    lbl_alertdevice.Visible = true;
                                    btn_curve.Visible = false;
                                }

                                // Device type 2 (labelled PF680) is the reverse case: a linked
                                // BtDeviceClient device means a mismatch.
                                if (deviceType == 2)
                                {
                                    if (BtDeviceClient.GetInstance().ExistLinkedDevice())
                                    {
                                        lbl_alertdevice.Visible = true;
                                        btn_curve.Visible = false;
                                    }
                                    else
                                    {
                                        // Shown whenever no BtDeviceClient device is linked. A
                                        // linked PFM680 device is not checked on this branch.
                                        lbl_deviceName.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestDeviceTitle") + ":PF680";
                                        // pageState becomes 1 whenever ReadOnly is assigned, with
                                        // either value. From then on this branch keeps the button
                                        // hidden.
                                        if (pageState == 1)
                                        {
                                            btn_curve.Visible = false;
                                        }
                                        else
                                        {
                                            btn_curve.Visible = true;
                                        }
                                    }
                                }

                                // The device label text may just have changed, and the button sits
                                // right after the label's measured width.
                                ReloadBtnCurveLocation();

                                // For device type 0 the button just follows whether a PFM680
                                // device is linked, and no alert is shown.
                                if (deviceType == 0)
                                {
                                    if (Pfm680DeviceListenter.GetInstance().ExistLinkedDevice())
                                    {
                                        btn_curve.Visible = true;
                                    }
                                    else
                                    {
                                        btn_curve.Visible = false;
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // Outside the normal page state only the alert is cleared. Button
                        // visibility is left as it was.
                        lbl_alertdevice.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only read through the LoadingForm property. Callers never touch this field directly, so
        /// the disposed check there is the single place where a new dialog is created.
        /// </summary>
        private LoadingForm loadingForm;

        /// <summary>
        /// Hands out a usable loading dialog, making a new one when none exists or the last one was
        /// disposed. Callers ShowDialog it right after starting a request, and the posted success
        /// or error handler closes it. The modal loop keeps pumping messages, so those posted
        /// callbacks still run.
        /// </summary>
        private LoadingForm LoadingForm
        {
            get
            {
                // Created lazily, so panels that never send a blocking request never build the
                // dialog.
                if (loadingForm == null)
                {
                    loadingForm = new LoadingForm();
                }

                // A form closed after ShowDialog is hidden but not disposed, so the same instance
                // is normally reused. A new one is made only after something disposes it.
                if (loadingForm.IsDisposed)
                {
                    loadingForm = new LoadingForm();
                }

                return loadingForm;
            }
        }

        /// <summary>
        /// Passed to the live-curve form. When it is true and the sheet has a reference, the curve
        /// form is refused.
        /// </summary>
        public Boolean IsBefore;

        /// <summary>
        /// Sheet id of the current reference, kept as a string. lbl_reference_Click opens the
        /// report for this id. The InspectionSheet setter and EditReferenceInspectSheet set it.
        /// Nothing clears it when a sheet without a reference loads, but the link is hidden then.
        /// </summary>
        private string _referenceSheetId;

        /// <summary>
        /// Null until AddInspectionSheet runs for a type-2 sheet. FinishReferenceInspectSheet,
        /// UpdatePftestApplyRecordSuccess and AddInspectionSheetBaseInfo call Close on it for type
        /// 2, so those paths need that flow to have run first.
        /// </summary>
        AlertBaseOKCanelForm _okCanelForm;

        /// <summary>
        /// Last value given to CurrentType. btn_curve_Click passes it unchanged to the live-curve
        /// form, so it must be set before the curve button is used.
        /// </summary>
        private int _currentType;

        /// <summary>
        /// Write-only. Types 1 and 2 show the FVC grade row and label the button as an FVC test.
        /// Types 3 and 4 label it MVV or VC and hide the grades. Any other value hides the grades
        /// and leaves the button text unchanged.
        /// </summary>
        public int CurrentType
        {
            set
            {
                _currentType = value;
                if (_currentType == 1 || _currentType == 2)
                {
                    // One chained assignment turns all eight grade-row controls on together. The
                    // type-1 exception below then hides only the after-medication three.
                    lbl_alertnumber.Visible = pb_question.Visible = lbl_beforeTitle.Visible = lbl_before_fvc.Visible = lbl_before_fev1.Visible =
                    lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = true;
                    // A type-1 sheet has only one set of grades, so the after-medication labels
                    // stay hidden.
                    if (_sheetType==1)
                    {
                        lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = false;
                    }
                    btn_curve.Text = ResourceCulture.GetString("pulmonaryScreeningFormFvcTestTitle");
                }
                else
                {
                    if (_currentType == 3)
                    {
                        btn_curve.Text = ResourceCulture.GetString("pulmonaryScreeningFormMvvTestTitle");
                    }
                    else if (_currentType == 4)
                    {
                        btn_curve.Text = ResourceCulture.GetString("pulmonaryScreeningFormVcTestTitle");
                    }

                    // Hiding comes after the text update, so MVV and VC items never show grade
                    // text, even if labels still hold text from an earlier FVC sheet.
                    lbl_alertnumber.Visible = pb_question.Visible = lbl_beforeTitle.Visible = lbl_before_fvc.Visible = lbl_before_fev1.Visible =
                        lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = false;
                }
            }
        }

        private int _sheetType;

        /// <summary>
        /// Type 1 hides the medication controls. Type 2 shows them and forces CurrentType to 2.
        /// Other values change neither. pb_testing is moved after the title text changes, because
        /// its X depends on the title width.
        /// </summary>
        public int SheetType
        {
            get { return _sheetType; }

            set
            {
                _sheetType = value;
                if (_sheetType == 1)
                {
                    lbl_project.Text = ResourceCulture.GetString("workLedgerFormFvcTitle");
                    btn_template.Visible = lbl_Diastolic.Visible = cbb_Diastolic.Visible = lbl_medicineTimeTitle.Visible =
                        dti_medicineTime.Visible = false;
                }
                else if (_sheetType == 2)
                {
                    lbl_project.Text = ResourceCulture.GetString("workLedgerFormBroTitle");
                    btn_template.Visible = lbl_Diastolic.Visible = cbb_Diastolic.Visible = lbl_medicineTimeTitle.Visible =
                        dti_medicineTime.Visible = true;
                    // Relies on _sheetType already holding 2, so CurrentType keeps the
                    // after-medication grade labels visible.
                    CurrentType = 2;
                }

                // Y is 11 here, while InitForm places the badge at yStart 10, so the badge sits 1
                // px lower after any SheetType assignment. X example: a 49 px title at X 20 puts
                // the badge at 20 + 49 + 5 = 74.
                pb_testing.Location = new Point(GetMaxWidth(lbl_project) + 5, 11);
                // The testing badge appears only for a loaded sheet on the normal page state.
                if (inspectionSheet != null && ScreeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal)
                {
                    pb_testing.Visible = true;
                }
                else
                {
                    pb_testing.Visible = false;
                }
            }
        }

        private int _medicineState;

        public int MedicineState
        {
            get { return _medicineState; }

            set
            {
                _medicineState = value;
            }
        }

        /// <summary>
        /// Backing field for Patient. OKButton_Click, OpenNewInspectionSheet, NoButton_Click and
        /// the new-sheet dialog dereference it without a null check, so a new test needs a patient
        /// assigned first.
        /// </summary>
        private PatientAPIModel patient;
        /// <summary>
        /// With no sheet loaded, the details button is hidden and editing is blocked, so assign
        /// this after InspectionSheet when both change. Null switches to the no-patient panel and
        /// clears the device, id and grade text.
        /// </summary>
        public PatientAPIModel Patient
        {
            get { return patient; }
            set
            {
                patient = value;
                if (patient != null)
                {
                    pl_baseInfo.Visible = true;
                    pl_notPatient.Visible = false;
                    // Sex "0" reads as male. Any other value, including null, reads as female. Age
                    // is computed from Birth.
                    lbl_name.Text = ResourceCulture.GetString("pulmonaryScreeningFormPatientTitle") + ":" + patient.Name + "（" +
                                    (patient.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle")) +
                                    "，" + ToolManager.GetAge(patient.Birth) + ResourceCulture.GetString("workLedgerFormSuiTitle") + "，" + patient.Height + "cm，" + patient.Weight + "kg)";
                    // This header text comes from the patient record. Once a sheet loads, the
                    // InspectionSheet setter rewrites it from the sheet's own name, sex, birth,
                    // height and weight.
                    if (inspectionSheet == null)
                    {
                        btn_detail.Visible = false;
                        // The details dialog opens only with a loaded sheet, and editing there
                        // stays off until one exists.
                        _canChange = false;

                        // With no sheet there is no base info, so the id label shows just the
                        // generic title and colon.
                        lbl_idnumber.Text = ResourceCulture.GetString("workLedgerFormNumberType2Title") + ":";
                    }
                    else
                    {
                        btn_detail.Visible = true;
                        // This does not consult readOnly, unlike the sheet setter. Assign ReadOnly
                        // afterwards when the sheet must stay view-only.
                        _canChange = true;
                    }
                }
                else
                {
                    // The no-patient branch clears everything tied to a device: alert hidden,
                    // device label reduced to its title, curve button hidden.
                    lbl_alertdevice.Visible = false;
                    pl_baseInfo.Visible = false;
                    pl_notPatient.Visible = true;
                    lbl_deviceName.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestDeviceTitle") + ":";
                    // The label just shrank to the bare title, so the button moves back left. With
                    // no device named, ReloadBtnCurveLocation adds its 40 px gap.
                    ReloadBtnCurveLocation();
                    lbl_idnumber.Text = ResourceCulture.GetString("workLedgerFormNumberType2Title") + ":";
                    btn_curve.Visible = false;

                    // Same title rule as ClearData: type 1 shows one quality title, other types
                    // show the before/after pair.
                    if (_sheetType == 1)
                    {
                        lbl_beforeTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestQuTitle") + ":";
                        lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = false;
                    }
                    else
                    {
                        lbl_beforeTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormBeforeQuTitle") + ":";
                    }

                    lbl_before_fev1.Text = lbl_before_fvc.Text = lbl_after_fev1.Text = lbl_after_fvc.Text = "";
                    // The grade text was just emptied, so the row is reflowed to close the gaps.
                    ReloadQcLocaltion();
                }
            }
        }

        /// <summary>
        /// Set this before InspectionSheet and SheetType, since both read it to decide the testing
        /// badge, and DeviceChange and ReadOnly branch on it as well.
        /// </summary>
        public FormGlobalAttributes.ScreeningPageState ScreeningEnum
        {
            get { return _screeningEnum; }
            set { _screeningEnum = value; }
        }

        /// <summary>
        /// Write-only. Every assignment also sets pageState to 1, which hides the PF680 live-curve
        /// button from then on. It also switches the details button between view and edit text.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                // Stored first, because DeviceChange and the InspectionSheet setter read readOnly,
                // to skip device checks and to decide whether the reference can be changed.
                readOnly = value;
                if (readOnly)
                {
                    btn_detail.Text = ResourceCulture.GetString("workLedgerFormDetailTitle");
                }
                else
                {
                    btn_detail.Text = ResourceCulture.GetString("pulmonaryScreeningFormUpdateTitle");
                }

                _canChange = !value;
                dti_medicineTime.Enabled = !value;

                pageState = 1;
                // The template button and the medication combo are locked together with the
                // medication time picker, so a read-only sheet cannot edit any medication field.
                btn_template.ReadOnly = value;
                cbb_Diastolic.Enabled = !value;

                // The reference can be changed only on an editable sheet that has a reference.
                if (inspectionSheet != null && BasicModule.DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
                {
                    btn_changeReference.Visible = !value;
                }
                else
                {
                    btn_changeReference.Visible = false;
                }

                // Apply statuses 1, 2 and 4 hide the new/operate button. The InspectionSheet
                // setter uses the same set.
                if (inspectionSheet != null &&
                    (inspectionSheet.ApplyStatus == 1 || inspectionSheet.ApplyStatus == 2 || inspectionSheet.ApplyStatus == 4))
                {
                    btn_inspection.Visible = false;
                }
                else
                {
                    btn_inspection.Visible = true;
                }

                // The extreme-speed detail page never shows these two buttons, which overrides the
                // lines above.
                if (ScreeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
                {
                    btn_inspection.Visible = false;
                    btn_detail.Visible = false;
                }
            }
        }

        /// <summary>
        /// Current sheet backing field. Delete, cancel, curve, reference and file-name code all
        /// read it, and the delete and cancel paths dereference it without a null check.
        /// </summary>
        InspectionSheetAPIModel inspectionSheet;

        /// <summary>
        /// Main refresh entry. A non-null sheet fills the header, reference, device, medication and
        /// grades. Null resets through ClearData and then reassigns Patient, so the patient branch
        /// re-runs for the empty state. Both paths end by refreshing the elapsed-time label.
        /// </summary>
        public InspectionSheetAPIModel InspectionSheet
        {
            get { return inspectionSheet; }
            set
            {
                // The badge is decided before the null split, so it is right on both paths and
                // when ScreeningEnum is not the normal state.
                inspectionSheet = value;
                if (inspectionSheet != null && ScreeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal)
                {
                    pb_testing.Visible = true;
                }
                else
                {
                    pb_testing.Visible = false;
                }

                if (value != null)
                {
                    
                    // inspectionButton_Click compares btn_inspection's text to choose between the
                    // menu and a direct new test, so the text and the behaviour change together.
                    btn_inspection.Text = ResourceCulture.GetString("qcDataListFormOperateTitle");
                    // The arrow icon shows the button is in menu mode. The null branch clears the
                    // icon and switches the text back to new-test.
                    btn_inspection.Image = Resources.DownIcon;
                    lbl_alertnotins.Visible = false;
                    // The inspection time takes over the row where the no-inspection hint was
                    // shown.
                    lbl_inspectionTime.Visible = true;
                    // An empty SheetNumber still leaves the title and colon.
                    lbl_inspectionNumber.Text = ResourceCulture.GetString("pulmonaryScreeningFormSheetNumberTitle") + ":" + inspectionSheet.SheetNumber;
                    // InspectionTime is a timestamp string that ToolManager converts. The
                    // yyyy-MM-dd HH:mm format drops seconds.
                    lbl_inspectionTime.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestTimeTitle") + ":" +
                                              ToolManager.ConvertToDateTime(inspectionSheet.InspectionTime).ToString("yyyy-MM-dd HH:mm");
                    pl_baseInfo.Visible = true;
                    pl_notPatient.Visible = false;
                    // This only hides the button. Other statuses leave its visibility as it was
                    // before.
                    if (inspectionSheet.ApplyStatus == 1 ||
                        inspectionSheet.ApplyStatus == 2 ||
                        inspectionSheet.ApplyStatus == 4)
                    {
                        btn_inspection.Visible = false;
                    }


                    // Built from the sheet's fields instead of the patient's, so the header shows
                    // the height and weight recorded on this sheet, which may differ from the
                    // patient's current values.
                    lbl_name.Text = ResourceCulture.GetString("pulmonaryScreeningFormPatientTitle") + ":" + inspectionSheet.Name + "（" +
                                    (inspectionSheet.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle")) +
                                    "，" + ToolManager.GetAge(inspectionSheet.Birth) + ResourceCulture.GetString("workLedgerFormSuiTitle") + "，" + inspectionSheet.Height + "cm，" + inspectionSheet.Weight + "kg)";
                    if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateExtremeSpeedDetail)
                    {
                        btn_detail.Visible = false;
                    }
                    else
                    {
                        btn_detail.Visible = true;
                    }

                    // A read-only history view keeps the details dialog view-only. An editable
                    // sheet allows editing there.
                    _canChange = !readOnly;

                    // Without base info the id label keeps its previous text, which may belong to
                    // an earlier sheet or to the no-sheet title.
                    if (inspectionSheet.SheetBasicInfo != null)
                    {
                        lbl_idnumber.Text = GetIdTypeStr(inspectionSheet.SheetBasicInfo.NumberType, inspectionSheet.SheetBasicInfo.HospitalNumber);
                    }

                    // Everything below needs at least one item. An empty list leaves the device,
                    // medication and grades as they were.
                    if (inspectionSheet.InspectionItemList != null && inspectionSheet.InspectionItemList.Count > 0)
                    {
                        var deviceType = 0;

                        // Reset before the device lookup, so a sheet whose device type is neither
                        // 1 nor 2 ends with a bare device title and a hidden curve button.
                        lbl_deviceName.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestDeviceTitle") + ":";
                        btn_curve.Visible = false;
                        ReloadBtnCurveLocation();
                        // These are synchronous client calls made on the UI thread.
                        if (BasicModule.DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id))
                        {
                            lbl_currentTitle.Visible = lbl_reference.Visible = true;

                            // 查看历史记录，不能修改有参照的记录
                            btn_changeReference.Visible = !readOnly;
                            InspectionSheet referenceInspectSheet =
                                BasicModule.DetectionClient.GetInstance().SyncLoadReferenceInspectionSheet(inspectionSheet.Id);
                            // Only the reference's sheet number is shown. Clicking it opens the
                            // report through the id stored just below.
                            lbl_reference.Text = referenceInspectSheet.SheetNumber;

                            _referenceSheetId = referenceInspectSheet.Id.ToString();
                            // The change button follows the reference number's right edge, 10 px
                            // further on.
                            btn_changeReference.Location = new Point(GetMaxWidth(lbl_reference) + 10, lbl_reference.Location.Y);

                            InspectionItem inspectCurrent =
                                BasicModule.DetectionClient.GetInstance().SyncLoadReferenceFvcInspectionItem(inspectionSheet.Id);
                            // Same reference rule as DeviceChange: the reference's FVC item
                            // decides the device label for a linked sheet.
                            deviceType = inspectCurrent.DeviceType;
                        }
                        else
                        {
                            lbl_currentTitle.Visible = lbl_reference.Visible = btn_changeReference.Visible = false;

                            // Only the first item's device type is used.
                            foreach (InspectionSheetAPIModel.InspectionItemAPIModel apiModel in inspectionSheet.InspectionItemList)
                            {
                                deviceType = apiModel.DeviceType;
                                break;
                            }
                        }

                        // Types other than 1 and 2, for example 0, keep the bare title set above,
                        // and the button stays hidden until DeviceChange decides.
                        if (deviceType == 1)
                        {
                            lbl_deviceName.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestDeviceTitle") + ":PF280";
                        }

                        if (deviceType == 2)
                        {
                            lbl_deviceName.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestDeviceTitle") + ":PF680";
                            if (pageState == 1)
                            {
                                btn_curve.Visible = false;
                            }
                            else
                            {
                                btn_curve.Visible = true;
                            }
                        }

                        // Repositions the button for the new label text before DeviceChange may
                        // hide or show it.
                        ReloadBtnCurveLocation();

                        // Fixed Y of 140. X sits 10 px past the blow-count hint: a hint 112 px
                        // wide gives 20 + 112 + 10 = 142.
                        lbl_alertdevice.Location = new Point(20 + lbl_alertnumber.Width + 10, 140);

                        // Runs after the device label and curve button are set, so its link checks
                        // have the last word.
                        DeviceChange = true;


                        // The bronchodilation item is the first one with Type 2 and
                        // MedicationState 1. The same search runs in the lost-focus, combo-change
                        // and reload handlers.
                        InspectionSheetAPIModel.InspectionItemAPIModel dataModel = null;

                        for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                        {
                            InspectionSheetAPIModel.InspectionItemAPIModel apiModel = inspectionSheet.InspectionItemList[i];
                            if (apiModel.Type == 2 && apiModel.MedicationState == 1)
                            {
                                dataModel = apiModel;
                                break;
                            }
                        }

                        // Stays -1 when no template text matches, which clears the combo
                        // selection.
                        int select = -1;
                        // The index is found in the client's cached list, not in the combo's
                        // items. ReloadcbbDiastolic builds the items from a list in the same
                        // order, so the two indexes agree.
                        List<TemplateAPIModel> list = BasicModule.DetectionClient.GetInstance().GetTemplateList();
                        if (list != null && dataModel != null)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (list[i].Content == dataModel.Medication)
                                {
                                    select = i;
                                    break;
                                }
                            }
                        }

                        // Skips an index beyond the combo's current items. -1 always passes and
                        // clears the selection.
                        if (cbb_Diastolic.Items.Count > select)
                        {
                            // Changing the index raises cbb_Diastolic_SelectedIndexChanged. If the
                            // stored medication matches no template, an earlier selection moves to
                            // -1 and, on an open sheet, the handler saves an empty medication.
                            cbb_Diastolic.SelectedIndex = select;
                        }


                        if (dataModel != null && dataModel.MedicationTime != null)
                        {
                            // MedicationTime is converted through its string form. A null time
                            // empties the picker.
                            dti_medicineTime.ValueObject = ToolManager.ConvertToDateTime(dataModel.MedicationTime.ToString());
                        }
                        else
                        {
                            dti_medicineTime.ValueObject = null;
                        }


                        string fev1QL;
                        string fvcQL;
                        string fev1QL_after;
                        string fvcQL_after;
                        // Age must be a numeric string, since int.Parse throws otherwise. Type-1
                        // grades come from the FVC item. Other types take grades from the items
                        // PfmRecordTool picks as before and after medication.
                        if (_sheetType == 1)
                        {
                            // PfmRecordTool picks the type-1 item. If none comes back,
                            // GetQualityLevel returns empty grades and both labels blank.
                            InspectionSheetAPIModel.InspectionItemAPIModel itemAPIModel = PfmRecordTool.GetLungInspectionItem(inspectionSheet, 1);
                            GetQualityLevel(out fev1QL, out fvcQL, itemAPIModel, int.Parse(inspectionSheet.Age));
                            lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = false;
                            lbl_beforeTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestQuTitle") + ":";
                            UpdateQualityLevel(fev1QL, fvcQL, true);
                        }
                        else
                        {
                            lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = true;
                            lbl_beforeTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormBeforeQuTitle") + ":";
                            // The before and after sides are graded separately. A missing after
                            // item blanks only the after labels, and the before grades stay.
                            InspectionSheetAPIModel.InspectionItemAPIModel itemAPIModel = PfmRecordTool.GetBeforeInspectionItemAPIModel(inspectionSheet);
                            GetQualityLevel(out fev1QL, out fvcQL, itemAPIModel, int.Parse(inspectionSheet.Age));
                            UpdateQualityLevel(fev1QL, fvcQL, true);

                            // Uses the same age as the before side: the sheet's stored Age, parsed
                            // as an int.
                            InspectionSheetAPIModel.InspectionItemAPIModel itemAPIModel_after = PfmRecordTool.GetAfterInspectionItemAPIModel(inspectionSheet);
                            GetQualityLevel(out fev1QL_after, out fvcQL_after, itemAPIModel_after, int.Parse(inspectionSheet.Age));
                            UpdateQualityLevel(fev1QL_after, fvcQL_after, false);
                        }
                    }
                }
                else
                {
                    // With the new-test text, inspectionButton_Click skips the menu and calls
                    // AddInspectionSheet directly.
                    btn_inspection.Text = ResourceCulture.GetString("pulmonaryScreeningFormNewTestTitle");
                    btn_inspection.Image = null;
                    lbl_alertnotins.Visible = true;
                    lbl_inspectionTime.Visible = false;
                    lbl_alertdevice.Visible = false;
                    lbl_currentTitle.Visible = lbl_reference.Visible = btn_changeReference.Visible = false;

                    ClearData();
                    // Reassigning the same patient re-runs the Patient setter, which now sees a
                    // null sheet. It hides the details button, blocks editing and, for a null
                    // patient, shows the no-patient panel.
                    Patient = patient;
                }

                // One 1 s timer per panel, created for the first type-2 sheet and never recreated.
                // It keeps ticking after the sheet is cleared, and SetTestTimeShow then just hides
                // the labels.
                if (_sheetType == 2 && inspectionSheet != null && _timer == null)
                {
                    // Thread-pool timer. Its Elapsed handler posts to mSycContext, so the tick
                    // never touches controls directly.
                    _timer = new System.Timers.Timer();
                    _timer.Interval = 1000;
                    _timer.Elapsed += timer_Elapsed;
                    _timer.Enabled = true;
                  
                }

                SetTestTimeShow();
            }
        }

        /// <summary>
        /// Example: ("A", "123") gives "A:123". An empty number drops the type and shows only the
        /// generic title with a colon.
        /// </summary>
        private string GetIdTypeStr(string numberType, string number)
        {
            string str = "";
            if (!string.IsNullOrEmpty(number))
            {
                str = numberType + ":" + number;
            }
            else
            {
                str = ResourceCulture.GetString("workLedgerFormNumberType2Title") + ":";
            }

            return str;
        }
        
        /// <summary>
        /// Null until the first type-2 sheet loads. The InspectionSheet setter is the only place
        /// that creates it.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// System.Timers fires on a pool thread, so the label update is posted to the UI context.
        /// </summary>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // e is passed along as the state object, and TimerElapsed ignores it.
            mSycContext.Post(TimerElapsed, e);
        }

        private void TimerElapsed(object state)
        {
            SetTestTimeShow();
        }

        private void TodayButton_Click(object sender, EventArgs e)
        {
            dti_medicineTime.Value = DateTime.Now;
        }


        /// <summary>
        /// Must be constructed on the UI thread, because SynchronizationContext.Current is captured
        /// here and every callback uses it.
        /// </summary>
        public PatientInfoPanel()
        {
            // Must run first, since InitForm and every following line use the designer-created
            // controls.
            InitializeComponent();
            BackColor = CommonColor.BackgroupColorWithMainColor;
            mSycContext = SynchronizationContext.Current;
            // Fixed 202 px height. The device row at Y 165 and the hint row at 140 both fall
            // inside it.
            this.Height = 202;
            InitForm();
            pl_baseInfo.Visible = false;
            pl_notPatient.Visible = true;
            // Both panels are docked to the top and only one is visible at a time, so the visible
            // one fills Y 0 to 135 and the device and grade rows below stay clear of it.
            pl_notPatient.Height = pl_baseInfo.Height = 135;

            // The picker's Today button sets the current time, including hours and minutes.
            dti_medicineTime.MonthCalendar.TodayButton.Click += TodayButton_Click;

            // Stays hidden until the sheet setter or a DeviceChange trigger finds a device that
            // allows live curves.
            btn_curve.Visible = false;


            // The save runs on leaving the picker, not on every value change, so moving through
            // the calendar sends no requests until focus leaves.
            dti_medicineTime.LostFocus += dti_medicineTime_LostFocus;

            // Fills the combo from the client's cached list first, then asks the server for a
            // fresh one. The refresh refills only when nothing is selected.
            List<TemplateAPIModel> contentList = BasicModule.DetectionClient.GetInstance().GetTemplateList();

            // Right after construction nothing is selected yet, so the cached list fills the combo
            // whenever it has entries. An empty cache leaves the combo empty until the server
            // reply arrives.
            if (contentList != null && contentList.Count > 0 && cbb_Diastolic.SelectedIndex < 0)
            {

                ReloadcbbDiastolic(contentList);
            }

            Dictionary<string,object> parames = new Dictionary<string, object>();
            // Same template type 1 as AlertTemplateForm(1) in btn_template_Click.
            parames["type"] = "1";

            // Only success is handled. If the request fails, the combo keeps the cached list or
            // stays empty.
            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = LoadTemplateSuccess;
            BasicModule.DetectionClient.GetInstance().LoadTemplate(parames,lister);
        }

        /// <summary>
        /// Network-thread overload. The one-argument overload runs on the UI thread.
        /// </summary>
        private void LoadTemplateSuccess(object response,Dictionary<string,object> parames)
        {
           // No response data is passed on. The UI-thread overload re-reads the list the client
           // has cached.
           mSycContext.Post(LoadTemplateSuccess,null);
        }

        private void LoadTemplateSuccess(object state)
        {
            // Read again on the UI thread, so it reflects whatever the LoadTemplate reply stored
            // in the client.
            List<TemplateAPIModel> contentList = BasicModule.DetectionClient.GetInstance().GetTemplateList();

            // A selection that already exists is kept instead of rebuilt.
            if (cbb_Diastolic.SelectedIndex < 0 )
            {
                // ReloadcbbDiastolic already reselects from the bronchodilation item. The loop
                // below then picks again from the first item with any medication, and that choice
                // wins.
                ReloadcbbDiastolic(contentList);
                // InspectionItemList must not be null here, because only the sheet is null-checked
                // before Count is read.
                if (inspectionSheet != null  && inspectionSheet.InspectionItemList.Count > 0)
                {

                    string medication = "";

                    // Here the medication is the first non-empty Medication on any item, not only
                    // the bronchodilation item.
                    foreach (InspectionSheetAPIModel.InspectionItemAPIModel apiModel in inspectionSheet.InspectionItemList)
                    {
                        if (!string.IsNullOrEmpty(apiModel.Medication))
                        {
                            medication = apiModel.Medication;
                            break;
                        }
                    }

                    int select = -1;
                    if (contentList != null)
                    {
                        for (int i = 0; i < contentList.Count; i++)
                        {
                            if (contentList[i].Content == medication)
                            {
                                select = i;
                                break;
                            }
                        }
                    }

                    // -1 clears the selection when the medication matches no template.
                    cbb_Diastolic.SelectedIndex = select;
                }
            }
        }


        /// <summary>
        /// Saves the picker's time on the bronchodilation item without waiting for a reply, and an
        /// empty picker stores null. Nothing is saved when there is no such item. The elapsed-time
        /// label is refreshed in every case.
        /// </summary>
        private void dti_medicineTime_LostFocus(object sender, EventArgs e)
        {
            // With no sheet or an empty item list nothing is saved, but the elapsed label is still
            // refreshed, and hidden because there is no sheet data.
            if (inspectionSheet != null && inspectionSheet.InspectionItemList.Count > 0)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel dataModel = null;

                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel apiModel = inspectionSheet.InspectionItemList[i];
                    if (apiModel.Type == 2 && apiModel.MedicationState == 1)
                    {
                        dataModel = apiModel;
                        break;
                    }
                }

                if (dataModel == null) return;

                // ValueObject, not Value, tells whether the picker is empty, since Value always
                // holds some date.
                if (dti_medicineTime.ValueObject == null)
                {
                    dataModel.MedicationTime = null;
                }
                else
                {
                    // Stored as a timestamp through ToolManager, the same form that
                    // SetTestTimeShow turns back into a date.
                    dataModel.MedicationTime = ToolManager.ConvertToTimeStamp(dti_medicineTime.Value);
                }

                // The in-memory item changes before the request, so SetTestTimeShow below already
                // counts from the new time. No reply handler is attached, so a failed save goes
                // unreported.
                BasicModule.DetectionClient.GetInstance().EditInspectionItem(dataModel, new ResponseLister());
            }

            SetTestTimeShow();
        }

        /// <summary>
        /// Shows the time since medication, taken from the first item with MedicationState 1; if
        /// that item's time is null, the labels hide. If after-medication records exist, it shows
        /// the gap to the record PfmRecordTool picks: medicated at 10:00 with a record at 10:15
        /// gives a 15-minute string. If none is picked, it shows nothing. Without such records, an
        /// open sheet (SheetStatus 0) counts live up to now, refreshed by the timer, and a closed
        /// sheet shows nothing.
        /// </summary>
        public void SetTestTimeShow()
        {
            // Covers a null sheet and a missing or empty item list. Both labels hide and the text
            // empties.
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                lbl_medicine.Visible = lbl_medicineTime.Visible = false;
                lbl_medicineTime.Text = "";
                return;
            }

            DateTime? DT;

            DT = null;


            for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel apiModel = inspectionSheet.InspectionItemList[i];
                if (apiModel.MedicationState == 1)
                {
                    if (apiModel.MedicationTime == null)
                    {
                        break;
                    }

                    // MedicationTime goes through its string form into ConvertToDateTime, the same
                    // route the sheet setter uses for the picker.
                    DT = ToolManager.ConvertToDateTime(apiModel.MedicationTime.ToString());
                    break;
                }
            }

            if (DT != null)
            {
                DateTime d1;

                d1 = DT.Value;

                DateTime d2 = DateTime.Now;

                // Fetched before the branch, though it is only read when after-medication records
                // exist.
                FvcPfmRecordAPIModel pfmRecordAPIModel = PfmRecordTool.AfterMedicineSelectedPfmMinTime(inspectionSheet);

                string time = "";
                if (PfmRecordTool.ExistAfterMedicinePfm(inspectionSheet))
                {
                    if (pfmRecordAPIModel != null)
                    {
                        time = PfmRecordTool.GetTimeStr(ToolManager.ConvertToDateTime(pfmRecordAPIModel.Time).Subtract(d1));
                    }
                    else
                    {
                        time = "";
                    }
                }
                else
                {
                    if (inspectionSheet.SheetStatus == 0)
                    {
                        time = PfmRecordTool.GetTimeStr(d2.Subtract(d1));
                    }
                    else
                    {
                        time = "";
                    }
                }

                if (string.IsNullOrEmpty(time))
                {
                    lbl_medicine.Visible = lbl_medicineTime.Visible = false;
                }
                else
                {
                    lbl_medicine.Visible = lbl_medicineTime.Visible = true;
                }

                lbl_medicineTime.Text = time;
            }
            else
            {
                lbl_medicine.Visible = lbl_medicineTime.Visible = false;
                lbl_medicineTime.Text = "";
            }
        }


        /// <summary>
        /// Opens the details dialog with the item types on the sheet. Editing there is allowed only
        /// when _canChange is true.
        /// </summary>
        private void btn_detail_Click(object sender, EventArgs e)
        {
            List<int> list = new List<int>();
            if (inspectionSheet == null || inspectionSheet.InspectionItemList == null || inspectionSheet.InspectionItemList.Count == 0)
            {
                return;
            }

            // Types are copied in list order, duplicates included, so the dialog sees every item
            // on the sheet.
            foreach (InspectionSheetAPIModel.InspectionItemAPIModel apiModel in inspectionSheet.InspectionItemList)
            {
                list.Add(apiModel.Type);
            }

            // This call passes 1 as the last argument and _canChange as the edit flag. The
            // new-sheet dialog passes 0 and true instead.
            AlertInspectionSheetBaseInfoForm form = new AlertInspectionSheetBaseInfoForm(inspectionSheet.Name, ToolManager.GetAge(inspectionSheet.Birth),
                inspectionSheet.Height, inspectionSheet.Weight, _sheetType, inspectionSheet.SheetBasicInfo, _canChange, 1) {
                EditInspectionSheetBaseInfo = EditInspectionSheetBaseInfo,
                TypeList = list
            };
            form.ShowDialog();
        }

        /// <summary>
        /// Callback from the details dialog. Height and weight are stored rounded to one decimal,
        /// away from zero, so 65.25 becomes "65.3". The predicted values use the unrounded inputs.
        /// PredictedPfmRecord must be set, since its Id is reused.
        /// </summary>
        private void EditInspectionSheetBaseInfo(double height, double weidth,
            InspectionSheetAPIModel.SheetBasicInfoAPIModel model)
        {
            if (inspectionSheet != null)
            {
                inspectionSheet.Height = Math.Round(height, 1, MidpointRounding.AwayFromZero).ToString();
                inspectionSheet.Weight = Math.Round(weidth, 1, MidpointRounding.AwayFromZero).ToString();
                // Age here is the sheet's stored Age string, while the setters compute age from
                // Birth through ToolManager.GetAge.
                lbl_name.Text = ResourceCulture.GetString("pulmonaryScreeningFormPatientTitle") + ":" + inspectionSheet.Name + "（" +
                                (inspectionSheet.Sex == "0" ? ResourceCulture.GetString("editPatientFormMaleTitle") : ResourceCulture.GetString("editPatientFormFemaleTitle")) +
                                "，" + inspectionSheet.Age + ResourceCulture.GetString("workLedgerFormSuiTitle") + "，" +
                                inspectionSheet.Height + "cm，" + inspectionSheet.Weight + "kg)";
                
                lbl_idnumber.Text = GetIdTypeStr(model.NumberType, model.HospitalNumber);
                // The algorithm type comes from the existing prediction. 0 falls back to the
                // locally stored type, and no prediction at all uses 1.
                int type = 1;
                if (inspectionSheet != null && inspectionSheet.PredictedPfmRecord != null)
                {
                    type = inspectionSheet.PredictedPfmRecord.AlgorithmType;
                    if (type == 0)
                    {
                        type = LocalFileManagerTool.ReadFvcPredicatePfmType();
                    }
                }
                // Age is measured at the sheet's inspection time, not today.
                PredictedPfmAPIModel pModel =
               PredictedPfmManager.GetInstance()
                    .GetPredicatedPfm(int.Parse(inspectionSheet.Sex),
                        ToolManager.GetMoreAccurateAge(inspectionSheet.Birth,
                            inspectionSheet.InspectionTime), height,
                                       weidth, inspectionSheet.PatientId, type, inspectionSheet.Ethnicity);
                // The new prediction takes over the old record's Id. A sheet without
                // PredictedPfmRecord fails here, after the labels above have already changed.
                pModel.Id = inspectionSheet.PredictedPfmRecord.Id;
                pModel.InspectionSheetId = int.Parse(inspectionSheet.Id);
                inspectionSheet.PredictedPfmRecord = pModel;

                // Both models carry the sheet id parsed as an int, so a non-numeric Id throws
                // before any request is sent.
                model.InspectionSheetId = int.Parse(inspectionSheet.Id);
                // The prediction and base info are saved without waiting. The sheet save below
                // carries the success handler.
                BasicModule.DetectionClient.GetInstance().EditPredicatedPfm(pModel, new ResponseLister());
                BasicModule.DetectionClient.GetInstance().EditSheetBaseInfo(model, new ResponseLister());
                
                // Pushes health info to both device kinds: the sheet for one, the patient for the
                // other.
                PfmRecordTool.SetPf680HealthInfo(inspectionSheet);
                PfmRecordTool.SetPf280HealthInfo(patient);

                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess = EditInspectionSheetHeightAndWeightSuccess;
                
                // Only this request has a success handler, so the height and weight notification
                // depends on the sheet save alone, whatever happens to the two requests above.
                BasicModule.DetectionClient.GetInstance().EditInspectionSheet(inspectionSheet, lister);
            }
        }

        private void EditInspectionSheetHeightAndWeightSuccess(object response,
            Dictionary<string, object> parames)
        {
            mSycContext.Post(EditInspectionSheetHeightAndWeightSuccess, null);
        }

        /// <summary>
        /// Re-reads the sheet the client holds after the save. Height, Weight, Birth and Sex must
        /// parse as numbers.
        /// </summary>
        private void EditInspectionSheetHeightAndWeightSuccess(object state)
        {
            InspectionSheetAPIModel model = BasicModule.DetectionClient.GetInstance().GetInspectionSheetAPIModel();
                                
            // The notification and the delegate both get parsed values: a stored "65.3" becomes
            // 65.3.
            NotificationCenter.GetInstance().AddNotification("EditHeightWeight", double.Parse(model.Height), double.Parse(model.Weight));
            if (EditInspectionSheetHeightAndWeight != null)
            {
                EditInspectionSheetHeightAndWeight(double.Parse(model.Height), double.Parse(model.Weight), long.Parse(model.Birth), int.Parse(model.Sex));
            }
        }

        private void btn_curve_Click(object sender, EventArgs e)
        {
            // A before-medication curve is refused once the sheet is linked to a reference.
            if (inspectionSheet != null && BasicModule.DetectionClient.GetInstance().SyncExistReference(inspectionSheet.Id) && IsBefore)
            {
                new AlertBaseOKForm {NormalNoBtnError = ResourceCulture.GetString("pulmonaryScreeningFormBeforeHasReportTitle")}.ShowDialog();
                return;
            }

            // The form gets the whole sheet plus IsBefore and _currentType unchanged. A null sheet
            // still reaches it, because the reference check above runs only for a non-null sheet.
            AlertInTimeCurveForm form = new AlertInTimeCurveForm(true, inspectionSheet, IsBefore, _currentType);
            form.ShowDialog();
        }

        private void btn_changeReference_Click(object sender, EventArgs e)
        {
            int? source = null;
            // A Source of 0 is passed as no source.
            if (inspectionSheet.Source != 0)
            {
                source = inspectionSheet.Source;
            }

            // The current sheet id is passed and the last argument is null. NoButton_Click passes
            // no sheet id but the apply record's patient id.
            AlertAssociationInspectSheetForm form = new AlertAssociationInspectSheetForm( 
                inspectionSheet.PatientId, inspectionSheet.Id, source, null);
            // Only the edit callback is wired, so this dialog changes the existing reference
            // rather than starting a sheet.
            form.EditReferenceInspectSheet = EditReferenceInspectSheet;
            form.ShowDialog();
        }

        /// <summary>
        /// Stored grades are used only when both the FVC and FEV1 grades are present. Otherwise
        /// both are recomputed for the given age from the selected records (IsSelect 1). A null
        /// item or no records gives empty strings.
        /// </summary>
        private void GetQualityLevel(out string fev1QL, out string fvcQL,
            InspectionSheetAPIModel.InspectionItemAPIModel itemAPIModel, int age)
        {
            if (itemAPIModel == null)
            {
                fev1QL = "";
                fvcQL = "";
                return;
            }
            
            if (itemAPIModel.FvcInspectionResult == null || 
                string.IsNullOrEmpty(itemAPIModel.FvcInspectionResult.FvcQualityLevel) ||
                string.IsNullOrEmpty(itemAPIModel.FvcInspectionResult.Fev1QualityLevel))
            {
                List<FvcPfmRecordAPIModel> fvcPfmPatientList = itemAPIModel.FvcPfmRecordList;
                if (fvcPfmPatientList == null || fvcPfmPatientList.Count == 0)
                {
                    fev1QL = "";
                    fvcQL = "";
                    return;
                }
                List<FvcPfmRecordAPIModel> tempList = new List<FvcPfmRecordAPIModel>();

                // Only records with IsSelect 1 are graded. If none is selected, PfmRecordTool
                // receives an empty list.
                fvcPfmPatientList.ForEach(item =>
                {
                    if (item.IsSelect == 1)
                    {
                        tempList.Add(item);
                    }
                });

                fev1QL = PfmRecordTool.GetFev1QualityLevel(tempList, age);
                fvcQL = PfmRecordTool.GetFvcQualityLevel(tempList, age);
            }
            else
            {
                fvcQL = itemAPIModel.FvcInspectionResult.FvcQualityLevel ?? "";
                fev1QL = itemAPIModel.FvcInspectionResult.Fev1QualityLevel ?? "";
            }
        }

        /// <summary>
        /// Example: fvc "A" gives "FVC-A " plus the localized grade suffix, and an empty grade
        /// blanks its label. The row is reflowed afterwards, because each label's X depends on the
        /// previous label's text width.
        /// </summary>
        public void UpdateQualityLevel(string fev1, string fvc, bool before)
        {
            if (before)
            {
                if (string.IsNullOrEmpty(fvc))
                {
                    lbl_before_fvc.Text = "";
                }
                else
                {
                    lbl_before_fvc.Text = "FVC-" + fvc + " " + ResourceCulture.GetString("pulmonaryScreeningFormJiTitle");
                }

                if (string.IsNullOrEmpty(fev1))
                {
                    lbl_before_fev1.Text = "";
                }
                else
                {
                    lbl_before_fev1.Text = "FEV1-" + fev1 + " " + ResourceCulture.GetString("pulmonaryScreeningFormJiTitle");
                }
            }
            else
            {
                if (string.IsNullOrEmpty(fvc))
                {
                    lbl_after_fvc.Text = "";
                }
                else
                {
                    lbl_after_fvc.Text = "FVC-" + fvc + " " + ResourceCulture.GetString("pulmonaryScreeningFormJiTitle");
                }

                if (string.IsNullOrEmpty(fev1))
                {
                    lbl_after_fev1.Text = "";
                }
                else
                {
                    lbl_after_fev1.Text = "FEV1-" + fev1 + " " + ResourceCulture.GetString("pulmonaryScreeningFormJiTitle");
                }
            }

            ReloadQcLocaltion();
        }

        private void lbl_reference_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets the cursor of the whole panel, not just the label. MouseLeave restores the
            // default.
            Cursor = Cursors.Hand;
        }

        private void lbl_reference_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Dispatches on the button's localized text: the operate text opens a menu, and any other
        /// text starts a new test directly.
        /// </summary>
        private void inspectionButton_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // Compares the text in the current language, so the setter and this check must use the
            // same resource key.
            if (button.Text == ResourceCulture.GetString("qcDataListFormOperateTitle"))
            {
                // A new menu is built on every click, so its items always reflect the current page
                // state and sheet status.
                ContextMenuStrip strip = new ContextMenuStrip();
                strip.Font = ResourceCulture.GetFont(10.5f);
                ToolStripMenuItem item2 = new ToolStripMenuItem();
                item2.AutoSize = true;
                item2.Size = new Size(125, 25);
                item2.Font = ResourceCulture.GetFont(10.5f);
                // The normal page offers a new test. Elsewhere, a finished sheet (SheetStatus not
                // 0) offers cancel. In any other case item2 keeps no text and is left out of the
                // menu.
                if (_screeningEnum == FormGlobalAttributes.ScreeningPageState.ScreeningPageStateNormal)
                {
                    item2.Text = ResourceCulture.GetString("pulmonaryScreeningFormNewTestTitle");
                    item2.Image = Resources.NewTest;
                }
                else if(inspectionSheet != null && inspectionSheet.SheetStatus != 0)
                {
                    item2.Text = ResourceCulture.GetString("pulmonaryScreeningFormDeasReportTitle");
                    item2.Image = Resources.Cancel;
                }

                // Reset to 12 pt after the 10.5 pt above, so this item's text is drawn larger than
                // the other two items.
                item2.ImageScaling = ToolStripItemImageScaling.None;
                item2.Font = ResourceCulture.GetFont(12f);
                item2.Click += (sender2, e2) =>
                {
                    ToolStripMenuItem item = sender2 as ToolStripMenuItem;
                    // Any menu text other than the new-test title means cancel.
                    if (item.Text == ResourceCulture.GetString("pulmonaryScreeningFormNewTestTitle"))
                    {
                        AddInspectionSheet();
                    }
                    else
                    {
                        RemoveReport();
                    }
                };

                ToolStripMenuItem item1 = new ToolStripMenuItem();
                item1.AutoSize = true;
                item1.Size = new Size(125, 25);
                item1.Text = ResourceCulture.GetString("accountInfoFormDeleteTitle");
                item1.Font = ResourceCulture.GetFont(10.5f);
                item1.Image = Resources.DeleteIcon;
                item1.ImageScaling = ToolStripItemImageScaling.None;
                // Delete is offered whenever the menu opens, whatever the page state or sheet
                // status.
                item1.Click += (sender2, e2) =>
                {
                    DeleteReport();
                };

                if (!string.IsNullOrEmpty(item2.Text))
                {
                    strip.Items.Add(item2);
                }

                ToolStripMenuItem item3 = new ToolStripMenuItem("查看问询", null, (sender2, e2) => new AlertPatientInquireForm() { InspectionSheet = inspectionSheet }.ShowDialog());
                item3.Font = ResourceCulture.GetFont(10.5f);
                // Menu order: new test or cancel when present, then the AlertPatientInquireForm
                // item, then delete.
                strip.Items.Add(item3);
                strip.Items.Add(item1);

                // The menu's right edge lines up with the button's right edge, just below the
                // button.
                int width;
                // Example: a button at X 631 and Y 10, 100 px wide and 30 px high, with a 125 px
                // item, shows the menu at (606, 40).
                if (!string.IsNullOrEmpty(item2.Text))
                {
                    width = item2.Size.Width;
                }
                else
                {
                    width = item1.Size.Width;
                }

                strip.Show(this, btn_inspection.Location.X + btn_inspection.Size.Width - width,
                    btn_inspection.Location.Y + btn_inspection.Size.Height);
            }
            else
            {
                AddInspectionSheet();
            }
        }

        /// <summary>
        /// Type 1 with an open sheet (SheetStatus 0): a pending apply record goes ahead at once,
        /// otherwise the user confirms first. Type 2 always asks whether to start fresh or link a
        /// reference sheet.
        /// </summary>
        public void AddInspectionSheet()
        {
            if (inspectionSheet != null && inspectionSheet.SheetStatus == 0 && _sheetType == 1)
            {
                if (PftestApplyRecord != null)
                {
                    // sender and args are unused by OKButton_Click, so passing nulls is fine. The
                    // pending apply record drives the flow.
                    OKButton_Click(null, null);
                }
                else
                {
                    AlertBaseOKForm form = new AlertBaseOKForm();
                    form.NormalError = ResourceCulture.GetString("pulmonaryScreeningFormCurrentUnfinishTitle");
                    form.OKButton.Text = ResourceCulture.GetString("pulmonaryScreeningFormNewTestTitle");
                    // Only the OK button starts the new sheet. Closing the dialog any other way
                    // does nothing further.
                    form.OKButton.Click += OKButton_Click;
                    form.OKButton.BackColor = Color.Red;
                    form.ShowDialog();
                }
            }
            else
            {
                if (_sheetType == 2)
                {
                    // Kept in a field because the type-2 success paths close it later, and those
                    // paths assume it exists.
                    _okCanelForm = new AlertBaseOKCanelForm();
                    _okCanelForm.FormClosed += OkCanelForm_FormClosed;
                    _okCanelForm.NormalError = ResourceCulture.GetString("pulmonaryScreeningFormCanReferTitle");
                    _okCanelForm.LeftButton.Text =ResourceCulture.GetString("pulmonaryScreeningFormNewTestTitle");
                    _okCanelForm.LeftButton.Click += OKButton_Click;
                    _okCanelForm.RightButton.Text = ResourceCulture.GetString("pulmonaryScreeningFormReferTitle");
                    _okCanelForm.RightButton.Click += NoButton_Click;
                    _okCanelForm.ReloadButtonLocationAndSize();
                    _okCanelForm.ShowDialog();
                }
                else
                {
                    // Type 1 without an open sheet, and any type other than 1 or 2, go straight to
                    // the new-sheet flow.
                    OKButton_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Reference choice. The report source follows the configured interface only while an apply
        /// record is pending. Otherwise it stays null and the new sheet takes patient.Source.
        /// </summary>
        private void NoButton_Click(object sender, EventArgs e)
        {
            int? source = null;
            string thirdPatientId = null;
            if (PftestApplyRecord != null)
            {
                string str = "";
                Config appConfig = ConfigManager.Getstance().GetLocalConfigs(out str);
                thirdPatientId = PftestApplyRecord.PatientId;
                if (appConfig != null)
                {
                    // Each supported interface maps to its own report source. Any other interface,
                    // or a missing config, leaves source null.
                    if (appConfig.InterfaceName == InterfaceName.TalmerelYidao)
                    {
                        source = (int) ReportSourceEnum.TalmeRel;
                    }
                    else if (appConfig.InterfaceName == InterfaceName.Jalberio)
                    {
                        source = (int)ReportSourceEnum.JalbeRio;
                    }
                    else if (appConfig.InterfaceName == InterfaceName.Collection)
                    {
                        source = (int) ReportSourceEnum.Collection;
                    }
                    else if (appConfig.InterfaceName == InterfaceName.RallabexYiyuan)
                    {
                        source = (int)ReportSourceEnum.RallaBexYiYuan;
                    }
                }
            }

            // No current sheet id is passed, and FinishReferenceInspectSheet is the wired
            // callback, so the choice there becomes the reference for a new sheet.
            AlertAssociationInspectSheetForm form = new AlertAssociationInspectSheetForm(
                patient.Id, null, source, thirdPatientId);
            form.FinishReferenceInspectSheet = FinishReferenceInspectSheet;
            form.ShowDialog();
        }

        /// <summary>
        /// Callback after the reference changes. It refreshes the reference row and reports the new
        /// id.
        /// </summary>
        private void EditReferenceInspectSheet(InspectionSheetAPIModel inspectSheet)
        {
            // A sheet with no items, or one that PfmRecordTool finds no type-1 item in, changes
            // nothing and raises no callback.
            if (inspectSheet != null && inspectSheet.InspectionItemList.Count > 0)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel apiModel = PfmRecordTool.GetLungInspectionItem(inspectSheet, 1);
                if (apiModel != null)
                {
                    _referenceSheetId = inspectSheet.Id;
                    lbl_currentTitle.Visible = lbl_reference.Visible = btn_changeReference.Visible = true;
                    lbl_reference.Text = inspectSheet.SheetNumber;
                    // Y is fixed at 10 here, while the sheet setter uses lbl_reference's own Y.
                    btn_changeReference.Location = new Point(GetMaxWidth(lbl_reference) + 10, 10);

                    if (EditReferenceInspectSheetCallback != null)
                    {
                        EditReferenceInspectSheetCallback(apiModel.Id.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The chosen item's id becomes referenceItemId on the new sheet, whose only item type is
        /// 2. The choice dialog is closed first.
        /// </summary>
        private void FinishReferenceInspectSheet(InspectionSheetAPIModel inspectSheet,int? source,string thirdPatientId)
        {
            // 完成参比盘检查
            _okCanelForm.Close();
            // Only type 2 is requested, the FvcAndPef value of ProjectType.
            List<int> typeList = new List<int>() {2};

            InspectionSheetAPIModel.InspectionItemAPIModel apiModel = PfmRecordTool.GetLungInspectionItem(inspectSheet, 1);
            if (apiModel != null)
            {
                // Built from the apply record if one is still set. Otherwise it is null and no
                // base info goes into the request.
                InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo = GetSheetBasicInfo(PftestApplyRecord);

                // Empty height and weight strings keep those keys out of the request.
                OpenNewInspectionSheet(apiModel.Id.ToString(), sheetBasicInfo, typeList,"","",source,thirdPatientId);
            }
        }

        /// <summary>
        /// Creates a sheet on the server and blocks on the loading dialog until the posted success
        /// or error handler closes it. Predicted values use the patient's stored height and weight,
        /// so callers update the patient first.
        /// </summary>
        private void OpenNewInspectionSheet(string referenceItemId, 
            InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo,
            List<int> typeList, string height, string weight,int? source,string thirdPatientId)
        {
            // The algorithm type always comes from the local file here. The details edit prefers
            // the existing prediction's type.
            int type = LocalFileManagerTool.ReadFvcPredicatePfmType();
            // Patient Sex, Height and Weight must parse as numbers. Age is measured now, not at an
            // inspection time, since the sheet does not exist yet.
            PredictedPfm pModel = PredictedPfmManager.GetInstance().GetModelPredictedPfm(
                int.Parse(patient.Sex), ToolManager.GetMoreAccurateAge(patient.Birth), double.Parse(patient.Height),
                double.Parse(patient.Weight), patient.Id, type, patient.Ethnicity);

            Dictionary<string,object> parames = new Dictionary<string, object>();
            parames["patientId"] = patient.Id;
            parames["sheetType"] = _sheetType;
            parames["predPfm"] = pModel;

            if (!string.IsNullOrEmpty(referenceItemId))
            {
                parames["referenceItemId"] = referenceItemId;
            }

            if (sheetBasicInfo != null)
            {
                parames["sheetBasicInfo"] = sheetBasicInfo;
            }

            // A null source falls back to the patient's own source.
            if (source != null)
            {
                parames["source"] = source;                
            }
            else
            {
                // Example: with a null source and patient.Source 3, the request carries 3.
                parames["source"] = patient.Source;
            }

            EnvironmentalParameters paraModel = LocalFileManagerTool.ReadEnvParames();
            // With no saved environment data, temperature and pressure are sent empty and the unit
            // as -1.
            parames["temperature"] = (paraModel != null) ? paraModel.Temperature : "";
            parames["atomsUnit"] = (paraModel != null) ? paraModel.PressureUnit : -1;
            string pressionStr = "";
            if (paraModel != null)
            {
                // Unit 0 sends the mmHg reading, and any other unit sends the hPa reading.
                if (paraModel.PressureUnit == 0)
                {
                    pressionStr = paraModel.MmHg;
                }
                else
                {
                    pressionStr = paraModel.Hpa;
                }
            }

            if (!string.IsNullOrEmpty(height))
            {
                parames["Height"] = height;
            }

            if (!string.IsNullOrEmpty(weight))
            {
                parames["Weight"] = weight;
            }

            parames["atmos"] = pressionStr;
            parames["types"] = typeList;
            // The institution comes from the client-wide global attributes, so every sheet created
            // here is tagged with it.
            parames["institution"] = BasicModule.GlobalAttributes.Institution;

            if (!string.IsNullOrEmpty(thirdPatientId))
            {
                parames["thirdPatientId"] = thirdPatientId;
            }

            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = EditInspectionSheetSuccess;
            lister.ResponseError = EditInspectionSheetError;
            lister.ResponseFail = EditInspectionSheetFail;
            BasicModule.DetectionClient.GetInstance().AddInspectionSheet(parames, lister);
            // The request is sent before the dialog opens. A reply that arrives first is queued
            // and handled by ShowDialog's message loop, which then closes the dialog.
            LoadingForm.ShowDialog();
        }

        /// <summary>
        /// Starts a new sheet. Patients with Source 2 return here without any message. Without an
        /// apply record, the dialog opens with the patient's height and weight. With one, the item
        /// code must be set, and height and weight must parse wherever they are used directly.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            string height = "";
            string weight = "";
            if (patient.Source == 2)
            {
                return;
            }

            // Base info is built before PftestApplyRecord is cleared further down, so it still
            // reflects the apply record.
            InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo = GetSheetBasicInfo(PftestApplyRecord);
            int? itemCode = null;
            int? source = null;
            bool ignoreInputHeightWeight = false;
            string thirdPatientId = null;

            if (PftestApplyRecord != null)
            {
                itemCode = PftestApplyRecord.InspectionItemCode;
                thirdPatientId = PftestApplyRecord.PatientId;

                string configPath;
                Config appConfig = ConfigManager.Getstance().GetLocalConfigs(out configPath);

                if (appConfig != null)
                {
                    if (appConfig.InterfaceName == InterfaceName.TalmerelYidao)
                    {
                        source = (int)ReportSourceEnum.TalmeRel;
                    }
                    else if (appConfig.InterfaceName == InterfaceName.Jalberio)
                    {
                        source = (int)ReportSourceEnum.JalbeRio;
                    }
                    else if (appConfig.InterfaceName == InterfaceName.Collection)
                    {
                        source = (int) ReportSourceEnum.Collection;
                    }
                    else if (appConfig.InterfaceName == InterfaceName.RallabexYiyuan)
                    {
                        source = (int)ReportSourceEnum.RallaBexYiYuan;
                    }

                    // With no input settings, ignoreInputHeightWeight stays false and the apply
                    // record's height and weight are used directly.
                    if (appConfig.InputInterface != null)
                    {
                        ignoreInputHeightWeight = appConfig.InputInterface.IgnoreInputHeightWeight;
                    }
                }

                // When IgnoreInputHeightWeight is false, the apply record's height and weight are
                // used as they are and no dialog is shown.
                if (!ignoreInputHeightWeight)
                {
                    // itemCode comes from the apply record and must be set, since .Value throws on
                    // null.
                    List<int> typeList = GetTypeList(itemCode.Value);
                    // Both strings must parse as doubles, so an empty height or weight in the
                    // apply record throws on this path.
                    AddInspectionSheetBaseInfo(double.Parse(PftestApplyRecord.Height), double.Parse(PftestApplyRecord.Weight), 
                        sheetBasicInfo, typeList, source, thirdPatientId);
                    // Cleared so the next new test does not reuse this request.
                    PftestApplyRecord = null;
                    if (InspectionSheetBaseInfoFormClosedLister != null)
                    {
                        InspectionSheetBaseInfoFormClosedLister();
                    }

                    return;
                }
                else
                {
                    height = PftestApplyRecord.Height;
                    weight = PftestApplyRecord.Weight;

                    // appConfig is non-null here, since ignoreInputHeightWeight can be true only
                    // when the config loaded.
                    if (appConfig.InterfaceName == InterfaceName.RallabexYiyuan)
                    {
                        // Only the RallabexYiyuan interface skips the dialog here, and only when
                        // both values are present. Otherwise the dialog below opens prefilled.
                        if (!string.IsNullOrEmpty(PftestApplyRecord.Height) && !string.IsNullOrEmpty(PftestApplyRecord.Weight))
                        {
                            List<int> typeList = GetTypeList(itemCode.Value);
                            AddInspectionSheetBaseInfo(double.Parse(PftestApplyRecord.Height), double.Parse(PftestApplyRecord.Weight), 
                                sheetBasicInfo, typeList, source, thirdPatientId);
                            PftestApplyRecord = null;
                            if (InspectionSheetBaseInfoFormClosedLister != null)
                            {
                                InspectionSheetBaseInfoFormClosedLister();
                            }

                            return;
                        }
                    }

                    // The dialog is prefilled with the apply record's values, which may be empty.
                    AlertInspectionSheetBaseInfoForm(height, weight, sheetBasicInfo, thirdPatientId, itemCode, source);
                }
            }
            else
            {
                // Without an apply record the patient's stored values prefill the dialog, and no
                // item code, source or third-party id is passed.
                height = patient.Height;
                weight = patient.Weight;

                
                AlertInspectionSheetBaseInfoForm(height, weight, sheetBasicInfo, thirdPatientId, itemCode, source);
            }
        }

        /// <summary>
        /// Maps the apply item code's flags to sheet item types: FVC to 1, MVV to 3, VC to 4. A
        /// code with FVC and VC set yields [1, 4]. Type 2 is never produced here.
        /// </summary>
        private List<int> GetTypeList(int code)
        {
            // A numeric string parses even when it matches no named flag, so unknown bits add no
            // types. A code of 0 yields an empty list.
            var t = (InspectionItemEnum) Enum.Parse(typeof(InspectionItemEnum),code.ToString());
            List<int> typeList = new List<int>();
            if (t.HasFlag(InspectionItemEnum.FVC))
            {
                typeList.Add(1);
            }

            if (t.HasFlag(InspectionItemEnum.MVV))
            {
                typeList.Add(3);
            }

            if (t.HasFlag(InspectionItemEnum.VC))
            {
                typeList.Add(4);
            }

            return typeList;
        }

        /// <summary>
        /// Runs on the network thread. It closes the loading dialog and continues on the UI thread.
        /// </summary>
        private void UpdatePftestApplyRecordSuccess(object response, Dictionary<string, object> parames)
        {
            // The dialog close is queued before the follow-up is posted, so the next step runs
            // after this request's dialog is gone.
            this.BeginInvoke(new System.Action(() =>
            {
                LoadingForm.Close();
            }));

            mSycContext.Post(UpdatePftestApplyRecordSuccess, parames);
        }

        /// <summary>
        /// Reads the source, typeList and sheetBaseInfo keys that AddInspectionSheetBaseInfo put
        /// into the request.
        /// </summary>
        private void UpdatePftestApplyRecordSuccess(object state)
        {
            Dictionary<string, object> parames = state as Dictionary<string, object>;
            // Unboxes the stored source as a nullable int, so a null source stays null and
            // OpenNewInspectionSheet then uses patient.Source.
            int? source = (int?) parames["source"];
            List<int> typeList = parames["typeList"] as List<int>;
            InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfo =
                parames["sheetBaseInfo"] as InspectionSheetAPIModel.SheetBasicInfoAPIModel;
            string thirdPatientId = null;
            if (PftestApplyRecord != null)
            {
                thirdPatientId = PftestApplyRecord.PatientId;
            }

            if (_sheetType == 1)
            {
                OpenNewInspectionSheet(null, sheetBasicInfo, typeList, patient.Height, patient.Weight, source,thirdPatientId);
            }
            else
            {
                // Type 2 arrived through the choice dialog, which is closed before the sheet is
                // created.
                _okCanelForm.Close();
                OpenNewInspectionSheet(null, sheetBasicInfo, typeList, patient.Height, patient.Weight, source,thirdPatientId);
            }
        }

        private InspectionSheetAPIModel.SheetBasicInfoAPIModel GetSheetBasicInfo(ViewPftestApplyRecord record)
        {
            InspectionSheetAPIModel.SheetBasicInfoAPIModel model = null;
            if (record != null)
            {
                // The base info is built from the apply record through the model's constructor.
                model = new InspectionSheetAPIModel.SheetBasicInfoAPIModel(record);
            }

            return model;
        }

        /// <summary>
        /// Dialog for a brand-new sheet, whose confirm calls AddInspectionSheetBaseInfo. Closing it
        /// in any way clears the pending apply record.
        /// </summary>
        private void AlertInspectionSheetBaseInfoForm(string height, string weight, InspectionSheetAPIModel.SheetBasicInfoAPIModel baseInfo, string thirdPatientId,
            int? itemCode = null,int? source = null)
        {
            AlertInspectionSheetBaseInfoForm form = new AlertInspectionSheetBaseInfoForm(patient.Name, ToolManager.GetAge(patient.Birth),
                height, weight, _sheetType, baseInfo, true, 0);
            form.InspectionItemCode = itemCode;
            form.Source = source;
            form.ThirdPatientId = thirdPatientId;
            form.AddInspectionSheetBaseInfo = AddInspectionSheetBaseInfo;
            form.FormClosed += AlertInspectionSheetBaseInfoForm_FormClosed;
            form.ShowDialog();
        }

        private void AlertInspectionSheetBaseInfoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            PftestApplyRecord = null;
            if (InspectionSheetBaseInfoFormClosedLister != null)
            {
                InspectionSheetBaseInfoFormClosedLister();
            }
        }

        /// <summary>
        /// Runs on every close of the choice dialog, including the Close calls from the type-2
        /// success paths, so the pending apply record never outlives the dialog.
        /// </summary>
        private void OkCanelForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            PftestApplyRecord = null;
            if (InspectionSheetBaseInfoFormClosedLister != null)
            {
                InspectionSheetBaseInfoFormClosedLister();
            }
        }

        /// <summary>
        /// Rounds height and weight to one decimal and stores them on the patient before the sheet
        /// is created; the notification carries the unrounded values. For Jalberio, the apply record
        /// is first marked in progress and the sheet is created on success. Otherwise it is created
        /// immediately.
        /// </summary>
        private void AddInspectionSheetBaseInfo(double height, double weight, InspectionSheetAPIModel.SheetBasicInfoAPIModel model, 
           List<int> typeList, int? source, string thirdPatientId)
        {
           
            patient.Height = Math.Round(height, 1, MidpointRounding.AwayFromZero).ToString();
            patient.Weight = Math.Round(weight, 1, MidpointRounding.AwayFromZero).ToString();

            // Only the patient-based health info is pushed here. SetPf680HealthInfo follows once
            // EditInspectionSheetSuccess has reloaded the new sheet.
            PfmRecordTool.SetPf280HealthInfo(patient);

            NotificationCenter.GetInstance().AddNotification("EditHeightWeight", height, weight);

            string configPath;
            Config appConfig = ConfigManager.Getstance().GetLocalConfigs(out configPath);
            if (appConfig != null && appConfig.InterfaceName == InterfaceName.Jalberio)
            {
                Dictionary<string, object> parames = new Dictionary<string, object>();
                // The apply record is marked in progress, with the Default report result, so no
                // removal is implied.
                parames["ExecuteStatus"] = (int)ExecuteStatus.ExecuteStatusIng;
                parames["NumberType"] = model.NumberType;
                parames["HospitalNumber"] = model.HospitalNumber;
                parames["ApplySheetNumber"] = model.ApplySheetNumber;
                parames["removeReport"] = (int)ReportResult.Default;
                // source, sheetBaseInfo and typeList travel in the request so
                // UpdatePftestApplyRecordSuccess can read them back from the parames it receives.
                parames["source"] = source;
                parames["sheetBaseInfo"] = model;
                parames["typeList"] = typeList;

                ResponseLister lister = new ResponseLister();
                lister.ResponseSuccess = UpdatePftestApplyRecordSuccess;
                lister.ResponseFail = UpdatePftestApplyRecordFail;
                // Errors share the delete error handler, which closes the loading dialog and
                // chooses the message.
                lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                BasicModule.DetectionClient.GetInstance().UpdatePftestApplyRecord(parames,lister);
                LoadingForm.ShowDialog();
            }
            else
            {
                if (_sheetType == 1)
                {
                    OpenNewInspectionSheet(null, model, typeList, patient.Height, patient.Weight, source,thirdPatientId);
                }
                else
                {
                    _okCanelForm.Close();
                    OpenNewInspectionSheet(null, model, typeList, patient.Height, patient.Weight, source,thirdPatientId);
                }
            }
        }

        /// <summary>
        /// Error and fail both end in EditInspectionSheetError(object): with an error code, or with
        /// null for a generic failure.
        /// </summary>
        private void EditInspectionSheetError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(EditInspectionSheetError, errorCode);
        }

        private void EditInspectionSheetFail(Dictionary<string, object> parames)
        {
            mSycContext.Post(EditInspectionSheetError, null);
        }

        private void EditInspectionSheetError(object state)
        {
            // The loading dialog is closed first, so the error dialog does not open on top of it.
            LoadingForm.Close();
            if (state == null)
            {
                AlertErrorForm();
            }
            else
            {
                AlertErrorForm(state, true);
            }
        }

        public void EditInspectionSheetSuccess(object response,
            Dictionary<string, object> parames)
        {
            mSycContext.Post(EditInspectionSheetSuccess,null);
        }

        /// <summary>
        /// Reloads the patient's current sheet and assigns it, which refreshes the whole panel
        /// before listeners hear of it.
        /// </summary>
        private void EditInspectionSheetSuccess(object state)
        {
            LoadingForm.Close();
            // Fetched fresh for the patient instead of taken from the response, so the panel gets
            // the client's current record.
            InspectionSheetAPIModel model = BasicModule.DetectionClient.GetInstance().GetCurrentInvestigationRecordAPIModel(patient.Id);
            InspectionSheet = model;
            // Health info for the sheet-based device is pushed after the panel has taken the new
            // sheet.
            PfmRecordTool.SetPf680HealthInfo(model);
            if (EditInspectionSheet != null)
            {
                EditInspectionSheet(model);
            }
        }

        /// <summary>
        /// Null means a generic failure. With isCode, state is a server error code; otherwise state
        /// is plain message text.
        /// </summary>
        private void AlertErrorForm(object state = null, bool isCode = false)
        {
            if (state == null)
            {
                new AlertBaseOKForm {ResponseFail = true}.ShowDialog();
                return;
            }
            else
            {
                if (isCode)
                {
                    new AlertBaseOKForm {ResponseError = state.ToString()}.ShowDialog();
                    return;
                }

                new AlertBaseOKForm {NormalNoBtnError = state.ToString()}.ShowDialog();
                return;
            }
        }

        private void pl_baseInfo_Click(object sender, EventArgs e)
        {
            pl_baseInfo.Focus();
        }

        /// <summary>
        /// Saves the chosen template text on the bronchodilation item. Programmatic SelectedIndex
        /// changes land here too, so on an open sheet they also write back, and -1 stores an empty
        /// string. Apply statuses 1 and 2 and finished sheets are skipped.
        /// </summary>
        private void cbb_Diastolic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inspectionSheet != null && inspectionSheet.InspectionItemList.Count > 0)
            {
                if (inspectionSheet.ApplyStatus == 1  || inspectionSheet.ApplyStatus == 2 
                    || inspectionSheet.SheetStatus != 0)
                {
                    return;
                }
                InspectionSheetAPIModel.InspectionItemAPIModel dataModel = null;

                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel apiModel = inspectionSheet.InspectionItemList[i];
                    if (apiModel.Type == 2 && apiModel.MedicationState == 1)
                    {
                        apiModel.Medication = cbb_Diastolic.SelectedItem == null
                            ? ""
                            : cbb_Diastolic.SelectedItem.ToString();
                        dataModel = apiModel;
                        inspectionSheet.InspectionItemList[i] = apiModel;
                        break;
                    }
                }

                if (dataModel == null) return;
                // No reply handler is attached. A failed save leaves the local medication text
                // changed with no message.
                BasicModule.DetectionClient.GetInstance().EditInspectionItem(dataModel,
                    new ResponseLister());
            }
        }

        private void cbb_Diastolic_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void cbb_Diastolic_TextChanged(object sender, EventArgs e)
        {
        }

        #region 图片查看说明按钮点击事件

        private void pb_question_Click(object sender, EventArgs e)
        {
           // Modal help form opened from the icon next to the grade row.
           AlertRepeatDetailForm alertRepeatDetailForm = new AlertRepeatDetailForm();
            alertRepeatDetailForm.ShowDialog();
        }

        #endregion

        private void btn_delete_Click(object sender, EventArgs e)
        {
            DeleteReport();
        }

        /// <summary>
        /// Asks for confirmation. The delete runs from the OK button.
        /// </summary>
        private void DeleteReport()
        {
            AlertBaseOKForm form = new AlertBaseOKForm();
            form.NormalError = ResourceCulture.GetString("pulmonaryScreeningFormAlert4Title");
            form.OKButton.Click += delteBtn_Click;
            form.OKButton.Text = ResourceCulture.GetString("pulmonaryScreeningFormSureDeleteTitle");
            form.OKButton.BackColor = Color.Red;
            form.ShowDialog();
        }


        /// <summary>
        /// Delete. Without cancel permission, or for a sheet that did not come from a hospital
        /// interface, only the local record is deleted. Otherwise the hospital side is told first
        /// and the deletion follows on success. Interface-specific handling runs only when the
        /// configured interface matches the sheet's source.
        /// </summary>
        private void delteBtn_Click(object sender, EventArgs e)
        {
            if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.OperateCancel))
            {
                // Only these four sources come from a hospital interface. Any other source takes
                // the local-only delete at the end.
                if (inspectionSheet.Source == (int) ReportSourceEnum.RallaBexYiYuan ||
                    inspectionSheet.Source == (int) ReportSourceEnum.JalbeRio ||
                    inspectionSheet.Source == (int) ReportSourceEnum.TalmeRel || 
                    inspectionSheet.Source == (int) ReportSourceEnum.Collection)
                {
                    string xmlPath;
                    Config appConfig = ConfigManager.Getstance().GetLocalConfigs(out xmlPath);
                    if (appConfig != null)
                    {
                        Output output = appConfig.OutputInterface;
                        if (output == null)
                        {
                            AlertErrorForm("xml配置文件不完整");
                            return;
                        }

                        // A finished Rallabex sheet first has its result tables removed when the
                        // output includes them.
                        if (appConfig.InterfaceName == InterfaceName.RallabexYiyuan && inspectionSheet.SheetStatus != 0 &&
                            inspectionSheet.Source == (int) ReportSourceEnum.RallaBexYiYuan)
                        {
                            // With OptimumTable set, the result tables are removed first and
                            // DeleteOptimumAndMeasuredTableSuccess then starts the local delete.
                            if (output.ReportTypeEnum.HasFlag(ReportType.OptimumTable))
                            {
                                ResponseLister lister = new ResponseLister();
                                lister.ResponseSuccess = DeleteOptimumAndMeasuredTableSuccess;
                                lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                                BasicModule.DetectionClient.GetInstance().DeleteOptimumAndMeasuredTable(inspectionSheet, lister);
                                // The dialog opens after the request is sent. The error handler,
                                // or the local delete's handlers, close it.
                                LoadingForm.ShowDialog();
                            }
                            else
                            {
                                DeleteInvestigationRecord();
                                LoadingForm.ShowDialog();
                            }
                        }
                        else if (appConfig.InterfaceName == InterfaceName.Jalberio &&
                                 inspectionSheet.Source == (int) ReportSourceEnum.JalbeRio)
                        {
                            if (appConfig.InputInterface == null)
                            {
                                AlertErrorForm("xml配置文件不完整");
                                return;
                            }

                            Dictionary<string, object> parames = new Dictionary<string, object>();
                            // Delete marks the Jalberio request done with result Canceled. The
                            // cancel path marks it in progress instead.
                            parames["ExecuteStatus"] = (int)ExecuteStatus.ExecuteStatusDone;
                            // SheetBasicInfo must be set for interface-sourced sheets. Its three
                            // numbers identify the request on the hospital side.
                            parames["NumberType"] = inspectionSheet.SheetBasicInfo.NumberType;
                            parames["HospitalNumber"] = inspectionSheet.SheetBasicInfo.HospitalNumber;
                            parames["ApplySheetNumber"] = inspectionSheet.SheetBasicInfo.ApplySheetNumber;
                            parames["removeReport"]= (int) ReportResult.Canceled;

                            ResponseLister lister = new ResponseLister();
                            lister.ResponseSuccess = DeleteOptimumAndMeasuredTableSuccess;
                            lister.ResponseFail = UpdatePftestApplyRecordFail;
                            lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                            BasicModule.DetectionClient.GetInstance().UpdatePftestApplyRecord(parames,lister);
                            LoadingForm.ShowDialog();
                        }
                        else if ((appConfig.InterfaceName == InterfaceName.TalmerelYidao &&
                                  inspectionSheet.Source == (int) ReportSourceEnum.TalmeRel)
                                 || (appConfig.InterfaceName == InterfaceName.Collection &&
                                     inspectionSheet.Source == (int) ReportSourceEnum.Collection))
                        {
                            // Talmerel and Collection are notified only for finished sheets. Open
                            // sheets are deleted directly.
                            if (inspectionSheet.SheetStatus != 0)
                            {
                                Dictionary<string, object> parames = new Dictionary<string, object>();
                                // The apply sheet number alone identifies the report for this
                                // request.
                                parames["applySheetId"] = inspectionSheet.SheetBasicInfo.ApplySheetNumber;
                                parames["removeReport"] = (int)ReportResult.Canceled;

                                ResponseLister lister = new ResponseLister();
                                lister.ResponseSuccess = DeleteOptimumAndMeasuredTableSuccess;
                                lister.ResponseFail = UpdatePftestApplyRecordFail;
                                lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                                BasicModule.DetectionClient.GetInstance().CancelThirdReport(parames,lister);
                                LoadingForm.ShowDialog();
                            }
                            else
                            {
                                DeleteInvestigationRecord();
                                LoadingForm.ShowDialog();
                            }
                        }
                        else
                        {
                            DeleteInvestigationRecord();
                            LoadingForm.ShowDialog();
                        }
                    }
                    else
                    {
                        // With no config loaded, the out path text is shown as the error.
                        AlertErrorForm(xmlPath);
                    }
                }
                else
                {
                    DeleteInvestigationRecord();
                    LoadingForm.ShowDialog();
                }
            }
            else
            {
                DeleteInvestigationRecord();
                LoadingForm.ShowDialog();
            }
        }


        private void DeleteOptimumAndMeasuredTableError(string errorCode, string errorMg,
            Dictionary<string, object> parames)
        {
            mSycContext.Post(DeleteOptimumAndMeasuredTableError, errorCode);
        }

        /// <summary>
        /// state is null, an error code string, or a dictionary from UpdatePftestApplyRecordFail
        /// that wraps the request under "parames". A failed cancel-type request gets a fixed
        /// message about the deletion interface. An archived report shows its code, and other codes
        /// show the client's last query error message.
        /// </summary>
        private void DeleteOptimumAndMeasuredTableError(object state)
        {
            LoadingForm.Close();

            // A dictionary that has a "data" key skips this branch and is compared as a string
            // below.
            if (state == null ||
                (state is Dictionary<string, object> && !((Dictionary<string, object>) state).Keys.Contains("data")))
            {
                if (state is Dictionary<string, object>)
                {
                    var tmp = (Dictionary<string, object>) state;
                    var para = tmp["parames"] as Dictionary<string, object>;
                    if (para.Keys.Contains("removeReport"))
                    {
                        // removeReport was stored as an int, so ToString and int.Parse return the
                        // same number. Canceled gets the fixed message and any other flag the
                        // generic one.
                        int flag = int.Parse(para["removeReport"].ToString());

                        if (flag == (int) ReportResult.Canceled)
                        {
                            AlertErrorForm("报告删除接口失败，请联系信息科");
                            return;
                        }
                        else
                        {
                            AlertErrorForm();
                        }
                    }
                    else
                    {
                        AlertErrorForm();
                    }
                }
                else
                {
                    AlertErrorForm();
                }
            }
            else
            {
                // Codes are compared as strings against StateUtils.ERRCODE_REPORT_ARCHIVE, so a
                // matching code string is shown through the error-code form.
                if (state.ToString() == StateUtils.ERRCODE_REPORT_ARCHIVE.ToString())
                {
                    AlertErrorForm(state, true);
                }
                else
                {
                    // Any other code shows the client's last query error text rather than the code
                    // itself.
                    AlertErrorForm(DetectionClient.GetInstance().GetQueryErrorMg());
                }
            }
        }

        /// <summary>
        /// Called on the client's thread, not posted, and starts the local deletion from there.
        /// </summary>
        private void DeleteOptimumAndMeasuredTableSuccess(object response, Dictionary<string, object> parame)
        {
            DeleteInvestigationRecord();
        }

        /// <summary>
        /// Report files are deleted before the server request, so they are gone even if the request
        /// fails.
        /// </summary>
        private void DeleteInvestigationRecord()
        {
            DeleteExccelAndJpgAndPdf();

            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = DeleteInvestigationRecordSuccess;
            lister.ResponseError = DiscardInvestigationRecordError;
            lister.ResponseFail = DiscardInvestigationRecordFail;

            Dictionary<string, object> parames = new Dictionary<string, object>();
            // Only the sheet id is sent. DiscardInvestigationRecord also sends recomputed
            // predicted values.
            parames["inspectionSheetId"] = inspectionSheet.Id;
            DetectionClient.GetInstance().DeleteInvestigationRecord(parames,lister);
        }

        private void DeleteInvestigationRecordSuccess(object response,
            Dictionary<string, object> parames)
        {
            mSycContext.Post(DeleteInvestigationRecordSuccess, null);
        }

        /// <summary>
        /// Triggers a data sync for roles allowed to merge databases, then notifies the owner.
        /// </summary>
        private void DeleteInvestigationRecordSuccess(object state)
        {
            // Close is skipped when the dialog is not showing.
            if (LoadingForm.Visible)
            {
                LoadingForm.Close();
            }

            if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.OperateMergeDatabase))
            {
                DataSync.Repository.RepositoryContainer.SyncNow();
            }

            if (DeleteInspection != null)
            {
                DeleteInspection();
            }
        }

        private void btn_removeReport_Click(object sender, EventArgs e)
        {
            RemoveReport();
        }

        private void RemoveReport()
        {               
            AlertBaseOKForm form = new AlertBaseOKForm();
            form.NormalError = ResourceCulture.GetString("pulmonaryScreeningFormAlert5Title");
            form.OKButton.Click += removeReportBtn_Click;
            form.OKButton.Text = ResourceCulture.GetString("pulmonaryScreeningFormSureDeasTitle");
            form.OKButton.BackColor = Color.Red;
            form.ShowDialog();
        }

        private void lbl_reference_Click(object sender, EventArgs e)
        {
            Label label = sender as Label;
            string referenceNum = label.Text;
            // The report opens by the stored sheet id. The label's text is only the visible link.
            AlertHtmlReportForm form = new AlertHtmlReportForm(_referenceSheetId);
            form.ShowDialog();
        }

        /// <summary>
        /// Builds basePath + NumberType-HospitalNumber-Name-itemName-yyyyMMddHHmmss + suffix, using
        /// the first item's name and the report time. Nothing is inserted after basePath, so
        /// basePath needs its own trailing separator. A null sheet or null base info gives "".
        /// </summary>
        private string GetFileName(string basePath, InspectionSheetAPIModel inspectionSheet, string fileSuffix)
        {
            if (inspectionSheet == null)
            {
                return "";
            }

            InspectionSheetAPIModel.SheetBasicInfoAPIModel sheetBasicInfoModel = inspectionSheet.SheetBasicInfo;
            if (sheetBasicInfoModel == null || inspectionSheet.InspectionItemList == null)
            {
                return "";
            }

            string mode = "";

            // Both branches take the first item's name whatever its type, and the loop always
            // stops after one pass.
            for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel apiModel = inspectionSheet.InspectionItemList[i];
                if (apiModel.Type == 2)
                {
                    mode = apiModel.Name;
                }
                else
                {
                    mode = apiModel.Name;
                }

                break;
            }

            // this.inspectionSheet supplies the time, not the parameter. The callers shown pass
            // that same field.
            DateTime dt = ToolManager.ConvertToDateTime(this.inspectionSheet.ReportTime);
            string date = dt.ToString("yyyyMMddHHmmss");
            // Example: basePath "D:\R\", NumberType "A", number "123", name "N" and item "FVC"
            // give "D:\R\A-123-N-FVC-" plus the 14-digit time and the suffix.
            string fileName = basePath + sheetBasicInfoModel.NumberType + "-" + sheetBasicInfoModel.HospitalNumber + "-" + inspectionSheet.Name +
                              "-" + mode + "-" + date + fileSuffix;
            return fileName;
        }

        /// <summary>
        /// Accepts an optional drive prefix and rejects / : * ? " &lt; &gt; | and commas elsewhere.
        /// The drive before the first colon must exist. The folder is created when it is missing.
        /// </summary>
        private bool JudgeBasePath(string basePath)
        {
            // Backslashes are allowed, so "C:\Reports\" passes, while "C:/Reports" fails on the
            // slash and "C:\a:b" fails on the second colon.
            Regex reg = new Regex(@"^([a-zA-Z]:\\)?[^\/\:\*\?\""\<\>\|\,]*$");

            Match match = reg.Match(basePath);
            if (!match.Success)
            {
                return false;
            }

            // The part before the first colon is taken as the drive. A path with no colon, such as
            // "Reports", becomes "Reports:", which does not exist, so it is rejected. An empty
            // path also fails here.
            string drivePath = basePath.Split(':')[0];
            if (!Directory.Exists(drivePath + ":"))
            {
                return false;
            }

            if (!Directory.Exists(basePath))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(basePath);
            }

            return true;
        }

        /// <summary>
        /// 删除图片和表格
        /// </summary>
        private void DeleteExccelAndJpgAndPdf()
        {
            string configPath;
            Config appConfig = ConfigManager.Getstance().GetLocalConfigs(out configPath);
            string aclName = GlobalAttributes.RoleStr;
            // The Excel file is deleted only for type-2 sheets and for roles allowed to make Excel
            // reports.
            if (ToolManager.CanOperate(GlobalAttributes.RoleStr,ToolManager.RoleOperate.OperateGenerateExcelReport) 
               && inspectionSheet.SheetType == 2 )
            {
                string basePath = "";
                if (appConfig != null)
                {
                    // With a config loaded, only the Excel interface with a save path and a
                    // filename format is accepted. Otherwise an error shows and the image and PDF
                    // steps below are skipped too.
                    if (appConfig.InterfaceName != InterfaceName.Excel || appConfig.OutputInterface == null ||
                        string.IsNullOrEmpty(appConfig.OutputInterface.ReportSavePath) || 
                        string.IsNullOrEmpty(appConfig.OutputInterface.ReportFilenameFormat))
                    {
                        AlertErrorForm("本地配置文件错误");
                        return;
                    }

                    basePath = appConfig.OutputInterface.ReportSavePath;
                }
                else
                {
                    // With no config, files are looked for in the Src folder under
                    // PfmRecordTool.DataBasePath.
                    basePath = PfmRecordTool.DataBasePath + "Src\\";
                }

                // This name comes from CommonManager.GetFilePath, not from GetFileName below.
                string fwcFileName = BasicModule.CommonManager.GetInstance().GetFilePath(basePath, inspectionSheet, ".xls");
                if (System.IO.File.Exists(fwcFileName))
                {
                    System.IO.File.Delete(fwcFileName);
                }
            }

            // Both the JPG and the PDF permission are needed to go on. Missing either skips all
            // interface file deletes.
            if (!ToolManager.CanOperate(aclName, ToolManager.RoleOperate.OperateGenerateJpgReport)
                || !ToolManager.CanOperate(aclName, ToolManager.RoleOperate.OperateGeneratePdfReport))
            {
                return;
            }

            // The interface files are removed only when the config loaded and its out path text
            // came back empty.
            if (string.IsNullOrEmpty(configPath) && appConfig != null)
            {
                if (appConfig.InterfaceName == InterfaceName.RallabexYiyuan
                    || appConfig.InterfaceName == InterfaceName.Jalberio
                    || appConfig.InterfaceName == InterfaceName.TalmerelYidao
                || appConfig.InterfaceName == InterfaceName.Collection)
                {
                    Output output = appConfig.OutputInterface;
                    if (output == null)
                    {
                        return;
                    }

                    string path = output.ReportSavePath;
                    // JudgeBasePath may create the folder before any file is checked.
                    if (JudgeBasePath(path))
                    {
                        if (inspectionSheet != null && inspectionSheet.SheetBasicInfo != null)
                        {
                            InspectionSheetAPIModel.SheetBasicInfoAPIModel model = inspectionSheet.SheetBasicInfo;
                            // Every part of the file name must be present, otherwise nothing is
                            // deleted.
                            if (!string.IsNullOrEmpty(model.HospitalNumber)
                                && !string.IsNullOrEmpty(model.NumberType)
                                && !string.IsNullOrEmpty(inspectionSheet.Name)
                                && inspectionSheet.InspectionItemList.Count > 0
                                && !string.IsNullOrEmpty(inspectionSheet.ReportTime))
                            {
                                string jpgPath = GetFileName(path, inspectionSheet, ".jpg");
                                string fwcFileName = GetFileName(path, inspectionSheet, ".xls");
                                string pdfPath = GetFileName(path, inspectionSheet, ".pdf");
                                // Deletes run PDF, JPG, then XLS. The first that throws stops the
                                // rest and shows its message.
                                try
                                {
                                    if (File.Exists(pdfPath))
                                    {
                                        File.Delete(pdfPath);
                                    }

                                    if (File.Exists(jpgPath))
                                    {
                                        File.Delete(jpgPath);
                                    }

                                    if (File.Exists(fwcFileName))
                                    {
                                        File.Delete(fwcFileName);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    AlertErrorForm(exception.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancel. Same routing as delete, but it ends in DiscardInvestigationRecord. Talmerel and
        /// Collection sheets notify the hospital side whatever their status.
        /// </summary>
        private void removeReportBtn_Click(object sender, EventArgs e)
        {
            if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.OperateCancel))
            {
                if (inspectionSheet.Source == (int) ReportSourceEnum.RallaBexYiYuan ||
                    inspectionSheet.Source == (int) ReportSourceEnum.JalbeRio ||
                    inspectionSheet.Source == (int) ReportSourceEnum.TalmeRel
                    || inspectionSheet.Source == (int) ReportSourceEnum.Collection)
                {
                    string path;
                    Config appConfig = ConfigManager.Getstance().GetLocalConfigs(out path);

                    if (appConfig != null)
                    {
                        if (appConfig.InterfaceName == InterfaceName.RallabexYiyuan &&
                            inspectionSheet.Source == (int) ReportSourceEnum.RallaBexYiYuan)
                        {
                            Output output = appConfig.OutputInterface;
                            if (output == null)
                            {
                                AlertErrorForm("xml配置文件不完整");
                                return;
                            }

                            // Same OptimumTable rule as delete, but a success here discards the
                            // report instead of deleting the sheet.
                            if (output.ReportTypeEnum.HasFlag(ReportType.OptimumTable))
                            {
                                ResponseLister lister = new ResponseLister();
                                lister.ResponseSuccess = ThirdPartyCancelSuccessThenDiscard;
                                lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                                BasicModule.DetectionClient.GetInstance().DeleteOptimumAndMeasuredTable(inspectionSheet, lister);
                                LoadingForm.ShowDialog();
                            }
                            else
                            {
                                DiscardInvestigationRecord();
                                LoadingForm.ShowDialog();
                            }
                        }
                        else if (appConfig.InterfaceName == InterfaceName.Jalberio &&
                                 inspectionSheet.Source == (int) ReportSourceEnum.JalbeRio)
                        {
                            if (appConfig.InputInterface == null)
                            {
                                AlertErrorForm("xml配置文件不完整");
                                return;
                            }

                            Dictionary<string, object> parames = new Dictionary<string, object>();
                            // Cancel leaves the Jalberio request in progress with result Canceled.
                            parames["ExecuteStatus"] = (int)ExecuteStatus.ExecuteStatusIng;
                            parames["NumberType"] = inspectionSheet.SheetBasicInfo.NumberType;
                            parames["HospitalNumber"] = inspectionSheet.SheetBasicInfo.HospitalNumber;
                            parames["ApplySheetNumber"] = inspectionSheet.SheetBasicInfo.ApplySheetNumber;
                            parames["removeReport"] = (int)ReportResult.Canceled;

                            ResponseLister lister = new ResponseLister();
                            lister.ResponseSuccess = ThirdPartyCancelSuccessThenDiscard;
                            lister.ResponseFail = UpdatePftestApplyRecordFail;
                            lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                            BasicModule.DetectionClient.GetInstance().UpdatePftestApplyRecord(parames,lister);
                            LoadingForm.ShowDialog();
                        }
                        else if((appConfig.InterfaceName == InterfaceName.TalmerelYidao &&
                                 inspectionSheet.Source == (int) ReportSourceEnum.TalmeRel) ||
                                (appConfig.InterfaceName == InterfaceName.Collection &&
                                 inspectionSheet.Source == (int) ReportSourceEnum.Collection))
                        {
                            Dictionary<string, object> parames = new Dictionary<string, object>();
                            parames["applySheetId"] = inspectionSheet.SheetBasicInfo.ApplySheetNumber;
                            parames["removeReport"] = (int)ReportResult.Canceled;

                            ResponseLister lister = new ResponseLister();
                            lister.ResponseSuccess = ThirdPartyCancelSuccessThenDiscard;
                            lister.ResponseFail = UpdatePftestApplyRecordFail;
                            lister.ResponseError = DeleteOptimumAndMeasuredTableError;
                            BasicModule.DetectionClient.GetInstance().CancelThirdReport(parames,lister);
                            LoadingForm.ShowDialog();
                        }
                        else
                        {
                            DiscardInvestigationRecord();
                            LoadingForm.ShowDialog();
                        }
                    }
                    else
                    {
                        AlertErrorForm(path);
                    }
                }
                else
                {
                    DiscardInvestigationRecord();
                    LoadingForm.ShowDialog();
                }
            }
            else
            {
                DiscardInvestigationRecord();
                LoadingForm.ShowDialog();
            }
        }

        /// <summary>
        /// Wraps the request so the shared error handler can tell a fail from an error code and
        /// read its removeReport flag.
        /// </summary>
        private void UpdatePftestApplyRecordFail(Dictionary<string, object> parames)
        {
            // The request is nested under "parames" with no "data" key, which sends it down the
            // removeReport check in DeleteOptimumAndMeasuredTableError.
            Dictionary<string,object> paraForError = new Dictionary<string, object>();
            paraForError["parames"] = parames;

            mSycContext.Post(DeleteOptimumAndMeasuredTableError, paraForError);
        }

        private void ThirdPartyCancelSuccessThenDiscard(object response, Dictionary<string, object> parame)
        {
            // Not posted. The discard starts from the client's callback, as the delete success
            // handler does.
            DiscardInvestigationRecord();
        }

        /// <summary>
        /// Discards the report on the server. It sends predicted values recomputed from the sheet's
        /// own height, weight and inspection-time age, with the locally stored algorithm type.
        /// PredictedPfmRecord must be set.
        /// </summary>
        private void DiscardInvestigationRecord()
        {
            // Report files are removed first, as in DeleteInvestigationRecord.
            DeleteExccelAndJpgAndPdf();

            int type = LocalFileManagerTool.ReadFvcPredicatePfmType();
            // The sheet's Sex, Height, Weight and Id must parse. Age is taken at the sheet's
            // inspection time.
            PredictedPfm pModel = PredictedPfmManager.GetInstance().GetModelPredictedPfm(int.Parse(inspectionSheet.Sex),
                ToolManager.GetMoreAccurateAge(inspectionSheet.Birth,inspectionSheet.InspectionTime), double.Parse(inspectionSheet.Height), 
                                          double.Parse(inspectionSheet.Weight), inspectionSheet.PatientId, type, inspectionSheet.Ethnicity);
            pModel.Id = inspectionSheet.PredictedPfmRecord.Id;
            pModel.InspectionSheetId = int.Parse(inspectionSheet.Id);

            ResponseLister lister = new ResponseLister();
            lister.ResponseSuccess = DiscardInvestigationRecordSuccess;
            lister.ResponseError = DiscardInvestigationRecordError;
            lister.ResponseFail = DiscardInvestigationRecordFail;

            Dictionary<string, object> parames = new Dictionary<string, object>();
            parames["inspectionSheetId"] = inspectionSheet.Id;
            parames["predicatedPfm"] = pModel;
            BasicModule.DetectionClient.GetInstance().DiscardInvestigationRecord(parames,lister);
        }

        private void DiscardInvestigationRecordError(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            mSycContext.Post(DiscardInvestigationRecordError, errorCode);
        }

        private void DiscardInvestigationRecordFail(Dictionary<string, object> parames)
        {
            mSycContext.Post(DiscardInvestigationRecordError, null);
        }

        private void DiscardInvestigationRecordError(object state)
        {
            if (LoadingForm.Visible)
            {
                LoadingForm.Close();
            }

            // isCode is true even for a null state, but AlertErrorForm checks null first, so a
            // fail still shows the generic message.
            AlertErrorForm(state,true);
        }

        private void DiscardInvestigationRecordSuccess(object response,
            Dictionary<string, object> parames)
        {
            mSycContext.Post(DiscardInvestigationRecordSuccess,null);
        }

        /// <summary>
        /// ReadOnly = false runs first, so the panel is editable again before listeners run.
        /// </summary>
        private void DiscardInvestigationRecordSuccess(object state)
        {
            ReadOnly = false;
            if (LoadingForm.Visible)
            {
                LoadingForm.Close();
            }

            if (ToolManager.CanOperate(GlobalAttributes.RoleStr, ToolManager.RoleOperate.OperateMergeDatabase))
            {
                DataSync.Repository.RepositoryContainer.SyncNow();
            }

            if(RemoveReportLister != null)
            {
                RemoveReportLister();
            }
        }

        private void btn_template_Click(object sender, EventArgs e)
        {
            AlertTemplateForm form = new AlertTemplateForm(1);
            // The callback rebuilds the combo from the list the template dialog returns.
            form.TemplateListCallback = TemplateListCallback;
            form.Text = ResourceCulture.GetString("pulmonaryScreeningFormMediTemplateTitle");
            form.ShowDialog();
        }

        private void TemplateListCallback(List<TemplateAPIModel> contentList)
        {
            ReloadcbbDiastolic(contentList);
        }

        /// <summary>
        /// Rebuilds the items, autocomplete text and drop-down width (widest text + 50 px, so 120
        /// px gives 170), then reselects the current medication. The index found in GetTemplateList
        /// is applied to these items, so both lists must share the same order.
        /// </summary>
        private void ReloadcbbDiastolic(List<TemplateAPIModel> contentList)
        {
            cbb_Diastolic.Items.Clear();

            List<double> lengthList = new List<double>();

            for (int i = 0; i < contentList.Count; i++)
            {
                TemplateAPIModel model = contentList[i];
                string text = model.Content;

                ComboItem item = new ComboItem();
                item.Text = text;

                cbb_Diastolic.Items.Add(item);


                // Each text is measured with the combo's font family and size, so the drop-down
                // fits the widest entry.
                Font t = new Font(cbb_Diastolic.Font.FontFamily, cbb_Diastolic.Font.Size);
                Graphics gra = this.CreateGraphics();

                SizeF size = gra.MeasureString(text, t);

                lengthList.Add(size.Width);

                cbb_Diastolic.AutoCompleteCustomSource.Add(text);
            }

            if (cbb_Diastolic.Items.Count > 0)
            {
                cbb_Diastolic.DropDownWidth = (int)lengthList.Max() + 50;
                // The drop-down height is fixed at 100 px however many items there are.
                cbb_Diastolic.DropDownHeight = 100;
            }

            // Same reselect rule as the sheet setter. The index found in the client's list is
            // applied to these items.
            if (inspectionSheet != null && inspectionSheet.InspectionItemList != null)
            {
                InspectionSheetAPIModel.InspectionItemAPIModel dataModel = null;

                for (int i = 0; i < inspectionSheet.InspectionItemList.Count; i++)
                {
                    InspectionSheetAPIModel.InspectionItemAPIModel apiModel = inspectionSheet.InspectionItemList[i];
                    if (apiModel.Type == 2 && apiModel.MedicationState == 1)
                    {
                        dataModel = apiModel;
                        break;
                    }
                }

                int select = -1;
                List<TemplateAPIModel> list = BasicModule.DetectionClient.GetInstance().GetTemplateList();
                if (list != null && dataModel != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].Content == dataModel.Medication)
                        {
                            select = i;
                            break;
                        }
                    }
                }

                if (cbb_Diastolic.Items.Count > select)
                {
                    cbb_Diastolic.SelectedIndex = select;
                }
            }
        }

        /// <summary>
        /// Empties the text fields and grades. The after-medication labels are shown for every
        /// sheet type except 1.
        /// </summary>
        public void ClearData()
        {
            lbl_inspectionNumber.Text = ResourceCulture.GetString("pulmonaryScreeningFormSheetNumberTitle") + ":";
            lbl_inspectionTime.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestTimeTitle") + ":";
            lbl_name.Text = ResourceCulture.GetString("pulmonaryScreeningFormPatientTitle") + ":";
            // Setting -1 raises SelectedIndexChanged when something was selected. When this runs
            // from the InspectionSheet setter the sheet is already null, so the handler saves
            // nothing.
            cbb_Diastolic.SelectedIndex = -1;

            dti_medicineTime.ValueObject = null;

            lbl_deviceName.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestDeviceTitle") + ":";

            btn_curve.Visible = false;

            lbl_after_fvc.Text = "";
            lbl_after_fev1.Text = "";
            lbl_before_fvc.Text = "";
            lbl_before_fev1.Text = "";

            lbl_afterTitle.Visible = lbl_after_fvc.Visible = lbl_after_fev1.Visible = _sheetType != 1;
            lbl_beforeTitle.Text = _sheetType == 1
                ? ResourceCulture.GetString("pulmonaryScreeningFormTestQuTitle") + ":"
                : ResourceCulture.GetString("pulmonaryScreeningFormBeforeQuTitle") + ":";
            // Both reflows keep their current Y and only move X for the emptied texts.
            ReloadBtnCurveLocation();
            ReloadQcLocaltion();
        }

        /// <summary>
        /// Localizes texts and fonts, sizes buttons to text width + 20 px, and lays rows out
        /// top-down. Each row starts 8 px below the previous row's bottom: yStart 10 with a 14 px
        /// label gives 32. The device row is pinned at 165, with the hint labels 25 px above it.
        /// </summary>
        private void InitForm()
        {
            // Other languages keep the image set in InitializeComponent.
            if (ResourceCulture.language == ResourceCulture.Language.SimplifiedChinese)
            {
                pb_testing.Image = Resources.Testing;
            }
            else if (ResourceCulture.language == ResourceCulture.Language.English)
            {
                pb_testing.Image = Resources.Testing_en;
            }

            lbl_alertnotins.Text = ResourceCulture.GetString("pulmonaryScreeningFormAlert2Title");
            lbl_currentTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormBeforeSheetTitle") + ":";
            btn_changeReference.Text = ResourceCulture.GetString("pulmonaryScreeningFormChangeTitle");
            lbl_Diastolic.Text = ResourceCulture.GetString("pulmonaryScreeningFormMediTitle") + ":";
            btn_template.Text = ResourceCulture.GetString("pulmonaryScreeningFormTemplateTitle");
            lbl_medicineTimeTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormMediTimeTitle") + ":";
            lbl_medicine.Text = ResourceCulture.GetString("pulmonaryScreeningFormAfterMediTimeTitle") + ":";
            alertNopatientTitleLabel.Text = ResourceCulture.GetString("pulmonaryScreeningFormCurrentNoPatientTitle");
            lbl_alertdevice.Text = "*" + ResourceCulture.GetString("pulmonaryScreeningFormDeviceNoMatchTitle");
            btn_curve.Text = ResourceCulture.GetString("pulmonaryScreeningFormIntimeTitle");
            lbl_alertnumber.Text = ResourceCulture.GetString("pulmonaryScreeningFormAlert3Title");
            lbl_beforeTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormTestQuTitle") + ":";
            lbl_afterTitle.Text = ResourceCulture.GetString("pulmonaryScreeningFormAfterQuTitle") + ":";
            btn_detail.Text = ResourceCulture.GetString("workLedgerFormDetailTitle");

            lbl_alertnotins.Font = ResourceCulture.GetFont(10.5f);
            lbl_currentTitle.Font = ResourceCulture.GetFont(10.5f);
            btn_changeReference.Font = ResourceCulture.GetFont(9f);
            lbl_Diastolic.Font = ResourceCulture.GetFont(10.5f);
            btn_template.Font = ResourceCulture.GetFont(9f);
            lbl_medicineTimeTitle.Font = ResourceCulture.GetFont(10.5f);
            lbl_medicine.Font = ResourceCulture.GetFont(10.5f);
            alertNopatientTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            lbl_alertdevice.Font = ResourceCulture.GetFont(10.5f);
            btn_curve.Font = ResourceCulture.GetFont(9f);
            lbl_alertnumber.Font = ResourceCulture.GetFont(10.5f);
            lbl_reference.Font = ResourceCulture.GetFont(10.5f);
            lbl_name.Font = ResourceCulture.GetFont(10.5f);
            lbl_beforeTitle.Font = ResourceCulture.GetFont(9f);
            lbl_before_fvc.Font = ResourceCulture.GetFont(9f);
            lbl_before_fev1.Font = ResourceCulture.GetFont(9f);
            lbl_afterTitle.Font = ResourceCulture.GetFont(9f);
            lbl_after_fvc.Font = ResourceCulture.GetFont(9f);
            lbl_after_fev1.Font = ResourceCulture.GetFont(9f);
            btn_inspection.Font = ResourceCulture.GetFont(10.5f);
            lbl_inspectionTime.Font = ResourceCulture.GetFont(10.5f);
            lbl_idnumber.Font = ResourceCulture.GetFont(10.5f);
            lbl_project.Font = ResourceCulture.GetFont(10.5f);
            lbl_inspectionNumber.Font = ResourceCulture.GetFont(10.5f);
            lbl_deviceName.Font = ResourceCulture.GetFont(10.5f);
            btn_detail.Font = ResourceCulture.GetFont(9f);

            // Width plus 20 leaves 10 px on each side: a 30 px text makes a 50 px button.
            float width = FormManager.GetInstance().GetStringWidth(btn_template.Text, this.CreateGraphics(), btn_template.Font, int.MaxValue);
            btn_template.Size = new Size((int)(width + 20), btn_template.Height);

            width = FormManager.GetInstance().GetStringWidth(btn_changeReference.Text, this.CreateGraphics(), btn_changeReference.Font, int.MaxValue);
            btn_changeReference.Size = new Size((int)(width + 20), btn_changeReference.Height);

            lbl_medicine.Visible = lbl_medicineTime.Visible = false;
            
            btn_changeReference.BackColor = this.BackColor;
            btn_detail.BackColor = this.BackColor;

            lbl_currentTitle.Visible = lbl_reference.Visible = btn_changeReference.Visible = false;
            lbl_alertnotins.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            lbl_alertnotins.Font = ResourceCulture.GetFont(10.5f);
            lbl_alertnotins.Visible = true;
            lbl_inspectionTime.Visible = false;
            lbl_reference.ForeColor = CommonColor.TextColorWithBreathBlue;
            lbl_reference.Font = ResourceCulture.GetFont(10.5f, FontStyle.Underline);
            lbl_alertdevice.Font = ResourceCulture.GetFont(9f);
            lbl_alertdevice.ForeColor = CommonColor.AdjuvantColorWithBreathRed;
            lbl_alertdevice.Visible = false;
            lbl_alertnumber.ForeColor = CommonColor.TextColorWithBreathDarkGray;

            int start = 20;
            int ystanSpace = 8;
            int xstanStace = 10;
            int yStart = 10;

            width = FormManager.GetInstance().GetStringWidth(btn_detail.Text, this.CreateGraphics(), btn_detail.Font, int.MaxValue);
            btn_detail.Size = new Size((int)(width + 20), btn_detail.Height);

            // **inspectionNumber series **
            lbl_project.Location = new Point(start, yStart);
            pb_testing.Location = new Point(GetMaxWidth(lbl_project) + 5, yStart);
            // The sheet number, details button and no-inspection hint sit at fixed X positions.
            // Only the time label follows the details button.
            lbl_inspectionNumber.Location = new Point(225, yStart);
            btn_detail.Location = new Point(350, yStart);
            // Placed 10 px past btn_detail's right edge, for example 350 + 50 + 10 = 410.
            lbl_inspectionTime.Location = new Point(GetMaxWidth(btn_detail) + xstanStace, yStart);
            lbl_alertnotins.Location = new Point(250, yStart);
            btn_inspection.Location = new Point(btn_inspection.Location.X, yStart);

            yStart = GetMaxHeight(lbl_inspectionNumber) + ystanSpace;

            // ** name series **
            lbl_name.Location = new Point(start, yStart);

            yStart = GetMaxHeight(lbl_name) + ystanSpace;

            // ** idnunber series **
            lbl_idnumber.Location = new Point(start, yStart);
            lbl_currentTitle.Location = new Point(287, yStart);
            lbl_reference.Location = new Point(GetMaxWidth(lbl_currentTitle), yStart);
            btn_changeReference.Location = new Point(GetMaxWidth(lbl_reference) + xstanStace, yStart);

            yStart = GetMaxHeight(lbl_idnumber) + ystanSpace;

            // ** sheetnmber series **
            lbl_Diastolic.Location = new Point(start, yStart);
            cbb_Diastolic.Location = new Point(GetMaxWidth(lbl_Diastolic), yStart);
            // Raised 3 px above the row's Y, so the 25 px button sits beside the 21 px combo.
            btn_template.Location = new Point(GetMaxWidth(cbb_Diastolic) + 5, yStart - 3);
            lbl_medicineTimeTitle.Location = new Point(GetMaxWidth(btn_template) + 10, yStart);
            dti_medicineTime.Location = new Point(GetMaxWidth(lbl_medicineTimeTitle), yStart);
            lbl_medicine.Location = new Point(GetMaxWidth(dti_medicineTime) + 10, yStart);
            lbl_medicineTime.Location = new Point(GetMaxWidth(lbl_medicine), yStart);

            yStart = 165;

            // ** project series **
            lbl_deviceName.Location = new Point(start, yStart + 2);
            lbl_alertdevice.Location = new Point(start + lbl_alertnumber.Width + 10, yStart - 25);
            lbl_alertnumber.Location = new Point(start, yStart-25);
            ReloadBtnCurveLocation(yStart);
            // The help icon is fixed at X 270, and ReloadQcLocaltion chains the grade labels from
            // it.
            pb_question.Location = new Point(270, yStart);
            ReloadQcLocaltion(yStart);
        }


        /// <summary>
        /// Places the curve button right after the device label text, 40 px further when the label
        /// names no device. A null oldY keeps the button's current Y.
        /// </summary>
        private void ReloadBtnCurveLocation(int? oldY = null)
        {
            float length = FormManager.GetInstance().GetStringWidth(lbl_deviceName.Text,
                this.CreateGraphics(), lbl_deviceName.Font, int.MaxValue);
            int y = oldY.HasValue ? oldY.Value : btn_curve.Location.Y;
            // Example: label at X 20 with a 90 px ":PF680" text puts the button at 110. A 30 px
            // bare title puts it at 20 + 30 + 40 = 90.
            if (!lbl_deviceName.Text.Contains("PF680") && !lbl_deviceName.Text.Contains("PF280"))
            {
                length += 40;
            }
            btn_curve.Location = new Point((int)(length + lbl_deviceName.Location.X), y);
        }

        /// <summary>
        /// Chains the grade labels left to right from the help icon, with gaps of 5, 1, 2, 5, 1 and
        /// 2 px. An empty label takes no width. Example: icon at X 270 with width 20 puts the title
        /// at 295, and a 70 px title puts FVC at 366.
        /// </summary>
        private void ReloadQcLocaltion(int? oldY = null)
        {
            int y = oldY.HasValue ? oldY.Value : lbl_beforeTitle.Location.Y;
            lbl_beforeTitle.Location = new Point(pb_question.Location.X + pb_question.Width + 5, y);

            float length = FormManager.GetInstance().GetStringWidth(lbl_beforeTitle.Text, this.CreateGraphics(), lbl_beforeTitle.Font, int.MaxValue);
            lbl_before_fvc.Location = new Point((int)(length + lbl_beforeTitle.Location.X + 1), y);

            length = FormManager.GetInstance().GetStringWidth(lbl_before_fvc.Text, this.CreateGraphics(), lbl_before_fvc.Font, int.MaxValue);
            lbl_before_fev1.Location = new Point((int)(length + lbl_before_fvc.Location.X + 2), y);

            length = FormManager.GetInstance().GetStringWidth(lbl_before_fev1.Text, this.CreateGraphics(), lbl_before_fev1.Font, int.MaxValue);
            lbl_afterTitle.Location = new Point((int)(length + lbl_before_fev1.Location.X + 5), y);

            length = FormManager.GetInstance().GetStringWidth(lbl_afterTitle.Text, this.CreateGraphics(), lbl_afterTitle.Font, int.MaxValue);
            lbl_after_fvc.Location = new Point((int)(length + lbl_afterTitle.Location.X + 1), y);

            length = FormManager.GetInstance().GetStringWidth(lbl_after_fvc.Text, this.CreateGraphics(), lbl_after_fvc.Font, int.MaxValue);
            lbl_after_fev1.Location = new Point((int)(length + lbl_after_fvc.Location.X + 2), y);
        }

        /// <summary>
        /// Right edge, not width: X 20 with width 49 gives 69.
        /// </summary>
        private int GetMaxWidth(System.Windows.Forms.Control c)
        {
            return c.Location.X + c.Size.Width;
        }

        /// <summary>
        /// Bottom edge: Y plus height.
        /// </summary>
        private int GetMaxHeight(System.Windows.Forms.Control c)
        {
            return c.Location.Y + c.Size.Height;
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Designer-built controls. InitForm afterwards overrides most of the fonts, texts and
        /// locations set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbb_Diastolic = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.dti_medicineTime = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.pb_question = new System.Windows.Forms.PictureBox();
            this.pl_baseInfo = new System.Windows.Forms.Panel();
            this.lbl_medicineTime = new DetectionSystem.Control.DALabel();
            this.lbl_medicine = new DetectionSystem.Control.DALabel();
            this.pb_testing = new System.Windows.Forms.PictureBox();
            this.lbl_idnumber = new DetectionSystem.Control.DALabel();
            this.btn_detail = new DetectionSystem.Views.Control.AlertButton();
            this.btn_changeReference = new DetectionSystem.Views.Control.AlertButton();
            this.lbl_reference = new DetectionSystem.Control.DALabel();
            this.lbl_currentTitle = new DetectionSystem.Control.DALabel();
            this.lbl_alertnotins = new DetectionSystem.Control.DALabel();
            this.btn_template = new OtherSystem.BorderButton();
            this.lbl_inspectionNumber = new DetectionSystem.Control.DALabel();
            this.lbl_inspectionTime = new DetectionSystem.Control.DALabel();
            this.btn_inspection = new OtherSystem.BorderButton();
            this.lbl_name = new DetectionSystem.Control.DALabel();
            this.lbl_medicineTimeTitle = new DetectionSystem.Control.DALabel();
            this.lbl_Diastolic = new DetectionSystem.Control.DALabel();
            this.lbl_project = new DetectionSystem.Control.DALabel();
            this.pl_notPatient = new System.Windows.Forms.Panel();
            this.alertNopatientTitleLabel = new DetectionSystem.Control.DALabel();
            this.lbl_after_fvc = new DetectionSystem.Control.DALabel();
            this.lbl_after_fev1 = new DetectionSystem.Control.DALabel();
            this.lbl_before_fvc = new DetectionSystem.Control.DALabel();
            this.lbl_before_fev1 = new DetectionSystem.Control.DALabel();
            this.lbl_afterTitle = new DetectionSystem.Control.DALabel();
            this.lbl_beforeTitle = new DetectionSystem.Control.DALabel();
            this.lbl_alertdevice = new DetectionSystem.Control.DALabel();
            this.lbl_deviceName = new DetectionSystem.Control.DALabel();
            this.lbl_alertnumber = new DetectionSystem.Control.DALabel();
            this.btn_curve = new OtherSystem.DAButton();
            ((System.ComponentModel.ISupportInitialize)(this.dti_medicineTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_question)).BeginInit();
            this.pl_baseInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_testing)).BeginInit();
            this.pl_notPatient.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbb_Diastolic
            // 
            this.cbb_Diastolic.DisplayMember = "Text";
            this.cbb_Diastolic.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbb_Diastolic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_Diastolic.FormattingEnabled = true;
            this.cbb_Diastolic.ItemHeight = 15;
            this.cbb_Diastolic.Location = new System.Drawing.Point(112, 182);
            this.cbb_Diastolic.Name = "cbb_Diastolic";
            this.cbb_Diastolic.Size = new System.Drawing.Size(116, 21);
            this.cbb_Diastolic.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.cbb_Diastolic.TabIndex = 21;
            this.cbb_Diastolic.SelectedIndexChanged += new System.EventHandler(this.cbb_Diastolic_SelectedIndexChanged);
            this.cbb_Diastolic.TextChanged += new System.EventHandler(this.cbb_Diastolic_TextChanged);
            this.cbb_Diastolic.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbb_Diastolic_KeyDown);
            // 
            // dti_medicineTime
            // 
            // 
            // 
            // 
            this.dti_medicineTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dti_medicineTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dti_medicineTime.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dti_medicineTime.ButtonDropDown.Visible = true;
            this.dti_medicineTime.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dti_medicineTime.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.dti_medicineTime.IsPopupCalendarOpen = false;
            this.dti_medicineTime.Location = new System.Drawing.Point(374, 187);
            // 
            // 
            // 
            this.dti_medicineTime.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dti_medicineTime.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dti_medicineTime.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dti_medicineTime.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dti_medicineTime.MonthCalendar.DisplayMonth = new System.DateTime(2018, 8, 1, 0, 0, 0, 0);
            // 
            // 
            // 
            this.dti_medicineTime.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.dti_medicineTime.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dti_medicineTime.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.dti_medicineTime.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dti_medicineTime.MonthCalendar.TodayButtonVisible = true;
            this.dti_medicineTime.Name = "dti_medicineTime";
            this.dti_medicineTime.Size = new System.Drawing.Size(170, 21);
            this.dti_medicineTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.dti_medicineTime.TabIndex = 23;
            // 
            // pb_question
            // 
            this.pb_question.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_question.BackColor = System.Drawing.Color.White;
            this.pb_question.Image = global::DetectionSystem.Properties.Resources.Explanation;
            this.pb_question.Location = new System.Drawing.Point(273, 573);
            this.pb_question.Margin = new System.Windows.Forms.Padding(0);
            this.pb_question.Name = "pb_question";
            this.pb_question.Size = new System.Drawing.Size(20, 20);
            this.pb_question.TabIndex = 28;
            this.pb_question.TabStop = false;
            this.pb_question.Click += new System.EventHandler(this.pb_question_Click);
            // 
            // pl_baseInfo
            // 
            this.pl_baseInfo.Controls.Add(this.lbl_medicineTime);
            this.pl_baseInfo.Controls.Add(this.lbl_medicine);
            this.pl_baseInfo.Controls.Add(this.pb_testing);
            this.pl_baseInfo.Controls.Add(this.lbl_idnumber);
            this.pl_baseInfo.Controls.Add(this.btn_detail);
            this.pl_baseInfo.Controls.Add(this.btn_changeReference);
            this.pl_baseInfo.Controls.Add(this.lbl_reference);
            this.pl_baseInfo.Controls.Add(this.lbl_currentTitle);
            this.pl_baseInfo.Controls.Add(this.lbl_alertnotins);
            this.pl_baseInfo.Controls.Add(this.btn_template);
            this.pl_baseInfo.Controls.Add(this.lbl_inspectionNumber);
            this.pl_baseInfo.Controls.Add(this.lbl_inspectionTime);
            this.pl_baseInfo.Controls.Add(this.btn_inspection);
            this.pl_baseInfo.Controls.Add(this.lbl_name);
            this.pl_baseInfo.Controls.Add(this.dti_medicineTime);
            this.pl_baseInfo.Controls.Add(this.lbl_medicineTimeTitle);
            this.pl_baseInfo.Controls.Add(this.cbb_Diastolic);
            this.pl_baseInfo.Controls.Add(this.lbl_Diastolic);
            this.pl_baseInfo.Controls.Add(this.lbl_project);
            this.pl_baseInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pl_baseInfo.Location = new System.Drawing.Point(0, 0);
            this.pl_baseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pl_baseInfo.Name = "pl_baseInfo";
            this.pl_baseInfo.Size = new System.Drawing.Size(761, 225);
            this.pl_baseInfo.TabIndex = 30;
            this.pl_baseInfo.Click += new System.EventHandler(this.pl_baseInfo_Click);
            // 
            // lbl_medicineTime
            // 
            this.lbl_medicineTime.AutoSize = true;
            this.lbl_medicineTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_medicineTime.Location = new System.Drawing.Point(674, 189);
            this.lbl_medicineTime.Name = "lbl_medicineTime";
            this.lbl_medicineTime.Size = new System.Drawing.Size(84, 14);
            this.lbl_medicineTime.TabIndex = 37;
            this.lbl_medicineTime.Text = "123天12小时";
            this.lbl_medicineTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_medicine
            // 
            this.lbl_medicine.AutoSize = true;
            this.lbl_medicine.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_medicine.Location = new System.Drawing.Point(580, 187);
            this.lbl_medicine.Name = "lbl_medicine";
            this.lbl_medicine.Size = new System.Drawing.Size(96, 16);
            this.lbl_medicine.TabIndex = 36;
            this.lbl_medicine.Text = "给药后时长:";
            this.lbl_medicine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pb_testing
            // 
            this.pb_testing.Image = global::DetectionSystem.Properties.Resources.Testing;
            this.pb_testing.Location = new System.Drawing.Point(126, 27);
            this.pb_testing.Margin = new System.Windows.Forms.Padding(0);
            this.pb_testing.Name = "pb_testing";
            this.pb_testing.Size = new System.Drawing.Size(50, 16);
            this.pb_testing.TabIndex = 35;
            this.pb_testing.TabStop = false;
            // 
            // lbl_idnumber
            // 
            this.lbl_idnumber.AutoSize = true;
            this.lbl_idnumber.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_idnumber.Location = new System.Drawing.Point(21, 114);
            this.lbl_idnumber.Name = "lbl_idnumber";
            this.lbl_idnumber.Size = new System.Drawing.Size(56, 14);
            this.lbl_idnumber.TabIndex = 34;
            this.lbl_idnumber.Text = "门诊号:";
            this.lbl_idnumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_detail
            // 
            this.btn_detail.BackColor = System.Drawing.Color.White;
            this.btn_detail.FlatAppearance.BorderSize = 0;
            this.btn_detail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_detail.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_detail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_detail.Location = new System.Drawing.Point(312, 24);
            this.btn_detail.Name = "btn_detail";
            this.btn_detail.Size = new System.Drawing.Size(40, 23);
            this.btn_detail.TabIndex = 32;
            this.btn_detail.UseVisualStyleBackColor = false;
            this.btn_detail.Click += new System.EventHandler(this.btn_detail_Click);
            // 
            // btn_changeReference
            // 
            this.btn_changeReference.BackColor = System.Drawing.Color.White;
            this.btn_changeReference.FlatAppearance.BorderSize = 0;
            this.btn_changeReference.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_changeReference.Font = new System.Drawing.Font("宋体", 9F);
            this.btn_changeReference.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_changeReference.Location = new System.Drawing.Point(273, 111);
            this.btn_changeReference.Name = "btn_changeReference";
            this.btn_changeReference.Size = new System.Drawing.Size(40, 23);
            this.btn_changeReference.TabIndex = 31;
            this.btn_changeReference.Text = "变更";
            this.btn_changeReference.UseVisualStyleBackColor = false;
            this.btn_changeReference.Click += new System.EventHandler(this.btn_changeReference_Click);
            // 
            // lbl_reference
            // 
            this.lbl_reference.AutoSize = true;
            this.lbl_reference.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_reference.Location = new System.Drawing.Point(196, 115);
            this.lbl_reference.Name = "lbl_reference";
            this.lbl_reference.Size = new System.Drawing.Size(63, 14);
            this.lbl_reference.TabIndex = 30;
            this.lbl_reference.Text = "daLabel3";
            this.lbl_reference.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_reference.Click += new System.EventHandler(this.lbl_reference_Click);
            this.lbl_reference.MouseLeave += new System.EventHandler(this.lbl_reference_MouseLeave);
            this.lbl_reference.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbl_reference_MouseMove);
            // 
            // lbl_currentTitle
            // 
            this.lbl_currentTitle.AutoSize = true;
            this.lbl_currentTitle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_currentTitle.Location = new System.Drawing.Point(106, 115);
            this.lbl_currentTitle.Name = "lbl_currentTitle";
            this.lbl_currentTitle.Size = new System.Drawing.Size(84, 14);
            this.lbl_currentTitle.TabIndex = 29;
            this.lbl_currentTitle.Text = "药前检查单:";
            this.lbl_currentTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_alertnotins
            // 
            this.lbl_alertnotins.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_alertnotins.AutoSize = true;
            this.lbl_alertnotins.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_alertnotins.Location = new System.Drawing.Point(355, 27);
            this.lbl_alertnotins.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_alertnotins.Name = "lbl_alertnotins";
            this.lbl_alertnotins.Size = new System.Drawing.Size(272, 16);
            this.lbl_alertnotins.TabIndex = 28;
            this.lbl_alertnotins.Text = "请点击右侧“新检查”按钮开始检查!";
            this.lbl_alertnotins.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_template
            // 
            this.btn_template.BackColor = System.Drawing.Color.White;
            this.btn_template.Checked = false;
            this.btn_template.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_template.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_template.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_template.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_template.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_template.Location = new System.Drawing.Point(234, 182);
            this.btn_template.Margin = new System.Windows.Forms.Padding(0);
            this.btn_template.Name = "btn_template";
            this.btn_template.Size = new System.Drawing.Size(50, 25);
            this.btn_template.TabIndex = 27;
            this.btn_template.Text = "模板";
            this.btn_template.UseVisualStyleBackColor = false;
            this.btn_template.Click += new System.EventHandler(this.btn_template_Click);
            // 
            // lbl_inspectionNumber
            // 
            this.lbl_inspectionNumber.AutoSize = true;
            this.lbl_inspectionNumber.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_inspectionNumber.Location = new System.Drawing.Point(179, 27);
            this.lbl_inspectionNumber.Name = "lbl_inspectionNumber";
            this.lbl_inspectionNumber.Size = new System.Drawing.Size(14, 14);
            this.lbl_inspectionNumber.TabIndex = 0;
            this.lbl_inspectionNumber.Text = ":";
            this.lbl_inspectionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_inspectionTime
            // 
            this.lbl_inspectionTime.AutoSize = true;
            this.lbl_inspectionTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_inspectionTime.Location = new System.Drawing.Point(236, 27);
            this.lbl_inspectionTime.Name = "lbl_inspectionTime";
            this.lbl_inspectionTime.Size = new System.Drawing.Size(14, 14);
            this.lbl_inspectionTime.TabIndex = 1;
            this.lbl_inspectionTime.Text = ":";
            this.lbl_inspectionTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_inspection
            // 
            this.btn_inspection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_inspection.BackColor = System.Drawing.Color.White;
            this.btn_inspection.Checked = false;
            this.btn_inspection.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_inspection.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_inspection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_inspection.Font = new System.Drawing.Font("宋体", 12F);
            this.btn_inspection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(255)))));
            this.btn_inspection.Image = global::DetectionSystem.Properties.Resources.DownIcon;
            this.btn_inspection.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_inspection.Location = new System.Drawing.Point(631, 20);
            this.btn_inspection.Name = "btn_inspection";
            this.btn_inspection.Size = new System.Drawing.Size(100, 30);
            this.btn_inspection.TabIndex = 2;
            this.btn_inspection.UseVisualStyleBackColor = false;
            this.btn_inspection.Click += new System.EventHandler(this.inspectionButton_Click);
            // 
            // lbl_name
            // 
            this.lbl_name.AutoSize = true;
            this.lbl_name.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_name.Location = new System.Drawing.Point(23, 67);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(40, 16);
            this.lbl_name.TabIndex = 3;
            this.lbl_name.Text = "李四";
            this.lbl_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_medicineTimeTitle
            // 
            this.lbl_medicineTimeTitle.AutoSize = true;
            this.lbl_medicineTimeTitle.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_medicineTimeTitle.Location = new System.Drawing.Point(289, 187);
            this.lbl_medicineTimeTitle.Name = "lbl_medicineTimeTitle";
            this.lbl_medicineTimeTitle.Size = new System.Drawing.Size(88, 16);
            this.lbl_medicineTimeTitle.TabIndex = 22;
            this.lbl_medicineTimeTitle.Text = "用药时间：";
            this.lbl_medicineTimeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Diastolic
            // 
            this.lbl_Diastolic.AutoSize = true;
            this.lbl_Diastolic.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_Diastolic.Location = new System.Drawing.Point(18, 187);
            this.lbl_Diastolic.Name = "lbl_Diastolic";
            this.lbl_Diastolic.Size = new System.Drawing.Size(77, 14);
            this.lbl_Diastolic.TabIndex = 20;
            this.lbl_Diastolic.Text = "舒张用药：";
            this.lbl_Diastolic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_project
            // 
            this.lbl_project.AutoSize = true;
            this.lbl_project.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_project.Location = new System.Drawing.Point(23, 27);
            this.lbl_project.Name = "lbl_project";
            this.lbl_project.Size = new System.Drawing.Size(49, 14);
            this.lbl_project.TabIndex = 14;
            this.lbl_project.Text = "项目：";
            this.lbl_project.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pl_notPatient
            // 
            this.pl_notPatient.Controls.Add(this.alertNopatientTitleLabel);
            this.pl_notPatient.Dock = System.Windows.Forms.DockStyle.Top;
            this.pl_notPatient.Location = new System.Drawing.Point(0, 225);
            this.pl_notPatient.Name = "pl_notPatient";
            this.pl_notPatient.Size = new System.Drawing.Size(761, 100);
            this.pl_notPatient.TabIndex = 31;
            // 
            // alertNopatientTitleLabel
            // 
            this.alertNopatientTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertNopatientTitleLabel.Font = new System.Drawing.Font("宋体", 12F);
            this.alertNopatientTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.alertNopatientTitleLabel.Name = "alertNopatientTitleLabel";
            this.alertNopatientTitleLabel.Size = new System.Drawing.Size(761, 100);
            this.alertNopatientTitleLabel.TabIndex = 0;
            this.alertNopatientTitleLabel.Text = "当前无患者信息！";
            this.alertNopatientTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_after_fvc
            // 
            this.lbl_after_fvc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_after_fvc.AutoSize = true;
            this.lbl_after_fvc.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_after_fvc.Location = new System.Drawing.Point(604, 573);
            this.lbl_after_fvc.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_after_fvc.Name = "lbl_after_fvc";
            this.lbl_after_fvc.Size = new System.Drawing.Size(56, 14);
            this.lbl_after_fvc.TabIndex = 37;
            this.lbl_after_fvc.Text = "FVC-B级";
            this.lbl_after_fvc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_after_fev1
            // 
            this.lbl_after_fev1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_after_fev1.AutoSize = true;
            this.lbl_after_fev1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_after_fev1.Location = new System.Drawing.Point(676, 573);
            this.lbl_after_fev1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_after_fev1.Name = "lbl_after_fev1";
            this.lbl_after_fev1.Size = new System.Drawing.Size(63, 14);
            this.lbl_after_fev1.TabIndex = 36;
            this.lbl_after_fev1.Text = "FEV1-A级";
            this.lbl_after_fev1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_before_fvc
            // 
            this.lbl_before_fvc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_before_fvc.AutoSize = true;
            this.lbl_before_fvc.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_before_fvc.Location = new System.Drawing.Point(371, 576);
            this.lbl_before_fvc.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_before_fvc.Name = "lbl_before_fvc";
            this.lbl_before_fvc.Size = new System.Drawing.Size(56, 14);
            this.lbl_before_fvc.TabIndex = 35;
            this.lbl_before_fvc.Text = "FVC-B级";
            this.lbl_before_fvc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_before_fev1
            // 
            this.lbl_before_fev1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_before_fev1.AutoSize = true;
            this.lbl_before_fev1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_before_fev1.Location = new System.Drawing.Point(443, 576);
            this.lbl_before_fev1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_before_fev1.Name = "lbl_before_fev1";
            this.lbl_before_fev1.Size = new System.Drawing.Size(63, 14);
            this.lbl_before_fev1.TabIndex = 34;
            this.lbl_before_fev1.Text = "FEV1-A级";
            this.lbl_before_fev1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_afterTitle
            // 
            this.lbl_afterTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_afterTitle.AutoSize = true;
            this.lbl_afterTitle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_afterTitle.Location = new System.Drawing.Point(527, 573);
            this.lbl_afterTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_afterTitle.Name = "lbl_afterTitle";
            this.lbl_afterTitle.Size = new System.Drawing.Size(70, 14);
            this.lbl_afterTitle.TabIndex = 33;
            this.lbl_afterTitle.Text = "药后质量:";
            this.lbl_afterTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_beforeTitle
            // 
            this.lbl_beforeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_beforeTitle.AutoSize = true;
            this.lbl_beforeTitle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_beforeTitle.Location = new System.Drawing.Point(296, 575);
            this.lbl_beforeTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_beforeTitle.Name = "lbl_beforeTitle";
            this.lbl_beforeTitle.Size = new System.Drawing.Size(70, 14);
            this.lbl_beforeTitle.TabIndex = 32;
            this.lbl_beforeTitle.Text = "药前质量:";
            this.lbl_beforeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_alertdevice
            // 
            this.lbl_alertdevice.AutoSize = true;
            this.lbl_alertdevice.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_alertdevice.Location = new System.Drawing.Point(168, 494);
            this.lbl_alertdevice.Name = "lbl_alertdevice";
            this.lbl_alertdevice.Size = new System.Drawing.Size(304, 16);
            this.lbl_alertdevice.TabIndex = 28;
            this.lbl_alertdevice.Text = "*当前项目所用设备和当前连接设备不匹配";
            this.lbl_alertdevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_deviceName
            // 
            this.lbl_deviceName.AutoSize = true;
            this.lbl_deviceName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_deviceName.Location = new System.Drawing.Point(23, 539);
            this.lbl_deviceName.Name = "lbl_deviceName";
            this.lbl_deviceName.Size = new System.Drawing.Size(14, 14);
            this.lbl_deviceName.TabIndex = 25;
            this.lbl_deviceName.Text = ":";
            this.lbl_deviceName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_alertnumber
            // 
            this.lbl_alertnumber.AutoSize = true;
            this.lbl_alertnumber.Font = new System.Drawing.Font("宋体", 12F);
            this.lbl_alertnumber.Location = new System.Drawing.Point(485, 543);
            this.lbl_alertnumber.Name = "lbl_alertnumber";
            this.lbl_alertnumber.Size = new System.Drawing.Size(112, 16);
            this.lbl_alertnumber.TabIndex = 16;
            this.lbl_alertnumber.Text = "建议吹气3-8次";
            this.lbl_alertnumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_curve
            // 
            this.btn_curve.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(143)))), ((int)(((byte)(255)))));
            this.btn_curve.FlatAppearance.BorderSize = 0;
            this.btn_curve.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_curve.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_curve.ForeColor = System.Drawing.Color.White;
            this.btn_curve.Location = new System.Drawing.Point(115, 534);
            this.btn_curve.Name = "btn_curve";
            this.btn_curve.Size = new System.Drawing.Size(75, 25);
            this.btn_curve.TabIndex = 38;
            this.btn_curve.Text = "实时";
            this.btn_curve.UseVisualStyleBackColor = false;
            this.btn_curve.Click += new System.EventHandler(this.btn_curve_Click);
            // 
            // PatientInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_curve);
            this.Controls.Add(this.lbl_after_fvc);
            this.Controls.Add(this.lbl_after_fev1);
            this.Controls.Add(this.lbl_before_fvc);
            this.Controls.Add(this.lbl_before_fev1);
            this.Controls.Add(this.lbl_afterTitle);
            this.Controls.Add(this.lbl_beforeTitle);
            this.Controls.Add(this.lbl_alertdevice);
            this.Controls.Add(this.pl_notPatient);
            this.Controls.Add(this.pl_baseInfo);
            this.Controls.Add(this.pb_question);
            this.Controls.Add(this.lbl_deviceName);
            this.Controls.Add(this.lbl_alertnumber);
            this.Name = "PatientInfoPanel";
            this.Size = new System.Drawing.Size(761, 641);
            this.Click += new System.EventHandler(this.pl_baseInfo_Click);
            ((System.ComponentModel.ISupportInitialize)(this.dti_medicineTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_question)).EndInit();
            this.pl_baseInfo.ResumeLayout(false);
            this.pl_baseInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_testing)).EndInit();
            this.pl_notPatient.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region 变量定义
        /// <summary>
        /// Backing field for ScreeningEnum. The property only stores and returns it.
        /// </summary>
        private FormGlobalAttributes.ScreeningPageState _screeningEnum;
        /// <summary>
        /// Editable flag passed to the details dialog.
        /// </summary>
        private bool _canChange;
        /// <summary>
        /// Set only by ReadOnly, always to 1.
        /// </summary>
        private int pageState;
        /// <summary>
        /// Backing field for the write-only ReadOnly, false until it is first assigned.
        /// </summary>
        private bool readOnly =false;

        private DetectionSystem.Control.DALabel lbl_inspectionNumber;
        private DetectionSystem.Control.DALabel lbl_inspectionTime;
        private OtherSystem.BorderButton btn_inspection;
        private DetectionSystem.Control.DALabel lbl_name;
        private DetectionSystem.Control.DALabel lbl_project;
        private DetectionSystem.Control.DALabel lbl_alertnumber;
        /// <summary>
        /// Medication template combo. ReloadcbbDiastolic rebuilds its items, and its selection is
        /// the saved medication.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbb_Diastolic;
        private DetectionSystem.Control.DALabel lbl_Diastolic;
        private DetectionSystem.Control.DALabel lbl_medicineTimeTitle;
        /// <summary>
        /// Medication time picker. Its LostFocus handler saves the value on the bronchodilation
        /// item.
        /// </summary>
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dti_medicineTime;
        private DetectionSystem.Control.DALabel lbl_deviceName;
        private System.Windows.Forms.PictureBox pb_question;
        private System.Windows.Forms.Panel pl_baseInfo;
        private System.Windows.Forms.Panel pl_notPatient;
        private DetectionSystem.Control.DALabel alertNopatientTitleLabel;
        private OtherSystem.BorderButton btn_template;
        private DetectionSystem.Control.DALabel lbl_alertdevice;
        private DetectionSystem.Control.DALabel lbl_alertnotins;
        private DetectionSystem.Control.DALabel lbl_currentTitle;
        private DetectionSystem.Views.Control.AlertButton btn_changeReference;
        private DetectionSystem.Control.DALabel lbl_reference;
        private DetectionSystem.Views.Control.AlertButton btn_detail;
        private DetectionSystem.Control.DALabel lbl_idnumber;
        private DetectionSystem.Control.DALabel lbl_beforeTitle;
        private DetectionSystem.Control.DALabel lbl_afterTitle;
        private DetectionSystem.Control.DALabel lbl_before_fev1;
        private DetectionSystem.Control.DALabel lbl_before_fvc;
        private DetectionSystem.Control.DALabel lbl_after_fvc;
        private DetectionSystem.Control.DALabel lbl_after_fev1;
        private System.Windows.Forms.PictureBox pb_testing;
        private DetectionSystem.Control.DALabel lbl_medicine;
        private DetectionSystem.Control.DALabel lbl_medicineTime;
        /// <summary>
        /// Live-curve button. ReloadBtnCurveLocation keeps its X after the device label text.
        /// </summary>
        private OtherSystem.DAButton btn_curve;
        #endregion
    }
}

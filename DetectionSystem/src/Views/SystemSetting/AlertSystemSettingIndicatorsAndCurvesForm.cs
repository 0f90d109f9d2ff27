/*
 * A settings dialog with two tabs that share one content panel. One tab picks the Y-axis ranges
 * for the V-T and F-V curves. The other picks which report indicators are selected and in what
 * order. InitForm loads the stored ranges and both indicator lists into fields once, and each tab
 * switch clears the panel and rebuilds that tab's controls from those fields, so unsaved choices
 * survive a tab switch. Combo and arrow handlers change only the fields and controls;
 * saveButton_Click writes them back through LocalFileManagerTool and raises ClosedFormLister with
 * 1 after a range save, or 0 after an indicator save or a cancel.
 */
using DetectionSystem.Control;
using DetectionSystem.Properties;
using DetectionSystem.Views.Vendor.Control;
using DetectionSystem.Views.Vendor.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tool;
using BasicModule.Client.Investigation.Model;
using DetectionSystem.Views.Control;
namespace DetectionSystem.Views.SystemSetting
{
    /// <summary>
    /// 上传前报告指标及坐标范围设置表单
    /// </summary>
    public partial class AlertSystemSettingIndicatorsAndCurvesForm : AlertBaseForm
    {
        #region 属性定义
        /// <summary>
        /// 图像Y轴最大值
        /// </summary>
        private int _vtMaxY = 0;
        /// <summary>
        /// 图像Y轴最小值
        /// </summary>
        private int _vtMinY = 0;
        /// <summary>
        /// 图像Y轴最大值
        /// </summary>
        private int _fvMaxY = 0;
        /// <summary>
        /// 图像Y轴最小值
        /// </summary>
        private int _fvMinY = 0;
        /// <summary>
        /// 关闭
        /// </summary>
        public ClosedFormListerHandler ClosedFormLister;
        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="type"></param>
        public delegate void ClosedFormListerHandler(int type);

        #region 子组件
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        /// <summary>
        /// 曲线
        /// </summary>
        private OtherSystem.BorderButton btn_curve;
        /// <summary>
        /// Y轴最大值
        /// </summary>
        private DALabel lbl_vtmaxY = new DALabel();
        /// <summary>
        /// Y轴最小值
        /// </summary>
        private DALabel lbl_vtminY = new DALabel();
        /// <summary>
        /// 图片
        /// </summary>
        PictureBox pb_vt = new PictureBox();
        /// <summary>
        /// Y轴最大值
        /// </summary>
        private DALabel lbl_fvmaxY = new DALabel();
        /// <summary>
        /// Y轴最小值
        /// </summary>
        private DALabel lbl_fvminY = new DALabel();
        /// <summary>
        /// 图片
        /// </summary>
        PictureBox pb_fv = new PictureBox();
        /// <summary>
        /// 容积下拉选择
        /// </summary>
        ComboBoxEx cb_vt = new ComboBoxEx();
        /// <summary>
        /// 容积表单选项
        /// </summary>
        private string[] _vtCbNames = new string[] { "0 — 8 L", $"0 — 6 L({ResourceCulture.GetString("systemSettingFormDefultTitle")})", "0 — 4 L", $"0 — 2 L({ResourceCulture.GetString("systemSettingFormChildTitle")})" };
        /// <summary>
        /// 流速下拉选择
        /// </summary>
        ComboBoxEx cb_fv = new ComboBoxEx();
        /// <summary>
        /// 流速下拉选择
        /// </summary>
        private string[] _fvCbNames = new string[] { "-14 — 14 L/s", "-12 — 12 L/s", $"-10 — 10 L/s({ResourceCulture.GetString("systemSettingFormDefultTitle")})", "-8 — 8 L/s", "-6 — 6 L/s", $"-4 — 4 L/s({ResourceCulture.GetString("systemSettingFormChildTitle")})" };
        /// <summary>
        /// Hosts the controls of whichever tab is active. btn_curve_Click clears it on every
        /// switch, and InitCurveForm or InitIndicatorsForm then refills it.
        /// </summary>
        private DetectionSystem.Views.Vendor.Control.PanelEx pl_content;
        /// <summary>
        /// Works with btn_curve as a pair of tabs. Both buttons are wired to btn_curve_Click, which
        /// keeps exactly one of them Checked once the form has loaded.
        /// </summary>
        private OtherSystem.BorderButton btn_Indicators;
        /// <summary>
        /// 可选指标Label
        /// </summary>
        DALabel lbl_optional = new DALabel();
        /// <summary>
        /// 已选指标Label
        /// </summary>
        DALabel lbl_already = new DALabel();
        /// <summary>
        /// 可选列表
        /// </summary>
        ListBoxAdv lb_optional = new ListBoxAdv();
        /// <summary>
        /// 已选列表
        /// </summary>
        ListBoxAdv lb_already = new ListBoxAdv();
        /// <summary>
        /// 可选列表
        /// </summary>
        private string[] _optionalLbDefaultNames = new string[] { "VCmax", "FEV6", "FEV0.5", "FEV1/FEV6", "FEF25%", "Vexp/FVC", "FIVC", "FIF50%" };
        /// <summary>
        /// 已选列表
        /// </summary>
        private string[] _alreadyLbDefaultNames = new string[] { "FVC", "FEV1", "FEV1/FVC", "FEV1/VCmax", "PEF", "FEF25%-75%", "FEF50%", "FEF75%", "PIF", "FEF50%/FIF50%", "FET", "Vexp" };
        /// <summary>
        /// 可选列表
        /// </summary>
        private List<string> _optionalList = new List<string>();
        /// <summary>
        /// 已经选择
        /// </summary>
        private List<string> _alreadyList = new List<string>();
        #endregion 子组件

        #endregion 属性定义

        #region 构造函数

        public AlertSystemSettingIndicatorsAndCurvesForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it sets text, fonts and border colour on
            // btn_Indicators, btn_curve and pl_content, which the designer code creates. Its fonts
            // replace the designer's fixed font.
            InitForm();
        }

        #endregion 构造函数

        #region 界面事件处理

        private void AlertIndicatorsAndCurvesForm_Load(object sender, System.EventArgs e)
        {
            // Passes btn_curve as the sender so the curve tab is built first. Both buttons start
            // unchecked in the designer, so this call is not skipped by the Checked test.
            btn_curve_Click(btn_curve, null);
        }

        #endregion 界面事件处理

        #region 数据及控件初始化

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitForm()
        {
            btn_Indicators.Text = $"FVC {ResourceCulture.GetString("systemSettingFormTargetTitle")}";
            btn_curve.Font= ResourceCulture.GetFont(10.5f);
            btn_Indicators.Font = ResourceCulture.GetFont(10.5f);
            // The four range fields start from the stored interval. From then on they track the
            // current combo choices until a save writes them back.
            CoordinateInterval ci = LocalFileManagerTool.ReadCoordinateInterval();
            _vtMaxY = ci.VtCi.MaxY;
            _vtMinY = ci.VtCi.MinY;
            _fvMaxY = ci.FvCi.MaxY;
            _fvMinY = ci.FvCi.MinY;
            List<TestItemSetting> optionalTiList = LocalFileManagerTool.ReadReportOptionTestItemSetting();
            List<TestItemSetting> alrewadyTiList = LocalFileManagerTool.ReadReportTestItemSetting();
            // Defaults are used only when both stored lists are null or empty. If just one of them
            // has entries, the other stays empty instead of taking defaults. For example, three
            // saved selected items and no optional items give an empty optional list.
            if ((optionalTiList == null || optionalTiList.Count == 0) && (alrewadyTiList == null || alrewadyTiList.Count == 0))
            {
                _optionalList.AddRange(_optionalLbDefaultNames.ToList());
                _alreadyList.AddRange(_alreadyLbDefaultNames.ToList());
            }
            else
            {
                // A null list is treated as empty, so only item names are kept; any other
                // TestItemSetting data is dropped here.
                foreach (var item in optionalTiList ?? new List<TestItemSetting>())
                {
                    _optionalList.Add(item.Name);
                }
                foreach (var item in alrewadyTiList ?? new List<TestItemSetting>())
                {
                    _alreadyList.Add(item.Name);
                }
            }
            this.pl_content.BorderColor = CommonColor.LineColorWithLightGray;
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_curve_Click(object sender, System.EventArgs e)
        {
            OtherSystem.BorderButton btn = sender as OtherSystem.BorderButton;
            // Clicking the tab that is already checked does nothing, so its controls are not
            // rebuilt and any edits shown there stay.
            bool isTrue = btn.Checked;
            if (!isTrue)
            {
                isTrue = btn == btn_curve;
                btn_curve.Checked = isTrue;
                btn_Indicators.Checked = !isTrue;
                // Drops the previous tab's controls before building the new ones. The control
                // fields such as cb_vt or lb_already are then reassigned to the newly built
                // instances.
                pl_content.Controls.Clear();
                if (isTrue)
                {
                    InitCurveForm();
                }
                else
                {
                    InitIndicatorsForm();
                }
            }
        }

        /// <summary>
        /// Right-aligns a label against the left edge of its picture. It measures the label's text
        /// width and places the label so it ends 2 pixels before the picture. For example, picture
        /// X 549 and text width 30 give label X 549 − 30 − 2 = 517. The label's Y is unchanged.
        /// </summary>
        private void ReCalLabelPoint(DALabel lbl, PictureBox pb)
        {
            var lengthxxw = FormManager.GetInstance().GetStringWidth(lbl.Text, CreateGraphics(), lbl.Font, int.MaxValue);
            lbl.Location = new Point((int)(pb.Location.X - lengthxxw - 2.0F), lbl.Location.Y);
        }

        private void InitCurveForm()
        {
            DALabel test = GetLabel(ResourceCulture.GetString("systemSettingFormCurveRangeAlertTitle"), new Point(20, 14),emSize:10.5F);
            this.pl_content.Controls.Add(test);//提示信息
            DALabel lbl_vt=GetLabel($"V-T {ResourceCulture.GetString("systemSettingFormCurveTitle")}",new Point(80, 77),emSize:14.5F);
            this.pl_content.Controls.Add(lbl_vt);//表题
           
            // The V-T labels and pb_vt are built before cb_vt gets its initial selection, because
            // vtCb_SelectedIndexChanged rewrites and repositions these exact instances.
            lbl_vtmaxY = GetLabel($"{_vtMaxY.ToString()}L", new Point(0, 67),emSize: 10.5F);
            lbl_vtmaxY.ForeColor = CommonColor.AdjuvantColorWithBreathOrange;
            this.pl_content.Controls.Add(lbl_vtmaxY);//y轴上限

            lbl_vtminY = GetLabel(_vtMinY.ToString(), new Point(0, 152), emSize: 10.5F);
            lbl_vtminY.ForeColor = CommonColor.AdjuvantColorWithBreathOrange;
            this.pl_content.Controls.Add(lbl_vtminY);//y轴下限

            pb_vt = GetPictureBox(Resources.Vt_Icon, new Point(549, 67), new Size(141, 100));
            this.pl_content.Controls.Add(pb_vt);//图片

            ReCalLabelPoint(lbl_vtmaxY, pb_vt);
            ReCalLabelPoint(lbl_vtminY, pb_vt);

           DALabel lbl_vttest = GetLabel($"{ResourceCulture.GetString("systemSettingFormVolRangeTitle")}:", new Point(80, 134),emSize:10.5F);
            this.pl_content.Controls.Add(lbl_vttest);//容积范围

            DALabel lbl_fv = GetLabel($"F-V {ResourceCulture.GetString("systemSettingFormCurveTitle")}", new Point(80, 265),emSize: 14.5F);
            this.pl_content.Controls.Add(lbl_fv);//表题

           DALabel lbl_fvtest = GetLabel($"{ResourceCulture.GetString("systemSettingFormFlowRangeTitle")}:", new Point(80, 332),emSize: 10.5F);
            this.pl_content.Controls.Add(lbl_fvtest);//流速范围

            // The combo is placed 10 pixels right of where the label text ends, measured with the
            // label's own font.
            int width = (int)FormManager.GetInstance().GetStringWidth(lbl_vttest.Text, CreateGraphics(), lbl_vttest.Font, int.MaxValue);
            int selectedIndex = 0;
            //容积下拉框创建
            cb_vt = GetComboBox(_vtCbNames.ToList(), new Point((int)(width + lbl_vttest.Location.X + 10),131),emSize:10.5F, width:232);
            cb_vt.SelectedIndexChanged += new System.EventHandler(this.vtCb_SelectedIndexChanged);
            this.pl_content.Controls.Add(cb_vt);
            // Finds the entry whose extracted numbers have the same maximum and minimum as the
            // stored range. If no entry matches, index 0 stays selected while the labels still
            // show the stored range, and a later save writes entry 0's range.
            for (int i = 0; i < _vtCbNames.Length; i++)
            {
                string text = _vtCbNames[i];
                List<double> valueList = ToolManager.GetNumbers(text);
                if (valueList.Max() == _vtMaxY && valueList.Min() == _vtMinY)
                {
                    selectedIndex = i;
                    break;
                }
            }
            cb_vt.SelectedIndex = selectedIndex;

            width = (int)FormManager.GetInstance().GetStringWidth(lbl_fvtest.Text, CreateGraphics(), lbl_fvtest.Font, int.MaxValue);
            selectedIndex = 0;
            // Unlike the V-T side, the F-V labels are created only after this combo gets its
            // index. A handler call from the assignment below updates the fields and the previous
            // label instances, and the fresh labels built afterwards read the updated fields.
            cb_fv = GetComboBox( _fvCbNames.ToList(), new Point((int)(width + lbl_fvtest.Location.X + 10), 329),emSize:10.5F, width:232);
            cb_fv.SelectedIndexChanged += new System.EventHandler(this.fvCb_SelectedIndexChanged);
            this.pl_content.Controls.Add(cb_fv);
            for (int i = 0; i < _fvCbNames.Length; i++)
            {
                string text = _fvCbNames[i];
                List<double> valueList = ToolManager.GetNumbers(text);
                if (valueList.Max() == _fvMaxY && valueList.Min() == _fvMinY)
                {
                    selectedIndex = i;
                    break;
                }
            }
            cb_fv.SelectedIndex = selectedIndex;

            lbl_fvmaxY = GetLabel($"{_fvMaxY.ToString()}L/s", new Point(0, 249),emSize: 10.5F);
            lbl_fvmaxY.ForeColor = CommonColor.AdjuvantColorWithBreathOrange;
            this.pl_content.Controls.Add(lbl_fvmaxY);//y轴上限
            lbl_fvminY = GetLabel(_fvMinY.ToString(), new Point(0, 353),emSize: 10.5F);
            lbl_fvminY.ForeColor = CommonColor.AdjuvantColorWithBreathOrange;
            this.pl_content.Controls.Add(lbl_fvminY);//y轴下限
            pb_fv = GetPictureBox(Resources.Fv_Icon, new Point(549, 253), new Size(121, 120));
            this.pl_content.Controls.Add(pb_fv);

            ReCalLabelPoint(lbl_fvmaxY, pb_fv);
            ReCalLabelPoint(lbl_fvminY, pb_fv);

            // A 1-pixel-high separator spanning the panel minus 20 pixels on each side, drawn
            // between the V-T and F-V sections.
            LinePanel linePanel = GetLinePanel(new Point(20, 207), new Size(this.pl_content.Width - 40, 1));
            this.pl_content.Controls.Add(linePanel);
            Size btnSize=new Size(100, 30);
            // Centres two 100-pixel buttons with a 20-pixel gap. With the designer width of 823,
            // (823 − 220) × 0.5 = 301.5 truncates to 301, so cancel sits at X 301 and save at X
            // 421.
            int x = (int)((this.pl_content.Width - btnSize.Width * 2 - 20) * 0.5);
            OtherSystem.DAButton saveButton = GetButton(ResourceCulture.GetString("editPatientFormSaveTitle"), new Point(x+btnSize.Width+20, 437), btnSize,0, 10.5F) as OtherSystem.DAButton;
            // saveButton_Click reads this tag to tell a curve save (1000) from an indicator save
            // (2000). cancelButton_Click does not read the cancel tags.
            saveButton.Tag = 1000;
            saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this.pl_content.Controls.Add(saveButton);//保存

            OtherSystem.BorderButton cancelButton = GetButton(ResourceCulture.GetString("systemSettingFormCancelTitle"),new Point(x, saveButton.Location.Y),btnSize,1,emSize:10.5F) as OtherSystem.BorderButton;
            cancelButton.Tag = 1001;
            cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.pl_content.Controls.Add(cancelButton);//取消
        }

        /// <summary>
        /// Shared by both tabs. It only signals 0 to the listener; the in-memory range fields and
        /// indicator lists keep any unsaved edits.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (this.ClosedFormLister != null)
            {
                this.ClosedFormLister(0);
            }
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            Button saveButton = sender as Button;
            // The tag is stored as an int but read back through its string form, so a missing or
            // non-numeric tag would make this parse throw.
            int key = int.Parse(saveButton.Tag.ToString());
            if (key == 1000)
            {
                // Reads the combos built by the most recent InitCurveForm call, since cb_fv and
                // cb_vt are reassigned on each build. The ranges are taken from the selected entry
                // text, not from the range fields.
                List<double> numbersFv = ToolManager.GetNumbers(cb_fv.SelectedItem.ToString());
                List<double> numbersVt = ToolManager.GetNumbers(cb_vt.SelectedItem.ToString());
                CoordinateInterval ci = new CoordinateInterval();
                ci.FvCi = new CoordinateInterval.CIItem();
                ci.VtCi = new CoordinateInterval.CIItem();
                // The int casts truncate any fractional part. The gap is fixed at 2 for both axes.
                ci.FvCi.MaxY = (int)numbersFv.Max();
                ci.FvCi.MinY = (int)numbersFv.Min();
                ci.FvCi.GapY = 2;
                ci.VtCi.MaxY = (int)numbersVt.Max();
                ci.VtCi.MinY = (int)numbersVt.Min();
                ci.VtCi.GapY = 2;
                LocalFileManagerTool.WriteCoordinateInterval(ci);
                if (this.ClosedFormLister != null)
                {
                    // Signal 1 is sent only after a range save; both other exits of this dialog
                    // send 0.
                    this.ClosedFormLister(1);
                }
            }
            else
            {
                // A save with no selected indicators is refused. A dialog is shown and nothing is
                // written.
                if (_alreadyList.Count == 0)
                {
                    AlertBaseOKForm alertBaseOKForm = new AlertBaseOKForm
                    {
                        NormalError = ResourceCulture.GetString("systemSettingFormChooseLastOneTitle"),
                        OKButton = { Text = ResourceCulture.GetString("qcDataListFormSureTitle") }
                    };
                    alertBaseOKForm.ShowDialog();
                    return;
                }
                else
                {
                    // Each list is saved in its current order with an empty Rate. The order of the
                    // selected list is the order set with the up and down arrows.
                    List<TestItemSetting> alreadyTiList = new List<TestItemSetting>();
                    foreach (var item in _alreadyList)
                    {
                        TestItemSetting testItemSetting = new TestItemSetting();
                        testItemSetting.Name = item;
                        testItemSetting.Rate = "";
                        alreadyTiList.Add(testItemSetting);
                    }

                    List<TestItemSetting> optionalTiList = new List<TestItemSetting>();
                    foreach (var item in _optionalList)
                    {
                        TestItemSetting testItemSetting = new TestItemSetting();
                        testItemSetting.Name = item;
                        testItemSetting.Rate = "";
                        optionalTiList.Add(testItemSetting);
                    }
                    // Both files are written on every indicator save, the optional list first.
                    LocalFileManagerTool.WriteReportOptionTestItemSetting(optionalTiList);
                    LocalFileManagerTool.WriteReportTestItemSetting(alreadyTiList);
                    
                    if (this.ClosedFormLister != null)
                    {
                        this.ClosedFormLister(0);
                    }
                }
            }
        }

        private void fvCb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBoxEx comboBoxEx = sender as ComboBoxEx;
            // If no numbers are extracted from the entry, the fields keep their previous values
            // and the labels are simply redrawn with them. The maximum label gets a "L/s" suffix;
            // the minimum label gets no unit.
            List<double> numbers = ToolManager.GetNumbers(comboBoxEx.SelectedItem.ToString());
            if (numbers.Count > 0)
            {
                _fvMaxY = (int)numbers.Max();
                _fvMinY = (int)numbers.Min();
            }
            lbl_fvmaxY.Text = _fvMaxY.ToString() + "L/s";
            lbl_fvminY.Text = _fvMinY.ToString();
            ReCalLabelPoint(lbl_fvmaxY, pb_fv);
            ReCalLabelPoint(lbl_fvminY, pb_fv);
        }

        private void vtCb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBoxEx comboBoxEx = sender as ComboBoxEx;
            // Same steps as the F-V handler, but for volume, using an "L" suffix and the V-T
            // picture as the alignment anchor.
            List<double> numbers = ToolManager.GetNumbers(comboBoxEx.SelectedItem.ToString());
            if (numbers.Count > 0)
            {
                _vtMaxY = (int)numbers.Max();
                _vtMinY = (int)numbers.Min();
            }
            lbl_vtmaxY.Text = _vtMaxY.ToString() + "L";
            lbl_vtminY.Text = _vtMinY.ToString();
            ReCalLabelPoint(lbl_vtmaxY, pb_vt);
            ReCalLabelPoint(lbl_vtminY, pb_vt);
        }


        private void InitIndicatorsForm()
        {
            DALabel test = GetLabel(ResourceCulture.GetString("systemSettingFormAlert1Title"), new Point(20, 14), emSize: 10.5F);
            this.pl_content.Controls.Add(test);
            DALabel defalutLabel = GetLabel($"{ResourceCulture.GetString("systemSettingFormUseDefultTitle")}", new Point(20, 444),emSize:10.5F);
            // Underline, blue text and the hand cursor set in the mouse handlers make this label
            // act as a link that restores the default lists.
            defalutLabel.Font = new Font(defalutLabel.Font, FontStyle.Underline);
            defalutLabel.ForeColor = CommonColor.MainColorWithJaldeVexBlue;
            defalutLabel.MouseMove += new MouseEventHandler(defalutLabel_MouseMove);
            defalutLabel.MouseLeave += new EventHandler(defalutLabel_MouseLeave);
            defalutLabel.Click += new EventHandler(defalutLabel_Click);
            this.pl_content.Controls.Add(defalutLabel);//使用默认值
            Size btnSize = new Size(100, 30);
            int x = (int)((pl_content.Width -btnSize.Width*2-20)*0.5);
            OtherSystem.DAButton saveButton = GetButton(ResourceCulture.GetString("editPatientFormSaveTitle"), new Point(x + btnSize.Width + 20, 437), btnSize, 0, 10.5F) as OtherSystem.DAButton;
            saveButton.Tag = 2000;
            saveButton.Click += new EventHandler(this.saveButton_Click);
            this.pl_content.Controls.Add(saveButton);//保存

            OtherSystem.BorderButton cancelButton = GetButton(ResourceCulture.GetString("systemSettingFormCancelTitle"), new Point(x, saveButton.Location.Y), btnSize, 1, emSize: 10.5F) as OtherSystem.BorderButton;
            cancelButton.Tag = 2001;
            cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.pl_content.Controls.Add(cancelButton);//取消
            DALabel alert2 = GetLabel("*"+ResourceCulture.GetString("systemSettingFormAlert2Title"), new Point(443, 383), emSize: 9.0F);
            this.pl_content.Controls.Add(alert2);
            // The picture names do not match their roles by position: rightPb (Y 182) moves the
            // selected optional item into the selected list, and leftPb (Y 246) moves it back.
            // upPb and downPb reorder only the selected list.
            PictureBox leftPb = GetPictureBox(Resources.Left, new Point(399, 246), new Size(26, 26));
            leftPb.Click += new System.EventHandler(leftPb_Click);
            this.pl_content.Controls.Add(leftPb);
            PictureBox rightPb = GetPictureBox(Resources.Right, new Point(399, 182), new Size(26, 26));
            rightPb.Click += new System.EventHandler(rightPb_Click);
            this.pl_content.Controls.Add(rightPb);
            PictureBox upPb = GetPictureBox(Resources.Up, new Point(603, 182), new Size(26, 26));
            upPb.Click += new System.EventHandler(this.upPb_Click);
            this.pl_content.Controls.Add(upPb);
            PictureBox downPb = GetPictureBox(Resources.Down, new Point(603, 246), new Size(26, 26));
            downPb.Click += new System.EventHandler(this.downPb_Click);
            this.pl_content.Controls.Add(downPb);

            // The list box fields are reassigned on each build so the arrow handlers act on the
            // boxes currently on screen. Each box is filled in the same order as its backing list,
            // and every move keeps box item i matched to list entry i.
            lb_optional = GetListBoxAdv(_optionalList, new Point(239, 79), new Size(140,293),emSize:10.5F);
            this.pl_content.Controls.Add(lb_optional);
            lb_already = GetListBoxAdv(_alreadyList, new Point(443, 79), new Size(140, 293),emSize:10.5F);
            this.pl_content.Controls.Add(lb_already);
            lbl_optional = GetLabel(ResourceCulture.GetString("systemSettingFormCanUseTitle"), new Point(239, 56),emSize:10.5F);
            this.pl_content.Controls.Add(lbl_optional);
            // The title shows the selected count. The horizontal move handlers and the
            // default-restore handler refresh this count; reordering does not change it.
            lbl_already = GetLabel($"{ResourceCulture.GetString("systemSettingFormHasChooseTitle")}({_alreadyList.Count})", new Point(443, 56),emSize:10.5F);
            this.pl_content.Controls.Add(lbl_already);
        }

        private void downPb_Click(object sender, EventArgs e)
        {
            // Moves the selected entry of the selected list one step down, in both the box and
            // _alreadyList.
            VerticalPanItem(lb_already, lb_already.SelectedIndex, _alreadyList, false);
        }

        private void upPb_Click(object sender, EventArgs e)
        {
            VerticalPanItem(lb_already, lb_already.SelectedIndex, _alreadyList, true);
        }

        private void rightPb_Click(object sender, EventArgs e)
        {
            // Moving between the lists changes _alreadyList.Count, so the title below is rebuilt
            // after each move.
            HorizontalPanItem(lb_optional, lb_already, _optionalList, _alreadyList);
            lbl_already.Text = $"{ResourceCulture.GetString("systemSettingFormHasChooseTitle")}({_alreadyList.Count})";
        }

        private void leftPb_Click(object sender, EventArgs e)
        {
            HorizontalPanItem(lb_already, lb_optional, _alreadyList, _optionalList);
            lbl_already.Text = $"{ResourceCulture.GetString("systemSettingFormHasChooseTitle")}({_alreadyList.Count})";
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="titleList"></param>
        private void ReloadListBox(ListBoxAdv lb,List<string> titleList)
        {
            // Rebuilds the box from scratch to match the list and selects the first entry when
            // there is one. It is used after the lists are replaced wholesale.
            lb.Items.Clear();
            for (int i = 0; i < titleList.Count; i++)
            {
                ListBoxItem item = new ListBoxItem();
                item.Text = titleList[i];
                lb.Items.Add(item);
            }
            if (lb.Items.Count > 0)
            {
                lb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 水平方向上的选项移动
        /// </summary>
        /// <param name="startLb"></param>
        /// <param name="endLb"></param>
        /// <param name="startList"></param>
        /// <param name="endList"></param>
        private void HorizontalPanItem(ListBoxAdv startLb, ListBoxAdv endLb,List<string> startList,List<string> endList)
        {
            int startIndex = startLb.SelectedIndex;
            // SelectedIndex is −1 when nothing is selected. The range test makes the move a no-op
            // then, and also when the box and list lengths differ.
            if (startIndex <= startList.Count - 1 && startIndex >= 0)
            {
                // The item is appended to the end of the destination and removed from the source,
                // keeping list and box in step on both sides.
                endList.Add(startList[startIndex]);
                ListBoxItem item = new ListBoxItem();
                item.Text = startList[startIndex];
                endLb.Items.Add(item);
                startList.RemoveAt(startIndex);
                startLb.Items.RemoveAt(startIndex);
                if (startLb.Items.Count > 0)
                {
                    // Selection moves to the previous item, or stays at 0. For example, with [A,
                    // B, C] and C selected (index 2), after the move B (index 1) is selected; with
                    // A selected (index 0), after the move B is selected at index 0.
                    startLb.SelectedIndex = startIndex - 1 < 0 ? 0 : startIndex-1;
                }
                // The newly appended item becomes the selection in the destination.
                endLb.SelectedIndex = endLb.Items.Count - 1;
            }
        }

        private void VerticalPanItem(ListBoxAdv startLb, int index, List<string> startList,bool up)
        {
            if (up)
            {
                // Swaps the item with its neighbour above in both the box and the list, and keeps
                // it selected. For example, [A, B, C] with index 1 moved up becomes [B, A, C] with
                // index 0 selected. At index 0 nothing happens.
                if (index > 0)
                {
                    DevComponents.DotNetBar.BaseItem item = startLb.Items[index] as ListBoxItem;
                    startLb.Items.RemoveAt(index);
                    startLb.Items.Insert(index - 1, item);
                    startLb.SelectedIndex = index - 1;

                    string text = startList[index];
                    startList.RemoveAt(index);
                    startList.Insert(index - 1, text);
                }
            }
            else
            {
                // The moved item keeps its selection. The last item cannot move down.
                if (index < startList.Count - 1)
                {
                    DevComponents.DotNetBar.BaseItem item = startLb.Items[index] as ListBoxItem;
                    startLb.Items.RemoveAt(index);
                    startLb.Items.Insert(index + 1, item);
                    startLb.SelectedIndex = index + 1;

                    string text = startList[index];
                    startList.RemoveAt(index);
                    startList.Insert(index + 1, text);
                }
            }
        }
        /// <summary>
        /// 使用默认值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void defalutLabel_Click(object sender, EventArgs e)
        {
            // ToList creates fresh lists, so later moves never change the default arrays. Nothing
            // is written to disk until Save is pressed.
            _alreadyList = _alreadyLbDefaultNames.ToList();
            _optionalList = _optionalLbDefaultNames.ToList();
            lbl_already.Text = $"{ResourceCulture.GetString("systemSettingFormHasChooseTitle")}({_alreadyList.Count})";
            ReloadListBox(lb_already, _alreadyList);
            ReloadListBox(lb_optional, _optionalList);
        }

        private void defalutLabel_MouseLeave(object sender, EventArgs e)
        {
            // The form's cursor is reset when the pointer leaves the default-value label, undoing
            // the hand cursor set in defalutLabel_MouseMove.
            Cursor = Cursors.Default;
        }

        private void defalutLabel_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private ListBoxAdv GetListBoxAdv(List<string> titleList,Point location,Size size, float emSize = 10.5f)
        {
            // Builds a box filled from the list in order and selects the first entry when the list
            // is not empty. That initial selection lets the arrow buttons work without a click
            // first.
            ListBoxAdv listBoxAdv = new ListBoxAdv();
            listBoxAdv.AutoScroll = true;
            listBoxAdv.Font = ResourceCulture.GetFont( emSize);
            listBoxAdv.BackgroundStyle.Class = "ListBoxAdv";
            listBoxAdv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            listBoxAdv.CheckStateMember = null;
            listBoxAdv.ContainerControlProcessDialogKey = true;
            listBoxAdv.DragDropSupport = true;
            listBoxAdv.Location = location;
            listBoxAdv.Size = size;
            for (int i = 0; i < titleList.Count; i++)
            {
                DevComponents.DotNetBar.ListBoxItem item = new DevComponents.DotNetBar.ListBoxItem();
                item.Text = titleList[i];
                listBoxAdv.Items.Add(item);
            }
            if (listBoxAdv.Items.Count > 0)
            {
                listBoxAdv.SelectedIndex = 0;
            }
            return listBoxAdv;
        }

        private DALabel GetLabel(string text, Point location,float emSize=10.5f)
        {
            DALabel dALabel = new DALabel();
            dALabel.Margin = new Padding(0);
            // AutoSize makes the label's width follow its text, which is what ReCalLabelPoint's
            // measured width assumes.
            dALabel.AutoSize = true;
            dALabel.Text = text;
            dALabel.Font =ResourceCulture.GetFont(emSize);
            dALabel.Location = location;
            return dALabel;
        }

        private ComboBoxEx GetComboBox(List<string> textList, Point location, float emSize = 10.5F, int width = 232)
        {
            ComboBoxEx dALabel = new ComboBoxEx();
            dALabel.Margin = new Padding(0);
            dALabel.Location = location;
            dALabel.Width = width;
            dALabel.Location = location;
            dALabel.Font = ResourceCulture.GetFont(emSize);
            // DropDownList allows only the listed entries, so the save and change handlers always
            // parse one of the predefined range strings.
            dALabel.DropDownStyle = ComboBoxStyle.DropDownList;
            dALabel.Style = eDotNetBarStyle.StyleManagerControlled;
            dALabel.DrawMode = DrawMode.OwnerDrawFixed;
            dALabel.FormattingEnabled = true;
            if (textList.Count >0)
            {
                foreach (var text in textList)
                {
                    ComboItem cb = new ComboItem();
                    cb.Text = text;
                    dALabel.Items.Add(cb);
                }
                // The first entry is selected before the caller attaches SelectedIndexChanged, so
                // this selection does not trigger the form's handlers.
                dALabel.SelectedIndex = 0;
            }
            return dALabel;
        }

        private PictureBox GetPictureBox(Bitmap map,Point location,Size size)
        {
            PictureBox pictureBox = new PictureBox();
            pictureBox.Margin = new Padding(0);
            pictureBox.Location = location;
            pictureBox.Size = size;
            pictureBox.Image = map;
            // StretchImage scales the bitmap to the given size, so the picture bounds used by
            // ReCalLabelPoint match what is drawn.
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            return pictureBox;
        }

        private Button GetButton(string text, Point location, Size size,int type, float emSize = 10.5f)
        {
            Button button = null;
            // Type 0 gives a OtherSystem.DAButton and any other value a OtherSystem.BorderButton. Callers cast with as to
            // the matching type.
            if (type == 0)
                button = new OtherSystem.DAButton();
            else button= new OtherSystem.BorderButton();
            button.Text = text;
            button.Location = location;
            button.Size = size;
            button.Margin = new Padding(0);
            button.Text = text;
            button.Font = ResourceCulture.GetFont(emSize) ; 
            return button;
        }

        private LinePanel GetLinePanel(Point location,Size size)
        {
            // A plain panel used as a horizontal rule; the caller sets its size to 1 pixel high.
            LinePanel lp = new LinePanel();
            lp.Location = location;
            lp.Size = size;
            return lp;
        }
        #endregion 数据及控件初始化

        #region 其他（自动生成的代码）

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer's component container; controls added to pl_content at
            // run time belong to the control tree instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_curve = new OtherSystem.BorderButton();
            this.btn_Indicators = new OtherSystem.BorderButton();
            this.pl_content = new DetectionSystem.Views.Vendor.Control.PanelEx(components);
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pl_content, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(863, 488);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_curve);
            this.panel1.Controls.Add(this.btn_Indicators);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(20, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(823, 45);
            this.panel1.TabIndex = 0;
            // 
            // btn_curve
            // 
            this.btn_curve.BackColor = System.Drawing.Color.White;
            this.btn_curve.Checked = false;
            this.btn_curve.DefaultColor = System.Drawing.Color.FromArgb(0,141,255);
            this.btn_curve.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_curve.ForeColor =System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_curve.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_curve.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_curve.Location = new System.Drawing.Point(0, 9);
            this.btn_curve.Margin = new System.Windows.Forms.Padding(0);
            this.btn_curve.Name = "btn_curve";
            this.btn_curve.Size = new System.Drawing.Size(120, 36);
            this.btn_curve.TabIndex = 2;
            this.btn_curve.Text = "FVC";
            this.btn_curve.UseVisualStyleBackColor = false;
            this.btn_curve.Click += new System.EventHandler(this.btn_curve_Click);
            // 
            // btn_Indicators
            // 
            this.btn_Indicators.BackColor = System.Drawing.Color.White;
            this.btn_Indicators.Checked = false;
            this.btn_Indicators.DefaultColor =  System.Drawing.Color.FromArgb(0,141,255);
            this.btn_Indicators.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Indicators.ForeColor = System.Drawing.Color.FromArgb(0, 141, 255);
            this.btn_Indicators.FlatAppearance.BorderColor =  System.Drawing.Color.FromArgb(0,141,255);
            this.btn_Indicators.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Indicators.Location = new System.Drawing.Point(120, 9);
            this.btn_Indicators.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Indicators.Name = "btn_Indicators";
            this.btn_Indicators.Size = new System.Drawing.Size(120, 36);
            this.btn_Indicators.TabIndex = 3;
            this.btn_Indicators.Text = "FVC指标";
            this.btn_Indicators.UseVisualStyleBackColor = false;
            this.btn_Indicators.Click += new System.EventHandler(this.btn_curve_Click);
            // 
            // pl_content
            // 
            this.pl_content.BorderColor = System.Drawing.Color.Black;
            this.pl_content.BorderSize = 1;
            this.pl_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pl_content.Location = new System.Drawing.Point(20, 45);
            this.pl_content.Margin = new System.Windows.Forms.Padding(0);
            this.pl_content.Name = "pl_content";
            this.pl_content.Size = new System.Drawing.Size(823, 429);
            this.pl_content.TabIndex = 1;
            // 
            // AlertIndicatorsAndCurvesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(863, 488);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlertSystemSettingIndicatorsAndCurvesForm";
            this.Text = "AlertIndicatorsAndCurvesForm";
            this.Title = "AlertIndicatorsAndCurvesForm";
            this.Load += new System.EventHandler(this.AlertIndicatorsAndCurvesForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion Windows 窗体设计器生成的代码
        #endregion 其他（自动生成的代码）
    }
}

/*
 * Lets the user choose which indicator titles an export includes, and in what order, by moving
 * entries between an optional list box and a chosen list box and by reordering the chosen one.
 * Each list box is mirrored by a List<string> field, and every move edits the field and the box at
 * the same index so the two stay aligned. The constructor seeds both lists from the saved export
 * setting, and uses the defaults for any list that is null or when nothing is saved. Confirm
 * writes the lists and the rating choice back and closes the form, while reset restores the
 * defaults and saves them at once.
 */
using DetectionSystem.Control;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.Editors;
using DevComponents.DotNetBar;

namespace DetectionSystem.Views.Home
{
    public partial class AlertImportSettingForm : Vendor.Forms.AlertBaseForm
    {

        #region 变量
        /// <summary>
        /// Default chosen and optional titles, kept as arrays so that reset can build fresh lists
        /// from them with ToList.
        /// </summary>
        private string[] _alreadys;
        private string[] _optionals;
        /// <summary>
        /// Working lists that mirror lb_already and lb_optional item by item; index i in a list
        /// names item i in its box, and the move methods rely on that.
        /// </summary>
        private List<string> _alreadyList = new List<string>();
        private List<string> _optionalList = new List<string>();
        #endregion

        #region 初始化
        public AlertImportSettingForm()
        {
            InitializeComponent();
            Text = ResourceCulture.GetString("workLedgerFormImportSettingTitle");
            optionalTitleLabel.Text = ResourceCulture.GetString("importDataFormOptionalTitle");
            hasChooseTitleLabel.Text = ResourceCulture.GetString("importDataFormHasChoosedTitle");
            cb_Rating.Text = ResourceCulture.GetString("importDataFormResultLevelTitle");
            btn_reset.Text = ResourceCulture.GetString("importDataFormResetDefulatTitle");
            btn_sure.Text = ResourceCulture.GetString("qcDataListFormSureTitle");
            optionalTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            hasChooseTitleLabel.Font = ResourceCulture.GetFont(10.5f);
            cb_Rating.Font = ResourceCulture.GetFont(10.5f);
            btn_reset.Font = ResourceCulture.GetFont(9);
            btn_sure.Font = ResourceCulture.GetFont(10.5f);
            cbe_Rating.Font = ResourceCulture.GetFont(9);
            ComboItem cItem;
            // The rating combo gets exactly one entry, so selecting index 0 further down always
            // has an item to select.
            foreach (var item in new string[] { ResourceCulture.GetString("importDataFormGlodTitle") })
            {
                cItem = new ComboItem(item);
                cbe_Rating.Items.Add(cItem);
            }
            _alreadys = LocalFileManagerTool.Alreadys;
            _optionals = LocalFileManagerTool.Optionals;
            BackColor = CommonColor.BackgroupColorWithMainColor;
            pl_listbox.BackColor = Color.White;
            {
                var exportSetting = LocalFileManagerTool.ReadExportSetting();
                // Each list falls back on its own, so a saved setting whose AlreadyList is null
                // still keeps its saved OptionalList.
                if (exportSetting!=null)
                {
                    if (exportSetting.OptionalList == null)
                        _optionalList = _optionals.ToList();
                    else
                        _optionalList = exportSetting.OptionalList;
                    if (exportSetting.AlreadyList == null)
                        _alreadyList = _alreadys.ToList();
                    else
                        _alreadyList = exportSetting.AlreadyList;
                    // The comparison with true leaves the box unchecked unless the saved value is
                    // true.
                    cb_Rating.Checked = exportSetting.ResultRating == true;
                }
                else
                {
                    _optionalList = _optionals.ToList();
                    _alreadyList = _alreadys.ToList();
                }
                // The boxes are filled only after both lists are settled, so their items match the
                // lists index for index.
                ReloadListBox(lb_optional, _optionalList);
                ReloadListBox(lb_already, _alreadyList);
                cbe_Rating.SelectedIndex = 0;
                btn_reset.BackColor = CommonColor.BackgroupColorWithMainColor;
            }
        }
        #endregion

        private void AlertImportSettingForm_Load(object sender, EventArgs e)
        {

        }
        #region 左右点击
        /// <summary>
        /// 左右箭头
        /// </summary>
        /// <param name="startLb">开始的SelectlistBoxAdv</param>
        /// <param name="endLb">结束的SelectlistBoxAdv</param>
        private void HorizontalPanItem(ListBoxAdv startLb, ListBoxAdv endLb, List<string> startList, List<string> endList)
        {
            // SelectedIndex is -1 when nothing is selected, and the bounds check then turns the
            // click into a no-op, as it does for an empty box.
            int index = startLb.SelectedIndex;
            if (index <= startList.Count - 1 && index >= 0)
            {
                // The title is appended to the end of the target, so moving an item back puts it
                // at the bottom and not in its old place.
                endList.Add(startList[index]);
                ListBoxItem lb = new ListBoxItem();
                lb.Text = startList[index];
                endLb.Items.Add(lb);
                startList.RemoveAt(index);
                startLb.Items.RemoveAt(index);
                // Selection moves to the previous item, or to 0 when the first item was removed;
                // removing index 3 from five items selects index 2. An emptied box is left with no
                // selection.
                if (startLb.Items.Count > 0)
                    startLb.SelectedIndex = index - 1 < 0 ? 0 : index - 1;
                endLb.SelectedIndex = endLb.Items.Count - 1;
            }
        }
        #endregion

        #region 上下点击
        /// <summary>
        /// 上下箭头
        /// </summary>
        /// <param name="startLb"></param>
        /// <param name="index"></param>
        /// <param name="startList"></param>
        /// <param name="up"></param>
        private void VerticalPanItem(ListBoxAdv startLb, int index, List<string> startList, bool up)
        {
            if (up)
            {
                // Moving up does nothing at index 0, or at -1 when nothing is selected.
                if (index > 0)
                {
                    // The existing item object is reinserted rather than recreated, and the string
                    // list gets the same swap so both stay aligned; index 2 in [A,B,C,D] gives
                    // [A,C,B,D] with index 1 selected.
                    ListBoxItem listBoxItem = startLb.Items[index] as ListBoxItem;
                    startLb.Items.RemoveAt(index);
                    startLb.Items.Insert(index - 1, listBoxItem);
                    startLb.SelectedIndex = index - 1;

                    string str = startList[index];
                    startList.RemoveAt(index);
                    startList.Insert(index - 1, str);
                }
            }
            else
            {
                // Moving down happens only when the item is not already last; index 3 of four
                // items does nothing.
                if (index < startList.Count - 1)
                {
                    ListBoxItem listBoxItem = startLb.Items[index] as ListBoxItem;
                    startLb.Items.RemoveAt(index);
                    startLb.Items.Insert(index + 1, listBoxItem);
                    startLb.SelectedIndex = index + 1;

                    string str = startList[index];
                    startList.RemoveAt(index);
                    startList.Insert(index + 1, str);
                }
            }
        }
        #endregion

        #region 点击事件
        #region 左右点击事件
        /// <summary>
        /// 向右
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_right_Click(object sender, EventArgs e)
        {
            HorizontalPanItem(lb_optional, lb_already, _optionalList, _alreadyList);
        }
        /// <summary>
        /// 向左
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_left_Click(object sender, EventArgs e)
        {
            HorizontalPanItem(lb_already, lb_optional, _alreadyList, _optionalList);
        }
        #endregion

        #region 上下事件
        /// <summary>
        /// 向上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_up_Click(object sender, EventArgs e)
        {
            // Only the chosen list can be reordered; the order of the optional list is never
            // changed here.
            VerticalPanItem(lb_already, lb_already.SelectedIndex, _alreadyList, true);
        }
        /// <summary>
        /// 向下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_down_Click(object sender, EventArgs e)
        {
            VerticalPanItem(lb_already, lb_already.SelectedIndex, _alreadyList, false);
        }
        #endregion
        #endregion

        #region 确定
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_sure_Click(object sender, EventArgs e)
        {
            // Saves the current in-memory lists and the rating choice, with desensitization always
            // written as false and the rating text taken from the combo.
            LocalFileManagerTool.WriteExportSetting(new ExportSetting()
            {
                PatientInformationDesensitization = false,
                ResultRating = cb_Rating.Checked,
                ResultRatingStr = cbe_Rating.Text,
                OptionalList = _optionalList,
                AlreadyList = _alreadyList
            });

            Close();
        }
        #endregion

        #region universalized method
        /// <summary>
        /// 刷新ListBox
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="titleList"></param>
        private void ReloadListBox(ListBoxAdv lb, List<string> titleList)
        {
            // Rebuilds the box from scratch and selects the first item when there is one.
            lb.Items.Clear();
            for (int i = 0; i < titleList.Count; i++)
            {
                ListBoxItem lbi = new ListBoxItem();
                lbi.Text = titleList[i];
                lb.Items.Add(lbi);
            }
            if (lb.Items.Count > 0)
                lb.SelectedIndex = 0;
        }
        #endregion

        private void btn_reset_Click(object sender, EventArgs e)
        {
            var ex = new ExportSetting();
            // Fresh copies of the default arrays, so later moves change the lists and never the
            // defaults.
            _optionalList = _optionals.ToList();
            _alreadyList = _alreadys.ToList();
            ex.PatientInformationDesensitization=false;
            // This chained assignment unchecks the box and stores false in the setting in one
            // statement.
            ex.ResultRating=
            cb_Rating.Checked = false;
            ex.ResultRatingStr = cbe_Rating.Text;
            ex.OptionalList = _optionalList;
            ex.AlreadyList = _alreadyList;
            // Both boxes are rebuilt from the new lists, and the defaults are saved right away
            // without closing the form; the combo selection is left as it was.
            ReloadListBox(lb_already, _alreadyList);
            ReloadListBox(lb_optional, _optionalList);

            LocalFileManagerTool.WriteExportSetting(ex);

        }
    }
}

/*
 * One row of an advanced-search filter: the user picks a field from six localized names, a
 * comparison operator and a value, and the row converts these to and from a
 * SearchConditionMoreModel. Choosing a field in cb_name refills the operator list through
 * GetConditionList and sets the unit label and input length. When the content box loses focus, the
 * value is validated and the result is kept in LegalData. ReloadSearchConditionMoreModel fills the
 * controls from a model, GetSearchConditionMoreModelByForm reads them back, and SetLastItem
 * decides whether the or/and choice is stored; the delete icon raises MoreConditionDeteItemLister
 * with the row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using BasicModule.Client.Investigation.Model;

namespace DetectionSystem.Views.Home
{
    public partial class MoreConditionItemPanel : UserControl
    {
        /// <summary>
        /// NORMALHEIGHT and WIDTH give the row size that the constructor applies over the designer
        /// size.
        /// </summary>
        public const int NORMALHEIGHT = 55;
        public const int LASTHEIGHT = 45;
        public const int WIDTH = 433;

        public delegate void MoreConditionDeteItemListerHandler(object tag);

        /// <summary>
        /// Called by the delete icon with this control's Tag so a host can tell which row to
        /// remove; when it is null, clicks do nothing.
        /// </summary>
        public MoreConditionDeteItemListerHandler MoreConditionDeteItemLister;
        
        private SearchConditionMoreModel _searchConditionMoreItem;

        /// <summary>
        /// _nameList and _unitList are parallel arrays: the unit at index i belongs to the field at
        /// index i, so index 3 (FEV1PERPER) shows "%". Field names come from ResourceCulture, so
        /// every comparison with cb_name.Text depends on the current culture's strings.
        /// </summary>
        string[] _nameList;
        string[] _unitList;
        /// <summary>
        /// _conditionList1 holds six ordering and equality operators for numeric fields;
        /// _conditionList2 holds four containment and equality operators for text fields.
        /// </summary>
        string[] _conditionList1;
        string[] _conditionList2;

        /// <summary>
        /// When true, the row's or/and choice is hidden and Parallel is saved as 0.
        /// </summary>
        bool _lastItem;

        private string AGE = ResourceCulture.GetString("editPatientFormAgeTitle");
        private string SEX = ResourceCulture.GetString("editPatientSexFormTitle");
        private string FEV1PER = "FEV1/FVC";
        private string FEV1PERPER = "(FEV1/FVC)%" + ResourceCulture.GetString("workLedgerFormPredTitle");
        private string TECHNICIANOPINION = ResourceCulture.GetString("workLedgerFormOperatorAdviceTitle"); //操作者建议
        private string DOCTOROPINION = ResourceCulture.GetString("workLedgerFormDoctorAdviceTitle"); //医生意见
        private string MALE = ResourceCulture.GetString("editPatientFormMaleTitle");
        private string FEMALE = ResourceCulture.GetString("editPatientFormFemaleTitle");

        /// <summary>
        /// Result of the last check in tb_Content_LostFocus; it starts true and changes only when
        /// that handler runs.
        /// </summary>
        public bool LegalData = true;

        public MoreConditionItemPanel()
        {
            InitializeComponent();

            // The order here sets the cb_name item indexes, which cb_name_SelectedIndexChanged and
            // ReloadForm map back to names by position.
            _nameList = new string[] { AGE, SEX, FEV1PER, FEV1PERPER, TECHNICIANOPINION, DOCTOROPINION };
            _unitList = new string[] { ResourceCulture.GetString("workLedgerFormSuiTitle"), "", "", "%", "", "" };
            _conditionList1 = new string[] { 
                ResourceCulture.GetString("workLedgerFormBiggerTitle"), 
                ResourceCulture.GetString("workLedgerFormBiggerEqualTitle"), 
                ResourceCulture.GetString("workLedgerFormSmallerTitle"),
                ResourceCulture.GetString("workLedgerFormSmallerEqualTitle"),
                ResourceCulture.GetString("workLedgerFormEqualTitle"), 
                ResourceCulture.GetString("workLedgerFormNoEqualTitle") };
            _conditionList2 = new string[] { 
                ResourceCulture.GetString("workLedgerFormContainTitle"), 
                ResourceCulture.GetString("workLedgerFormNotContainTitle"), 
                ResourceCulture.GetString("workLedgerFormEqualTitle"), 
                ResourceCulture.GetString("workLedgerFormNoEqualTitle") };

            lbl_alert.Text = ResourceCulture.GetString("workLedgerFormFormErrorTitle");
            cb_or.Text = ResourceCulture.GetString("workLedgerFormOrTitle");
            cb_and.Text = ResourceCulture.GetString("workLedgerFormAndTitle");

            cb_and.Font = ResourceCulture.GetFont(9f);
            cb_Condition.Font = ResourceCulture.GetFont(9f);
            cb_name.Font = ResourceCulture.GetFont(9f);
            cb_or.Font = ResourceCulture.GetFont(9f);
            lbl_alert.Font = ResourceCulture.GetFont(9f);
            tb_Content.Font = ResourceCulture.GetFont(10.5f);
            // The default join is "or"; both check boxes are drawn as radio buttons.
            cb_or.Checked = true;
            
            for (int i = 0; i < _nameList.Length; i++)
            {
                var item = new DevComponents.Editors.ComboItem();
                item.Text = _nameList[i];
                cb_name.Items.Add(item);
            }
            // Replaces the designer height of 65 with NORMALHEIGHT, 55.
            this.Size = new System.Drawing.Size(WIDTH, NORMALHEIGHT);
            tb_Content.LostFocus += tb_Content_LostFocus;
        }

        /// <summary>
        /// Checks the trimmed content against the field shown in cb_name: empty content always
        /// passes; age must parse as a number in 0..200, FEV1/FVC in 0..1 and the percent-predicted
        /// value in 0..1000; sex must equal the localized male or female text; any other field
        /// passes. For example "0.75" under FEV1/FVC is legal, while "1.2" shows the alert and sets
        /// LegalData to false. Parsing follows the current culture's number format.
        /// </summary>
        void tb_Content_LostFocus(object sender, EventArgs e)
        {
            var name = cb_name.Text;
            var content = tb_Content.Text.Trim();
            double d;

            if (string.IsNullOrEmpty(content))
            {
                lbl_alert.Visible = false;
                LegalData = true;
                return;
            }

            if (name == AGE)
            {
                if (double.TryParse(content, out d))
                {
                    var v = double.Parse(content);
                    if (v > 200 || v < 0)
                    {
                        lbl_alert.Visible = true;
                        LegalData = false;
                    }
                    else
                    {
                        lbl_alert.Visible = false;
                        LegalData = true;
                    }
                }
                else
                {
                    lbl_alert.Visible = true;
                    LegalData = false;
                }

            }
            else if (name == FEV1PER)
            {
                if (double.TryParse(content, out d))
                {
                    var v = double.Parse(content);
                    if (v > 1 || v < 0)
                    {
                        lbl_alert.Visible = true;
                        LegalData = false;
                    }
                    else
                    {
                        lbl_alert.Visible = false;
                        LegalData = true;
                    }
                }
                else
                {
                    lbl_alert.Visible = true;
                    LegalData = false;
                }
            }
            else if (name == FEV1PERPER)
            {
                if (double.TryParse(content, out d))
                {
                    var v = double.Parse(content);
                    if (v > 1000 || v < 0)
                    {
                        lbl_alert.Visible = true;
                        LegalData = false;
                    }
                    else
                    {
                        lbl_alert.Visible = false;
                        LegalData = true;
                    }
                }
                else
                {
                    lbl_alert.Visible = true;
                    LegalData = false;
                }
            }
            else if (name == SEX)
            {
                // This is an exact string comparison; only surrounding whitespace has been removed
                // by Trim.
                if (content == MALE || content == FEMALE)
                {
                    lbl_alert.Visible = false;
                    LegalData = true;
                }
                else
                {
                    lbl_alert.Visible = true;
                    LegalData = false;
                }
            }
            else
            {
                lbl_alert.Visible = false;
                LegalData = true;
            }
        }

        private void pb_delete_Click(object sender, EventArgs e)
        {
            if (MoreConditionDeteItemLister != null)
            {
                MoreConditionDeteItemLister(Tag);
            }
        }

        /// <summary>
        /// Rebuilds the operator list each time the field changes. An index outside _nameList,
        /// including -1 from a cleared selection, returns without changing anything. MaxLength is 5
        /// for age, sex and both FEV1/FVC fields, 240 for the operator opinion and 120 for the
        /// doctor opinion.
        /// </summary>
        private void cb_name_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb.SelectedIndex >= _nameList.Count() || cb.SelectedIndex < 0)
            {
                return;
            }
            var name = _nameList[cb.SelectedIndex];
            var conditionlist = GetConditionList(name);
            // The unit is looked up at the name's first position in _nameList.
            lbl_unit.Text = _unitList[_nameList.ToList().IndexOf(name)];
            if (name == AGE)
            {
                tb_Content.MaxLength = 5;
            }
            else if (name == FEV1PER)
            {
                tb_Content.MaxLength = 5;
            }
            else if (name == SEX)
            {
                tb_Content.MaxLength = 5;
            }
            else if (name == FEV1PERPER)
            {
                tb_Content.MaxLength = 5;
            }
            else if (name == TECHNICIANOPINION)
            {
                tb_Content.MaxLength = 240;
            }
            else if (name == DOCTOROPINION)
            {
                tb_Content.MaxLength = 120;
            }
            else
            {
                conditionlist = _conditionList1.ToList();
            }
            cb_Condition.Items.Clear();
            for (int i = 0; i < conditionlist.Count(); i++)
            {
                var item = new DevComponents.Editors.ComboItem();
                item.Text = conditionlist[i];
                cb_Condition.Items.Add(item);
            }
            // Selecting index 0 resets the operator to the first entry of the new list whenever
            // the field changes.
            cb_Condition.SelectedIndex = 0;
        }

        /// <summary>
        /// Age and both FEV1/FVC fields get the six-entry numeric list, while sex and the two
        /// opinion fields get the four-entry text list; any other name falls back to the numeric
        /// list. Each call returns a new List, so callers can search it without touching the
        /// arrays.
        /// </summary>
        private List<string> GetConditionList(string name)
        {
            List<string> conditionlist = null;
            if (name == AGE || name == FEV1PER || name == FEV1PERPER)
            {
                conditionlist = _conditionList1.ToList();
            }
            else if (name == SEX || name == TECHNICIANOPINION || name == DOCTOROPINION)
            {
                conditionlist = _conditionList2.ToList();
            }
            else
            {
                conditionlist = _conditionList1.ToList();
            }
            return conditionlist;
        }

        /// <summary>
        /// Fills the controls from a model, or resets them to defaults when it is null. Parallel 0
        /// or 1 selects "or", and any other value selects "and". cb_name must be set first, because
        /// changing its index runs cb_name_SelectedIndexChanged, which fills cb_Condition; only
        /// then can the condition index be applied. A name or condition that is not found gives
        /// index -1, which clears that selection.
        /// </summary>
        public void ReloadForm(SearchConditionMoreModel model)
        {
            if (model != null)
            {
                if (model.Parallel == 1 || model.Parallel == 0)
                {
                    cb_or.Checked = true;
                }
                else
                {
                    cb_and.Checked = true;
                }
                var index = _nameList.ToList().IndexOf(model.Name);
                cb_name.SelectedIndex = index;
                var conditionlist = GetConditionList(model.Name);
                var conditionIndex = conditionlist.IndexOf(model.Condition);
                cb_Condition.SelectedIndex = conditionIndex;
                // Setting Text does not raise LostFocus, so LegalData keeps whatever the last
                // validation left.
                tb_Content.Text = model.Content;
            }
            else
            {
                cb_or.Checked = true;
                // Selecting age fills cb_Condition with the numeric list through the change
                // handler, so index 0 exists for the next line.
                cb_name.SelectedIndex = 0;
                cb_Condition.SelectedIndex = 0;
                tb_Content.Text = "";
            }
        }

        /// <summary>
        /// Hides both join options on the last row; GetSearchConditionMoreModelByForm then writes
        /// Parallel as 0.
        /// </summary>
        public void SetLastItem(bool last)
        {
            _lastItem = last;
            if (last)
                this.cb_and.Visible = this.cb_or.Visible = false;
            else
                this.cb_and.Visible = this.cb_or.Visible = true;
        }

        /// <summary>
        /// Keeps the model and fills the controls from it.
        /// </summary>
        public void ReloadSearchConditionMoreModel(SearchConditionMoreModel model)
        {
            _searchConditionMoreItem = model;
            ReloadForm(model);
        }

        /// <summary>
        /// Builds a new model from the displayed texts, so Name and Condition hold the localized
        /// display strings. Parallel is 0 for the last row, otherwise 1 for "or" and 2 for "and",
        /// matching ReloadForm, which reads 0 and 1 as "or". LegalData is not consulted here.
        /// </summary>
        public SearchConditionMoreModel GetSearchConditionMoreModelByForm()
        {
            SearchConditionMoreModel model = new SearchConditionMoreModel();
            model.Name = cb_name.Text;
            model.Condition = cb_Condition.Text;
            if (_lastItem)
            {
                model.Parallel = 0;
            }
            else
            {
                model.Parallel = cb_or.Checked ? 1 : 2;
            }
            model.Content = tb_Content.Text.Trim();
            return model;
        }
    }
}

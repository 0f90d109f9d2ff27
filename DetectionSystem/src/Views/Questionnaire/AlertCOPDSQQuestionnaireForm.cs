/*
 * Shows the COPD self-screening questionnaire in one of two modes, chosen in the Load handler by
 * whether Questionnaire was set before the form was shown. In entry mode, the save button checks
 * every question, turns the answers into ten content records with question ids 10 to 19, adds up
 * the score and posts it. The success callback then opens the result form. In view mode, the same
 * ten-slot layout is read back from the stored JSON and shown as disabled, bolded controls. Both
 * modes depend on the order in which the designer adds the radio buttons, because each answer is
 * stored as an index into a panel's Controls collection.
 */
using BasicModule;
using BasicModule.Questionnaire.Model;
using DetectionSystem.Control;
using DetectionSystem.Views.Control;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Questionnaire
{
    public partial class AlertCOPDSQQuestionnaireForm : Form
    {
        /// <summary>
        /// Sent as patientId with the saved questionnaire.
        /// </summary>
        public string PatientId;
        /// <summary>
        /// When set before Load, the form only displays this stored questionnaire and hides the
        /// save row; when null, the form collects new answers.
        /// </summary>
        public QuestionnaireAPIModel Questionnaire;
        public AlertCOPDSQQuestionnaireForm()
        {
            InitializeComponent();
            //第二题de二手烟二级菜单的背景色
            questPanel2_2.BackColor = questPanel2_3.BackColor = CommonColor.BackgroupColorWithMainColor;
            // The form is capped at 780 pixels high, or set to the working area minus 40 when the
            // screen is shorter, so it fits; contentPanel scrolls for the rest.
            int screeHeight = Screen.PrimaryScreen.WorkingArea.Height;
            if (screeHeight >= 780)
            {
                Height = 780;
            }
            else
            {
                Height = screeHeight - 40;
            }
            Text = "慢阻肺自我筛查问卷（COPD-SQ）";
            // Starts question 2 collapsed to 280 pixels: its 60-pixel header plus the 220-pixel
            // option panel, with the hidden 2.2 and 2.3 rows left out.
            questPanel2_1.Height = 280;
            BMILabel.ForeColor = CommonColor.MainColorWithJaldeVexBlue;
            // Clicks on the title and on the header and option panels move focus to contentPanel,
            // so a text box loses focus when the user clicks elsewhere.
            panel1.MouseClick += new MouseEventHandler(item_MouseClick);
            Panel[] panels = { questPanel1, questPanel2, questPanel2_1, questPanel4, questPanel5,
                    questPanel6, questPanel7};
            foreach (Panel panel in panels)
            {
                foreach (System.Windows.Forms.Control item in panel.Controls)
                {
                    if (item is Panel)
                    {
                        item.MouseClick += new MouseEventHandler(item_MouseClick);
                    }
                }
            }
            // Called once directly so contentPanel holds focus when the form opens, not the first
            // text box.
            item_MouseClick(null, null);
        }

        /// <summary>
        /// Copy of the last submitted total, kept so the asynchronous success callback can read it.
        /// </summary>
        private int totalScore;
        private void AlertCOPDSQQuestionnaireForm_Load(object sender, EventArgs e)
        {
            if (Questionnaire != null)
            {
                tableLayoutPanel3.Visible = false;
                BMILabel.Visible = true;

                List<QuestionnaireContentAPIModel> contentModels = PfmRecordTool.JsonToModelList<QuestionnaireContentAPIModel>(Questionnaire.Content);
                // Indexed by position in the content list, not by questionId, so the stored list
                // must be in the order saveButton_Click writes it. Slots 2 to 5 (ids 12 to 15) are
                // null because they are handled by id above.
                Panel[] panels = { q1Panel, q2Panel, null, null, null, null, q4Panel,
                    q5Panel, q6Panel, q7Panel};
                for (int i = 0; i < contentModels.Count; i++)
                {
                    QuestionnaireContentAPIModel contentModel = contentModels[i];
                    if (contentModel.questionId == "12")
                    {
                        // The answer is the index of the checked button in q2_1Panel.Controls, in
                        // the order the designer adds them: 0 几乎每天, 1 4～6天, 2 1～3天, 3 不知道, 4 <1天,
                        // 5 没有. int.Parse throws on non-numeric text.
                        if (int.Parse(contentModel.answer) >= 0)
                        {
                            for (int j = 0; j < q2_1Panel.Controls.Count; j++)
                            {
                                var control = q2_1Panel.Controls[j];
                                if (control is RadioButton)
                                {
                                    var radioButton = (control as RadioButton);
                                    radioButton.Enabled = false;
                                    if (j.ToString() == contentModel.answer)
                                    {
                                        SetupControlFontBold(radioButton);
                                        radioButton.Checked = true;
                                    }

                                }
                            }
                        }
                        else
                        {
                            rbQ2_1.Checked = true;
                        }
                        continue;
                    }
                    if (contentModel.questionId == "13")
                    {
                        SecondhandSmokingTextBox.Enabled = false;
                        // Only positive values are shown, so the -99999 marker written for 没有 or
                        // 不知道, and an entered 0, both leave the box blank.
                        if (int.Parse(contentModel.answer) > 0)
                        {
                            SetupControlFontBold(SecondhandSmokingTextBox);
                            SecondhandSmokingTextBox.Text = contentModel.answer;
                        }
                        continue;
                    }
                    if (contentModel.questionId == "14")
                    {
                        SecondhandSmokingHistoryTextBox.Enabled = false;
                        if (int.Parse(contentModel.answer) > 0)
                        {
                            SetupControlFontBold(SecondhandSmokingHistoryTextBox);
                            SecondhandSmokingHistoryTextBox.Text = contentModel.answer;
                        }
                        continue;
                    }
                    if (contentModel.questionId == "15")
                    {
                        weidthTextBox.Enabled = heightTextBox.Enabled = false;

                        SetupControlFontBold(BMILabel);
                        // The stored BMI is appended to the label's formula text with two
                        // decimals, for example "22.4913" becomes "22.49".
                        BMILabel.Text += float.Parse(contentModel.answer).ToString("0.00");
                        continue;
                    }

                    var panel = panels[i];
                    if (panel != null)
                    {
                        // index counts only radio buttons. It equals the save-side Controls index
                        // because these option panels hold nothing else. Order follows Controls,
                        // not screen position; for example, in q5Panel index 0 is the 6-point
                        // "walking on flat ground" option.
                        int index = 0;
                        foreach (var control in panel.Controls)
                        {
                            if (control is RadioButton)
                            {
                                var rb = control as RadioButton;
                                rb.Enabled = false;
                                if (index.ToString() == contentModel.answer)
                                {
                                    SetupControlFontBold(rb);
                                    rb.Checked = true;
                                }

                                index++;
                            }
                        }
                    }
                }
            }
            else
            {
                BMILabel.Visible = false;
            }
        }

        void item_MouseClick(object sender, MouseEventArgs e)
        {
            // Moves focus to the scroll panel, which also keeps the mouse wheel scrolling the
            // questionnaire.
            contentPanel.Select();
        }

        private void radioButton16_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButton15_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            // Options 1 to 4 of 2.1 reveal the minutes and years rows and grow the block to 380
            // pixels (280 + 60 + 40).
            questPanel2_2.Visible = true;
            questPanel2_3.Visible = true;
            questPanel2_1.Height = 380;
        }

        private void radioButton13_CheckedChanged(object sender, EventArgs e)
        {
            // 没有 and 不知道 hide both follow-up rows and shrink the block back to 280 pixels,
            // matching the case where CheckQuestion2IsFinish does not require the text boxes.
            questPanel2_2.Visible = false;
            questPanel2_3.Visible = false;
            questPanel2_1.Height = 280;
        }

        private void SecondhandSmokingTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A space becomes '\0', which then falls below '0' and is rejected like any other
            // non-digit; backspace (8) is let through so digits can be deleted.
            if (e.KeyChar == ' ') e.KeyChar = '\0';
            if (e.KeyChar == 8) return;
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                e.Handled = true;
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // All seven checks run before any is tested, so every unanswered question shows its
            // red alert at once instead of only the first one.
            bool panel1Complete = CheckQuestionIsFinish(questPanel1);
            bool panel2Complete = CheckQuestion2IsFinish();
            bool panel3Complete = CheckQuestion3IsFinish();
            bool panel4Complete = CheckQuestionIsFinish(questPanel4);
            bool panel5Complete = CheckQuestionIsFinish(questPanel5);
            bool panel6Complete = CheckQuestionIsFinish(questPanel6);
            bool panel7Complete = CheckQuestionIsFinish(questPanel7);
            // Same ten-slot layout the Load handler reads: slot i becomes questionId 10+i, and
            // slots 2 to 5 carry the 2.1, 2.2, 2.3 and BMI answers.
            Panel[] panels = { q1Panel, q2Panel, null, null, null, null, q4Panel,
                q5Panel, q6Panel, q7Panel};
            if (panel1Complete)
            {
                if (panel2Complete)
                {
                    if (panel3Complete)
                    {
                        if (panel4Complete)
                        {
                            if (panel5Complete)
                            {
                                if (panel6Complete)
                                {
                                    if (panel7Complete)
                                    {
                                        List<QuestionnaireContentAPIModel> contentModels = new List<QuestionnaireContentAPIModel>();
                                        int totalScore = 0;
                                        for (int i = 0; i < panels.Length; i++)
                                        {
                                            var contentModel = new QuestionnaireContentAPIModel();
                                            contentModel.questionId = (10 + i).ToString();
                                            //计算得分
                                            if (i == 2 ||
                                                i == 3 ||
                                                i == 4 ||
                                                i == 5)
                                            {
                                                // -99999 marks slots 2 to 4 as unscored; the BMI
                                                // slot overwrites it with a real score below.
                                                contentModel.score = "-99999";
                                                float anwser = 0;
                                                //特殊处理
                                                if (i == 2)
                                                {
                                                    for (int j = 0; j < q2_1Panel.Controls.Count; j++)
                                                    {
                                                        var control = q2_1Panel.Controls[j];
                                                        if (control is RadioButton)
                                                        {
                                                            var rb = control as RadioButton;
                                                            if (rb.Checked)
                                                            {
                                                                // Stores the Controls index, so "不知道" saves as 3 and
                                                                // "没有" as 5, not their screen positions.
                                                                anwser = j;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (i == 3)
                                                {
                                                    if (!string.IsNullOrEmpty(SecondhandSmokingTextBox.Text.ToString()))
                                                    {
                                                        // An empty box leaves the answer at 0; that happens
                                                        // only when 2.1 is 没有 or 不知道, and those answers are
                                                        // replaced with -99999 after the loop.
                                                        anwser = int.Parse(SecondhandSmokingTextBox.Text.ToString());
                                                    }
                                                }
                                                else if (i == 4)
                                                {
                                                    if (!string.IsNullOrEmpty(SecondhandSmokingHistoryTextBox.Text.ToString()))
                                                    {
                                                        anwser = int.Parse(SecondhandSmokingHistoryTextBox.Text.ToString());
                                                    }

                                                }
                                                else
                                                {
                                                    //BMI计算
                                                    int height = int.Parse(heightTextBox.Text.Trim().ToString());
                                                    int weidth = int.Parse(weidthTextBox.Text.Trim().ToString());
                                                    // Height is in centimetres, so height² × 0.0001
                                                    // gives square metres. For example, 170 cm and 65 kg
                                                    // give 65 / 2.89 ≈ 22.49, which falls in the 18.5–24
                                                    // band and scores 4.
                                                    anwser = weidth / (float)(height * height * 0.0001);
                                                    int score = 0;
                                                    // Lower BMI scores higher: 28 and above gives 0, 24
                                                    // to 28 gives 1, 18.5 to 24 gives 4, and below 18.5
                                                    // gives 7.
                                                    if (anwser >= 28)
                                                    {
                                                        score = 0;
                                                    }
                                                    else if (anwser >= 24)
                                                    {
                                                        score = 1;
                                                    }
                                                    else if (anwser >= 18.5)
                                                    {
                                                        score = 4;
                                                    }
                                                    else
                                                    {
                                                        score = 7;
                                                    }
                                                    contentModel.score = score.ToString();
                                                    totalScore += score;
                                                }
                                                contentModel.answer = anwser.ToString();
                                            }
                                            else
                                            {
                                                string score = "";
                                                int index = 0;
                                                var panel = panels[i];
                                                for (int j = 0; j < panel.Controls.Count; j++)
                                                {
                                                    var control = panel.Controls[j];
                                                    if (control is RadioButton)
                                                    {
                                                        var rb = control as RadioButton;
                                                        if (rb.Checked)
                                                        {
                                                            // The score is read from the option text between
                                                            // full-width brackets. For "50～59岁（4）", splitting on
                                                            // "（" gives "4）" and splitting that on "）" gives
                                                            // "4". An option text without these brackets would
                                                            // make the index throw.
                                                            score = rb.Text.Split(new string[] { "（" }, StringSplitOptions.None)[1];
                                                            index = j;
                                                        }
                                                    }
                                                }
                                                contentModel.score = score.Split(new string[] { "）" }, StringSplitOptions.None)[0];
                                                contentModel.answer = index.ToString();
                                                // Combined with the fixed options and the BMI score,
                                                // the total can reach 11+5+7+5+6+1+3 = 38.
                                                totalScore += int.Parse(contentModel.score);
                                            }
                                            contentModels.Add(contentModel);
                                        }
                                        // Indices 3 and 4 are questionIds 13 and 14. Marking them
                                        // -99999 tells the reader that the minutes and years
                                        // questions were skipped.
                                        if (rbQ2_1_5.Checked || rbQ2_1_6.Checked)
                                        {
                                            var model3 = contentModels[3];
                                            var model4 = contentModels[4];
                                            model3.answer = "-99999";
                                            model4.answer = "-99999";
                                        }
                                        string json = JsonConvert.SerializeObject(contentModels);
                                        var parameters = new Dictionary<string, object>();
                                        parameters["content"] = json;
                                        // Type "3" identifies this record as the COPD
                                        // questionnaire, as the comment beside it says.
                                        parameters["type"] = "3";//慢阻肺
                                        parameters["score"] = totalScore;
                                        parameters["patientId"] = PatientId;
                                        // Stored in the field because the local total is out of
                                        // scope when AddQestionnaireSuccess runs.
                                        this.totalScore = totalScore;
                                        ResponseLister callBack = new ResponseLister();
                                        callBack.ResponseSuccess = AddQestionnaireSuccess;
                                        DetectionClient.GetInstance().AddQestionnaire(parameters, callBack);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /*保存慢阻肺问卷成功*/
        private void AddQestionnaireSuccess(object response, Dictionary<string, object> parames)
        {
            // The form is closed first and the result dialog is then shown modally, both inside
            // Invoke so they run on this form's UI thread.
            this.Invoke(new Action(() =>
            {
                Close();
                AlertQuestionnaireResultForm crForm = new AlertQuestionnaireResultForm();
                // A total of 16 or more adds the advice to see a doctor; below that, the result
                // text is hidden and only the score is shown.
                if (totalScore >= 16)
                {
                    crForm.Result = "建议您找医生进一步检查";
                }
                else
                {
                    crForm.ShowResult = false;
                }
                crForm.Score = this.totalScore.ToString();
                crForm.Title = this.Text;
                crForm.ShowDialog();
            }));
        }



        private bool CheckQuestion3IsFinish()
        {
            bool ret = false;
            // Only checks that both boxes are non-empty; the KeyPress filter and MaxLength 3 limit
            // the contents to at most three digits.
            if (!string.IsNullOrEmpty(heightTextBox.Text.Trim()) &&
                !string.IsNullOrEmpty(weidthTextBox.Text.Trim()))
            {
                ret = true;
            }
            alertQuest3Label.Visible = !ret;
            return ret;
        }
        /*是否填写了具体数值*/
        private bool CheckQuestion2IsFinish()
        {
            bool ret = false;
            Func<Panel, bool> checkPanelIsSelected = (panel) =>
            {
                foreach (var control in panel.Controls)
                {
                    if (control is RadioButton)
                    {
                        var rb = control as RadioButton;
                        if (rb.Checked)
                        {
                            return true;
                        }
                    }
                }
                return false;
            };
            // Both the smoking amount and the 2.1 exposure days must be chosen. After that, 没有 or
            // 不知道 is enough on its own; the other four options also need both text boxes filled.
            if (checkPanelIsSelected(q2Panel) &&
                checkPanelIsSelected(q2_1Panel))
            {
                if (rbQ2_1_5.Checked || rbQ2_1_6.Checked)
                {
                    ret = true;
                }
                if (checkPanelIsSelected(q2_1Panel) &&
               !string.IsNullOrEmpty(SecondhandSmokingTextBox.Text.Trim()) &&
               !string.IsNullOrEmpty(SecondhandSmokingHistoryTextBox.Text.Trim()))
                {
                    ret = true;
                }
            }

            alertQuest2Label.Visible = !checkPanelIsSelected(q2Panel);
            alertQuest2_1Label.Visible = !checkPanelIsSelected(q2_1Panel);
            // These two alerts follow the boxes even when 2.1 is 没有 or 不知道, but their rows are
            // hidden then, so the alerts stay out of sight.
            alertQuest2_2Label.Visible = string.IsNullOrEmpty(SecondhandSmokingTextBox.Text.Trim());
            alertQuest2_3Label.Visible = string.IsNullOrEmpty(SecondhandSmokingHistoryTextBox.Text.Trim());
            return ret;
        }

        private bool CheckQuestionIsFinish(Panel panel)
        {
            bool selected = false;
            foreach (var item in panel.Controls)
            {
                // Only the option panels (q1Panel, q4Panel and so on) have a "q" in their Name;
                // the header panels such as panel3 do not, so only radio buttons are cast here.
                if (item is Panel && (item as Panel).Name.Contains("q"))
                {
                    foreach (var control in (item as Panel).Controls)
                    {
                        var btn = control as RadioButton;
                        if (btn.Checked)
                        {
                            selected = true;
                        }
                    }
                }
            }
            // Each of the five panels passed in has one hidden "请选择" label in its header, so the
            // lookup returns a label here.
            var label = GetAlertLabelWithPanel(panel);
            label.Visible = !selected;
            return selected;
        }

        private DALabel GetAlertLabelWithPanel(Panel panel)
        {
            // Matches by the label's text, so changing the "请选择" wording would make this return
            // null and break CheckQuestionIsFinish.
            foreach (var item in panel.Controls)
            {
                if (item is Panel)
                {
                    foreach (var control in (item as Panel).Controls)
                    {
                        if (control is DALabel && (control as DALabel).Text == "请选择")
                        {
                            return control as DALabel;
                        }
                    }
                }
            }
            return null;
        }

        private void SetupControlFontBold(System.Windows.Forms.Control control)
        {
            // Marks a stored answer by giving the control a new bold 宋体 font at its current size.
            FontFamily fontFamily = new FontFamily("宋体");
            Font font = new Font(fontFamily, control.Font.Size, FontStyle.Bold);
            control.Font = font;
        }
    }
}

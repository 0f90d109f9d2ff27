/*
 * Shows the eight-question CAT form, either for filling in or as a read-only view of a saved
 * record. If Questionnaire is set before the form loads, its Content JSON is parsed, and each
 * saved answer is checked and shown in bold while the options are disabled and the bottom bar is
 * hidden. Otherwise the user picks one option, 0 to 5, for each question. The save handler checks
 * that all eight are answered, adds the picked values into score and sends one entry per question
 * through DetectionClient. The success callback reads the same score field to choose a severity
 * band and show the result form.
 */
using BasicModule;
using BasicModule.Questionnaire.Model;
using DetectionSystem.Control;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DetectionSystem.Views.Questionnaire
{
    public partial class AlertCATQuestionnaireForm : Form
    {
        /// <summary>
        /// Sent as the patientId parameter when the questionnaire is saved.
        /// </summary>
        public string PatientId;
        /// <summary>
        /// When this is non-null at load time, the form opens as a read-only view of this record
        /// instead of an input form.
        /// </summary>
        public QuestionnaireAPIModel Questionnaire = null;
        List<QuestionnaireContentAPIModel> questionaireContentList = new List<QuestionnaireContentAPIModel>();
        /// <summary>
        /// Running total written by saveButton_Click and later read by AddQestionnaireSuccess to
        /// pick the result text.
        /// </summary>
        int score = 0;
        /// <summary>
        /// Grids in question order, so index i holds question i + 1; load and save both rely on
        /// this order.
        /// </summary>
        private TableLayoutPanel[] tplList = null;
        public AlertCATQuestionnaireForm()
        {
            InitializeComponent();
            tplList=new TableLayoutPanel[]{
                    tplQuest1,
                    tplQuest2,
                    tplQuest3,
                    tplQuest4,
                    tplQuest5,
                    tplQuest6,
                    tplQuest7,
                    tplQuest8, 
                };
            // Leaves a 20-pixel margin on each side of the intro text, matching its left offset of
            // 20.
            this.daLabel2.Width = panel1.Width - 40;
            int screenh = Screen.PrimaryScreen.WorkingArea.Height;
            // Caps the height at 800 when the screen is tall enough; on a 700-pixel working area
            // the form becomes 660 high, and panel2 scrolls the rest.
            if (screenh >=800)
            {
                this.Height = 800;
            }
            else
            {
                this.Height = screenh - 40;
            }
            this.Text = "慢阻肺评估测试（CAT）";
            //初始化答题项
            for (int i = 0; i < tplList.Length; i++)
            {
                TableLayoutPanel tpl = tplList[i];
                // Removes the radio buttons from tab navigation in every grid.
                SetRadioButtonTabStop(tpl);
            }
            this.panel2.Select();
        }

        /// <summary>
        /// 加载需要查看的问卷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AlertCATQuestionnaireForm_Load(object sender, EventArgs e)
        {
            if (this.Questionnaire != null)
            {
                tplBottom.Visible = false;
                // Entry i is applied to tplList[i], so saved content is read in question order.
                List<QuestionnaireContentAPIModel> contentList = PfmRecordTool.JsonToModelList<QuestionnaireContentAPIModel>(this.Questionnaire.Content);
                for (int i = 0; i < contentList.Count; i++)
                {
                    QuestionnaireContentAPIModel content = contentList[i];
                    TableLayoutPanel currentTpl = tplList[i];
                    for (int j = 0; j < 6; j++)
                    {
                        // Answer buttons sit in row 1 at the even columns 0, 2, …, 10, with spacer
                        // columns between them.
                        System.Windows.Forms.Control ctrl = currentTpl.GetControlFromPosition(j * 2, 1);
                        if (ctrl is RadioButton)
                        {
                            RadioButton rbtn = ctrl as RadioButton;
                            rbtn.Enabled = false;
                            // Matches on the button caption, which is the value that
                            // saveButton_Click stores as answer.
                            if (rbtn.Text==content.answer)
                            {
                                FontFamily ff = new FontFamily("宋体");
                                Font newFont = new Font(ff, rbtn.Font.Size, FontStyle.Bold);
                                rbtn.Font = newFont;
                                rbtn.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存问卷，并计算总分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // All eight checks run before any branch, so every unanswered question shows its red
            // prompt at the same time, not only the first one.
            bool flag1 = CheckWheatherChecked(tplQuest1, alertQuestion1Label);
            bool flag2 = CheckWheatherChecked(tplQuest2, alertQuestion2Label);
            bool flag3 = CheckWheatherChecked(tplQuest3, alertQuestion3Label);
            bool flag4 = CheckWheatherChecked(tplQuest4, alertQuestion4Label);
            bool flag5 = CheckWheatherChecked(tplQuest5, alertQuestion5Label);
            bool flag6 = CheckWheatherChecked(tplQuest6, alertQuestion6Label);
            bool flag7 = CheckWheatherChecked(tplQuest7, alertQuestion7Label);
            bool flag8 = CheckWheatherChecked(tplQuest8, alertQuestion8Label);
            if (flag1)
            {
                if (flag2)
                {
                    if (flag3)
                    {
                        if (flag4)
                        {
                            if (flag5)
                            {
                                if (flag6)
                                {
                                    if (flag7)
                                    {
                                        if (flag8)
                                        {
                                            List<QuestionnaireContentAPIModel> questList = new List<QuestionnaireContentAPIModel>();
                                            // Reset so that pressing save again does not add onto
                                            // the previous total.
                                            score = 0;
                                            for (int i = 0; i < tplList.Length; i++)
                                            {
                                                QuestionnaireContentAPIModel quest = new QuestionnaireContentAPIModel();
                                                // The value of the checked button is both stored for
                                                // this question and added to score through the ref
                                                // parameter.
                                                int num = CalculateScore(tplList[i],ref score);
                                                quest.score = num.ToString();
                                                // answer and score hold the same number, the caption
                                                // of the chosen button, which is the text the load
                                                // path compares against.
                                                quest.answer = num.ToString();
                                                // Question ids are 1-based and follow the tplList
                                                // order.
                                                quest.questionId = (i + 1).ToString();
                                                questList.Add(quest);
                                            }
                                            string content = JsonConvert.SerializeObject(questList);
                                            Dictionary<string, object> parames = new Dictionary<string, object>();
                                            parames["content"] = content;
                                            parames["type"] = "1";
                                            parames["score"] = score;
                                            parames["patientId"] = PatientId;
                                            // The form is closed and the result is shown only from
                                            // the success handler.
                                            ResponseLister rl = new ResponseLister();
                                            rl.ResponseSuccess += AddQestionnaireSuccess;
                                            DetectionClient.GetInstance().AddQestionnaire(parames, rl);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查该考题是否进行了选择
        /// </summary>
        /// <param name="tpl"></param>
        /// <param name="lbl"></param>
        /// <returns></returns>
        private bool CheckWheatherChecked(TableLayoutPanel tpl, DALabel lbl)
        {
            // Looks at the same six cells as the load path; any checked button counts as answered.
            bool flag = false;
            for (int i = 0; i < 6; i++)
            {
                System.Windows.Forms.Control ctrl = tpl.GetControlFromPosition(i * 2, 1);
                if (ctrl is RadioButton)
                {
                    RadioButton rbtn=ctrl as RadioButton;
                    if (rbtn.Checked)
                    {
                        flag = true;
                    }

                }
            }
            // Shows the red prompt for this question when nothing is picked and hides it again
            // once an answer is picked.
            if (flag)
            {
                lbl.Visible = false;
            }
            else
            {
                lbl.Visible = true;
            }
            return flag;
        }


        /// <summary>
        /// 计算该考题分数
        /// </summary>
        /// <param name="tpl"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        private int CalculateScore(TableLayoutPanel tpl,ref int score)
        {
            // Stays 0 when no button is checked; the save path only calls this after every
            // question has passed the answered check.
            int num = 0;
            for (int i = 0; i < 6; i++)
            {
                System.Windows.Forms.Control ctrl = tpl.GetControlFromPosition(i * 2, 1);
                if (ctrl is RadioButton)
                {
                    RadioButton rbtn = ctrl as RadioButton;
                    int a;
                    // The caption must parse as an integer before it is added. Captions run from 0
                    // to 5, so eight questions total 0 to 40; for example, answers 0,1,2,3,4,5,0,1
                    // give 16.
                    if (rbtn.Checked && int.TryParse(rbtn.Text,out a))
                    {
                        num = int.Parse(rbtn.Text);
                        score += num;

                    }
                }
            }
            return num;
        }

        /// <summary>
        /// 设置tabstop为false
        /// </summary>
        /// <param name="tp"></param>
        private void SetRadioButtonTabStop(TableLayoutPanel tp)
        {
            for (int j = 0; j < 6; j++)
            {
                System.Windows.Forms.Control ctrl = tp.GetControlFromPosition(j * 2, 1);
                if (ctrl is RadioButton)
                {
                    RadioButton rb = ctrl as RadioButton;
                    rb.TabStop = false;
                }
            }
        }

        /// <summary>
        /// 添加问卷成功
        /// </summary>
        /// <param name="response"></param>
        /// <param name="parames"></param>
        private void AddQestionnaireSuccess(object response, Dictionary<string, object> parames)
        {
            // Closing the form and opening the result dialog both run through Invoke on the form's
            // thread.
            this.Invoke(new Action(() =>
            {
                this.Close();
                string result = "";
                // Bands are 0–10, 11–20, 21–30 and above 30; a total of 16 falls in the second
                // band.
                if (score <= 10)
                {
                    result = "COPD“轻微影响”";
                }
                else if (score <= 20)
                {
                    result = "COPD“中等影响”";
                }
                else if (score <= 30)
                {
                    result = "COPD“严重影响”";
                }
                else
                {
                    result = "COPD“非常严重影响”";
                }
                AlertQuestionnaireResultForm form = new AlertQuestionnaireResultForm();
                // The result form takes the title that the constructor set.
                form.Title = this.Text;
                form.Score = score.ToString();
                form.Result = result;
                form.ShowDialog();
            }));
            
        }

    }
}

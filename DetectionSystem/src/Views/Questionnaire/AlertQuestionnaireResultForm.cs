/*
 * Modal dialog showing a questionnaire's total score and an optional result line. The caller sets
 * Score, Result and ShowResult after construction and before showing, because the labels read them
 * only in the Load handler.
 */
using DetectionSystem.Control;
using DetectionSystem.Views.Vendor.Forms;
using OtherSystem;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.Questionnaire
{
    /// <summary>
    /// Result of a saved questionnaire: its total score and, unless ShowResult is false, the
    /// result line.
    /// </summary>
    public class AlertQuestionnaireResultForm : AlertBaseForm
    {
        public string Score;
        public string Result;
        public bool ShowResult = true;
        private DALabel scoreLabel = new DALabel();
        private DALabel resultLabel = new DALabel();

        public AlertQuestionnaireResultForm()
        {
            ClientSize = new Size(400, 200);
            Font = new Font("宋体", 12F);
            scoreLabel.SetBounds(20, 30, 360, 30);
            resultLabel.SetBounds(20, 75, 360, 30);
            scoreLabel.TextAlign = resultLabel.TextAlign = ContentAlignment.MiddleCenter;
            DAButton okButton = new DAButton();
            okButton.SetBounds(140, 135, 120, 36);
            okButton.Text = "确定";
            okButton.Click += (s, e) => Close();
            Controls.AddRange(new System.Windows.Forms.Control[] { scoreLabel, resultLabel, okButton });
            // The fields are read at Load rather than in the constructor so object initializers
            // can set them first. Changes made after the form has loaded are not shown.
            Load += (s, e) =>
            {
                scoreLabel.Text = "总分：" + Score;
                resultLabel.Text = Result;
                resultLabel.Visible = ShowResult;
            };
        }
    }
}

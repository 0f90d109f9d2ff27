/*
 * Tests the two questionnaire forms by reaching their private methods and fields through
 * reflection, so the checks run against the forms' own scoring and completion logic instead of
 * their save buttons. Call invokes a non-public instance method by name, and Field reads a
 * non-public instance field by name and casts it. The CAT test picks options inside each item's
 * TableLayoutPanel, and the COPD-SQ test picks one option in a question's panel.
 */
using System.Reflection;
using System.Windows.Forms;
using DetectionSystem.Views.Questionnaire;
using Xunit;

namespace DetectionSystem.Tests
{
    public class QuestionnaireTests
    {
        /// <summary>
        /// Only non-public instance methods are looked up, so the name must match a private or
        /// protected method exactly; an unknown name leaves GetMethod null and the Invoke call
        /// throws.
        /// </summary>
        private static object Call(object form, string name, params object[] args)
        {
            // Reflection copies any ref or out parameter back into args after the call, which the
            // score loop below relies on.
            return form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // CAT: eight items scored by the chosen option (0-5); an unanswered item shows its prompt
        // and stops the save, and answering it hides the prompt again.
        [Fact]
        public void CatSumsTheChosenOptionsAndReportsAnUnansweredItem()
        {
            using (AlertCATQuestionnaireForm form = new AlertCATQuestionnaireForm())
            {
                form.Show();
                int[] answers = { 1, 2, 3, 0, 5, 4, 2, 1 };
                TableLayoutPanel[] items = new TableLayoutPanel[8];
                for (int i = 0; i < 8; i++)
                {
                    items[i] = Field<TableLayoutPanel>(form, "tplQuest" + (i + 1));
                    // Item three (index 2) is left blank so its prompt can be checked; each other
                    // item gets the option worth n, found at column 2n of row 1.
                    if (i != 2)
                    {
                        ((RadioButton)items[i].GetControlFromPosition(answers[i] * 2, 1)).Checked = true;
                    }
                }
                DetectionSystem.Control.DALabel prompt = Field<DetectionSystem.Control.DALabel>(form, "alertQuestion3Label");
                // With no option chosen in the item, the check returns false and makes the prompt
                // label visible.
                Assert.False((bool)Call(form, "CheckWheatherChecked", items[2], prompt));
                Assert.True(prompt.Visible);

                ((RadioButton)items[2].GetControlFromPosition(answers[2] * 2, 1)).Checked = true;
                Assert.True((bool)Call(form, "CheckWheatherChecked", items[2], prompt));
                Assert.False(prompt.Visible);

                // The same array is passed to every call, so args[1] carries the running total
                // between items: 1+2+3+0+5+4+2+1 gives 18.
                object[] args = { null, 0 };
                for (int i = 0; i < 8; i++)
                {
                    args[0] = items[i];
                    Call(form, "CalculateScore", args);
                }
                Assert.Equal(18, (int)args[1]);
            }
        }

        // COPD-SQ: a question counts as answered once one of its options is chosen.
        [Fact]
        public void CopdSqQuestionIsFinishedOnlyWithAChosenOption()
        {
            using (AlertCOPDSQQuestionnaireForm form = new AlertCOPDSQQuestionnaireForm())
            {
                Panel question = Field<Panel>(form, "questPanel1");
                Assert.False((bool)Call(form, "CheckQuestionIsFinish", question));
                // The loop stops after the first control, and the cast expects that control to be
                // a RadioButton.
                foreach (System.Windows.Forms.Control option in Field<Panel>(form, "q1Panel").Controls)
                {
                    ((RadioButton)option).Checked = true;
                    break;
                }
                Assert.True((bool)Call(form, "CheckQuestionIsFinish", question));
            }
        }
    }
}

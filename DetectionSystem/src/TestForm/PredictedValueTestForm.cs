/*
 * Reads sex, ethnicity code, height and weight from the form, along with the birth date, and gets
 * a predicted result from PredictedPfmManager. It then writes every public property of that result
 * as "name:value" lines into the text box. If any numeric field fails to parse, a message is shown
 * and nothing is generated.
 */
using BasicModule;
using System;
using System.Data;
using System.Windows.Forms;
using Tool;
using static Tool.ToolManager;

namespace DetectionSystem.TestForm
{
    public partial class PredictedValueTestForm : Form
    {
        public PredictedValueTestForm()
        {
            InitializeComponent();
        }

        private void btn_generate_Click(object sender, EventArgs e)
        {
            // Age comes from the birth date converted to a timestamp string, and it is computed
            // before any field is validated.
            int age = ToolManager.GetMoreAccurateAge(ConvertToTimeStamp(dt_brith.Value).ToString());
            
            if (int.TryParse(tb_sex.Text.Trim(), out int sex) == false)
            {
                MessageBox.Show("性别有误");
                return;
            }
            if (int.TryParse(tb_ethnicity.Text.Trim(), out int en) == false)
            {
                MessageBox.Show("人种有误");
                return;
            }
            if (double.TryParse(tb_height.Text.Trim(), out double height) == false)
            {
                MessageBox.Show("身高有误");
                return;
            }
            if (double.TryParse(tb_weight.Text.Trim(), out double weight) == false)
            {
                MessageBox.Show("体重有误");
                return;
            }
            // Assigning rather than appending clears earlier output; the age is printed scaled by
            // 0.1, so 250 shows as 25.
            tb_data.Text = "age:" + age*0.1+"\r\n";
            var result= PredictedPfmManager.GetInstance().GetPredicatedPfm(sex, age, height, weight, "1",1, en);

            // Reflection lists every public property of the result, so new properties appear
            // without changing this loop.
            var t = result.GetType();
            var ps = t.GetProperties();
            foreach (var pi in ps)
            {
                tb_data.Text += pi.Name+":"+pi.GetValue(result, null)+ "\r\n";
            }
        }
    }
}

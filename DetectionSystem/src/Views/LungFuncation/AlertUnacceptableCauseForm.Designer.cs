using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DetectionSystem.Control;
using DetectionSystem.Properties;
using DetectionSystem.Views.Vendor.Forms;
using System.Drawing;

namespace DetectionSystem.Views.LungFuncation
{
    /// <summary>
    /// 不合格项页面
    /// </summary>
    public class AlertUnacceptableCauseForm : AlertBaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AlertUnacceptableCauseForm(List<String> errorList)
        {
            InitializeComponent();
            var itemHight = 0;

            for (var i = 0; i < errorList.Count; i++)
            {
                // 计算图片位置
                var pictureY = itemHight + 30;
                var pictureX = 50;
                var picturePoint = new Point(pictureX, pictureY);
                PictureBox pictureError = new PictureBox();
                pictureError.Location = picturePoint;
                pictureError.Size = new Size(13, 13);
                pictureError.Image = Resources.RedError;
                pictureError.SizeMode = PictureBoxSizeMode.StretchImage;
                Controls.Add(pictureError);

                // 计算内容坐标
                var labelX = 74;
                var labelY = pictureY - 2;
                String errorContent = errorList[i];
                var labelPoint = new Point(labelX, labelY);
                DALabel label = new DALabel();
                label.Text = errorContent;
                label.Location = labelPoint;
                label.Size = new Size(350, 30);
                label.Font = ResourceCulture.GetFont(9f);
                label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                Controls.Add(label);
                //获取字体长度，用于高度赋值
                itemHight += 20 + (int)FormManager.GetInstance().GetStringHeight(label.Text, this, label.Font, label.Width);
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AlertUnacceptableCauseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(444, 226);
            this.Name = "AlertUnacceptableCauseForm";
            this.Text = ResourceCulture.GetString("workLedgerFormNoteTitle");
            this.Title = ResourceCulture.GetString("workLedgerFormNoteTitle");
            this.ResumeLayout(false);
        }
        #endregion
    }
}

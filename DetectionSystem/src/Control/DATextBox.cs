/*
 * Text box that shows the placeholder in gray 9 pt text while empty and unfocused, and switches to
 * black 12 pt input on focus. The gray ForeColor itself marks placeholder mode: GotFocus clears
 * the text only while that color is set. For password boxes the mask is dropped while the
 * placeholder shows and restored on focus. Enter is swallowed, so the multiline box never gets a
 * line break from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Control
{
    public class DATextBox : TextBox
    {
        string placeholder;
        bool secureTextEntry;

        public bool SecureTextEntry
        {
            get
            {
                return secureTextEntry;
            }
            set
            {
                this.secureTextEntry = value;
                // Only turns masking on; setting false leaves PasswordChar unchanged.
                if (this.secureTextEntry) {
                    this.PasswordChar = '*';
                }
            }
        }

        public bool IsEmpty
        {
            get {
                if (string.IsNullOrEmpty(this.placeholder)) {
                    return string.IsNullOrEmpty(this.Text);
                }
                // With a placeholder set, the box counts as empty only while its text equals the
                // placeholder, so typed text identical to it also counts as empty.
                return this.placeholder == this.Text;
            }
        }

        public String Placeholder
        {
            get { return placeholder; }
            set
            {
                placeholder = value;
                // Shown at once only if the box holds nothing but whitespace.
                if (this.placeholder != null && this.Text.Trim().Length == 0)
                {
                    this.SetPlaceholderLostFocus();
                }
            }
        }

        public DATextBox()
        {
            InitializeComponent();

            this.Multiline = true;
            this.KeyPress += textBox_KeyPress;


            this.Font = ResourceCulture.GetFont(12);
            this.TextChanged += textbox_TextChanged;
            this.GotFocus += textBox_GotFocus;
            this.LostFocus += textBox_LostFocus;
        }

        private void textBox_GotFocus(object sender, EventArgs e) {
            if (this.ForeColor == CommonColor.TextColorWithBreathLightGray)
            {
                this.SetPlaceholderGotFocus();
            }
        }

        private void textBox_LostFocus(object sender, EventArgs e) {
            TextBox textBox = sender as TextBox;
            if (textBox.Text.Trim().Length == 0 && !string.IsNullOrEmpty(this.placeholder))
            {
                this.SetPlaceholderLostFocus();
            }
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as '\r'; marking it handled stops the multiline box from inserting a
            // line break.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        private void textbox_TextChanged(object sender, EventArgs e)
        {
        }

        private void SetPlaceholderGotFocus() {
            if (this.secureTextEntry)
            {
                this.PasswordChar = '*';
            }

            this.ForeColor = Color.Black;
            this.Text = "";
            this.Font = ResourceCulture.GetFont(12);
        }

        private void SetPlaceholderLostFocus() {

            if (this.secureTextEntry)
            {
                // '\0' turns masking off so the placeholder is readable.
                this.PasswordChar = '\0';
            }
            this.Text = this.placeholder;
            this.ForeColor = CommonColor.TextColorWithBreathLightGray;
            this.Font = ResourceCulture.GetFont(9);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        
        private System.ComponentModel.IContainer components = null;
    }
}

/*
 * Defines a flat button drawn as a one-pixel coloured outline on white, with helpers that restyle
 * it. DefaultColor supplies the accent colour and falls back to blue while unset. Checked switches
 * between a filled look and an outline look. ReadOnly greys out the button and disables it.
 * BorderColor recolours both the border and the text at once.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace OtherSystem
{
    public class BorderButton : Button
    {       
         Color _blue = Color.FromArgb(0,141,255);    
         Color _darkGray = Color.FromArgb(230,231,234); 

        /// <summary>
        /// This property is write-only, and it overwrites ForeColor as well as the border colour.
        /// </summary>
        public Color BorderColor
        {
            set { 
                FlatAppearance.BorderColor = value; 
                ForeColor = value; 
            }
        }

        private Color defaultColor;
        public Color DefaultColor
        {
            get { 
                // An unset Color field equals Color.Empty, so the getter stores and returns blue.
                // Assigning Color.Empty later also falls back to blue.
                if(defaultColor ==  Color.Empty){                    
                    defaultColor=_blue;
                }
                return  defaultColor;
            }
            set { defaultColor = value; }
        }

        bool check;
        public bool Checked
        {
            get { return check; }
            set
            {
                check = value;
                
                // Checked fills the button with the accent colour and white text. Unchecked
                // reverses this, giving accent-coloured text on white.
                if (value)
                { 
                    this.BackColor = DefaultColor;
                    this.ForeColor = Color.White;


                }
                else
                {      
                    this.BackColor = Color.White;
                    this.ForeColor = DefaultColor;
                }
            }
        }

        public bool ReadOnly
        {
            set
            {               
                if(value){
                    this.ForeColor = _darkGray;
                    this.FlatAppearance.BorderColor = _darkGray;                                                                                  
                    this.Enabled = false;
                }else{
                    // Clearing ReadOnly sets the text to the fixed blue, while the border takes
                    // DefaultColor.
                    this.ForeColor = _blue;
                    this.FlatAppearance.BorderColor = DefaultColor;                                        
                    this.Enabled = true;
                }
            }
        }

        public BorderButton()
            : base()
        {
            InitializeComponent();
           
            this.FlatStyle = FlatStyle.Flat;
            this.BackColor = Color.White;              
            // DefaultColor is read here before any caller can set it, so a new button always
            // starts blue. Changing DefaultColor later recolours nothing until Checked or ReadOnly
            // is set.
            this.ForeColor = DefaultColor;
            this.FlatAppearance.BorderColor = DefaultColor; ;
            this.FlatAppearance.BorderSize = 1;
            this.Height = 30;
            this.Font = new System.Drawing.Font("宋体", 12f);
        }

        private System.ComponentModel.IContainer components = null;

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
    }
}

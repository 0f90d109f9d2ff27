using System.Drawing;
using System.Windows.Forms;

namespace DetectionSystem.Views.QC
{
    /// <summary>
    /// Stroke counts beside a QCCurveChartView: each count is drawn in its flow band, at the pixel
    /// Ys the chart gives (12, 5, 1.5, 0, -1.5, -5, -12 L/s). Expiration (x) bands lie above
    /// zero, inspiration (i) bands below. CC shows the middle bands only, LV all six.
    /// </summary>
    public class QCCurveNumberView : UserControl
    {
        private int[] _criticalYs;
        private CurveConfig _config;
        private CurveType _type;
        // Counts in band order from the top: Hx, Mx, Lx, Li, Mi, Hi.
        private int[] _counts = new int[6];

        public int Hx { set { SetCount(0, value); } }
        public int Mx { set { SetCount(1, value); } }
        public int Lx { set { SetCount(2, value); } }
        public int Li { set { SetCount(3, value); } }
        public int Mi { set { SetCount(4, value); } }
        public int Hi { set { SetCount(5, value); } }

        public QCCurveNumberView()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public void InitForm(Rectangle chartRect, CurveConfig config, int[] criticalYs, CurveType type)
        {
            _config = config;
            _criticalYs = criticalYs;
            _type = type;
            Invalidate();
        }

        public void ClearData()
        {
            _counts = new int[6];
            Invalidate();
        }

        private void SetCount(int band, int value)
        {
            _counts[band] = value;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_criticalYs == null || _criticalYs.Length < 7)
            {
                return;
            }
            Color[] colors = new Color[] { CommonColor.HighColor, CommonColor.MidColor, CommonColor.LowColor, CommonColor.LowColor, CommonColor.MidColor, CommonColor.HighColor };
            Font font = _config != null && _config.FontLabel != null ? _config.FontLabel : Font;
            StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            for (int i = 0; i < 6; i++)
            {
                if (_type == CurveType.CurveTypeCC && i != 1 && i != 4)
                {
                    continue;
                }
                Rectangle band = new Rectangle(4, _criticalYs[i], Width - 8, _criticalYs[i + 1] - _criticalYs[i]);
                using (SolidBrush brush = new SolidBrush(colors[i]))
                {
                    e.Graphics.FillRectangle(brush, band);
                }
                e.Graphics.DrawString(_counts[i].ToString(), font, Brushes.Black, band, format);
            }
        }
    }
}

/*
 * Builds the extreme-speed page once and then reuses it. The patient and device entry spans both
 * rows of the first column, and six device tiles fill a 3-by-2 grid. Incoming PF-280 trials are
 * posted to the UI thread and handed to the tile whose Tag matches the device's slot.
 */
using System;
using System.Windows.Forms;
using DetectionSystem.Views.ExtremeSpeed;
using PfmDevicesPool;
using PfmDevicesPool.Data;

namespace DetectionSystem.Views.MainViews
{
    /// <summary>
    /// The extreme-speed page: the patient and device entry on the left and one tile per device
    /// slot (Tag 1000 + slot, slots 1 to 6 as ExtremeSpeedHomeItemControl numbers them).
    /// </summary>
    public partial class MainForm
    {
        private TableLayoutPanel extremeSpeedPanel;

        partial void ShowExtremeSpeedPage()
        {
            if (extremeSpeedPanel == null)
            {
                // The panel is created on the first visit only, so the tiles and their state
                // survive leaving and returning to the page.
                extremeSpeedPanel = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 2 };
                extremeSpeedPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                for (int i = 0; i < 3; i++)
                {
                    extremeSpeedPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
                }
                extremeSpeedPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
                extremeSpeedPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
                extremeSpeedPanel.Controls.Add(new ExtremeSpeedHomeItemControl() { Dock = DockStyle.Fill }, 0, 0);
                extremeSpeedPanel.SetRowSpan(extremeSpeedPanel.GetControlFromPosition(0, 0), 2);
                for (int slot = 1; slot <= 6; slot++)
                {
                    // Slot 4, for example, goes to column (4 - 1) % 3 + 1 = 1 and row (4 - 1) / 3
                    // = 1, the first tile of the second row.
                    extremeSpeedPanel.Controls.Add(new ExtremeSpeedItemControl(1000 + slot) { Dock = DockStyle.Fill }, (slot - 1) % 3 + 1, (slot - 1) / 3);
                }
            }
            // ShowPage has already cleared contentPanel, so this panel becomes its only content.
            contentPanel.Controls.Add(extremeSpeedPanel);
        }

        /// <summary>
        /// A PF-280 trial goes to the tile of the slot its device is bound to.
        /// </summary>
        partial void ExtremeSpeedDataReceived(PfmDataRecord record, PfmDevice device)
        {
            int index = ExtremeSpeedClient.GetInstance().GetIndexByDeviceSn(device.DeviceSN);
            // An index below 1 means the device has no slot, and the trial is dropped.
            if (extremeSpeedPanel == null || index < 1)
            {
                return;
            }
            // The record arrives on a driver thread, so the tile is updated through BeginInvoke on
            // the form's thread.
            BeginInvoke(new Action(() =>
            {
                foreach (System.Windows.Forms.Control control in extremeSpeedPanel.Controls)
                {
                    // Only tiles are checked against the Tag; the entry control in column 0 is
                    // skipped by the type test.
                    if (control is ExtremeSpeedItemControl && (int)control.Tag == 1000 + index)
                    {
                        ((ExtremeSpeedItemControl)control).DeviceDataReceived(record, device);
                    }
                }
            }));
        }
    }
}

// Stand-in for the DevComponents DotNetBar library (not served by any registry): its date input
// as the plain WinForms DateTimePicker. An empty value (ValueObject null) is the picker's
// unticked check box; setting or picking a date ticks it. The popup calendar's settings and its
// Today button are kept but not shown: the picker's own drop-down calendar is used, and the
// Today button's Click is never raised.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    public enum eDateTimePickerFormat { ShortDate, Custom }

    /// <summary>Settings of the drop-down button: kept only.</summary>
    public class DropDownButtonSettings
    {
        public eShortcut Shortcut { get; set; }

        public bool Visible { get; set; }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>Settings of the popup calendar: kept only.</summary>
    public class PopupCalendarSettings
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();

        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();

        public Size CalendarDimensions { get; set; }

        public bool ClearButtonVisible { get; set; }

        public DateTime DisplayMonth { get; set; }

        public bool TodayButtonVisible { get; set; }

        public CalendarButton TodayButton { get; } = new CalendarButton();
    }

    public class CalendarButton
    {
        public event EventHandler Click;
    }

    public class DateTimeInput : DateTimePicker, ISupportInitialize
    {
        public DateTimeInput()
        {
            ShowCheckBox = true;
            Checked = false;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public DropDownButtonSettings ButtonDropDown { get; } = new DropDownButtonSettings();

        public PopupCalendarSettings MonthCalendar { get; } = new PopupCalendarSettings();

        public bool IsPopupCalendarOpen { get; set; }

        public eDotNetBarStyle Style { get; set; }

        public new eDateTimePickerFormat Format
        {
            get { return base.Format == DateTimePickerFormat.Custom ? eDateTimePickerFormat.Custom : eDateTimePickerFormat.ShortDate; }
            set { base.Format = value == eDateTimePickerFormat.Custom ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short; }
        }

        public new DateTime Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                Checked = true;
            }
        }

        /// <summary>The date, or null when the input is empty.</summary>
        public object ValueObject
        {
            get { return Checked ? (object)base.Value : null; }
            set
            {
                if (value == null)
                {
                    Checked = false;
                }
                else
                {
                    Value = (DateTime)value;
                }
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            Checked = true;
            base.OnValueChanged(eventargs);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevComponents.Editors.ComboTree
{
    /// <summary>Only here so that the project's using directive of this namespace resolves.</summary>
    internal class NamespaceAnchor
    {
    }
}

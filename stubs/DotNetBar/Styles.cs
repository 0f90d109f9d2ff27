// Stand-in for the DevComponents DotNetBar library (not served by any registry): the style
// settings and enums that the project's designer code assigns. They are kept and do nothing;
// controls are drawn in the plain WinForms look.
namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { StyleManagerControlled, OfficeXP, Office2007, Office2010, Windows7 }

    public enum eCornerType { Square }

    public enum eCheckBoxStyle { CheckBox, RadioButton }

    public enum eStyleBorderType { None, Solid }

    public enum eColorSchemePart
    {
        None, PanelBackground, PanelBackground2, BarBackground, BarBackground2, BarDockedBorder,
        CalendarNavigationBackground, CalendarNavigationBackground2, ItemPressedBackground, ItemPressedBackground2
    }

    public enum eShortcut { None, AltDown, AltDownArrow }

    public enum eScrollBarAppearance { Default }

    /// <summary>Look of a control's part (background, calendar bars): kept, not painted.</summary>
    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eColorSchemePart BorderTopColorSchemePart { get; set; }
        public int BorderTopWidth { get; set; }
    }
}

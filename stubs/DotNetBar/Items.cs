// Stand-in for the DevComponents DotNetBar library (not served by any registry): its list box as
// the plain WinForms ListBox, and the list and combo items as text holders that the WinForms
// lists show by their Text. No item images, check boxes, drag and drop or DotNetBar look.
namespace DevComponents.DotNetBar
{
    public class BaseItem
    {
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class ListBoxItem : BaseItem
    {
    }

    public class ComboBoxItem : BaseItem
    {
    }

    public class ListBoxAdv : System.Windows.Forms.ListBox
    {
        public bool AutoScroll { get; set; }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public string CheckStateMember { get; set; }

        public bool ContainerControlProcessDialogKey { get; set; }

        public bool DragDropSupport { get; set; }
    }
}

namespace DevComponents.Editors
{
    public class ComboItem : DevComponents.DotNetBar.BaseItem
    {
        public ComboItem()
        {
        }

        public ComboItem(string text)
        {
            Text = text;
        }
    }
}

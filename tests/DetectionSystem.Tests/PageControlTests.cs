using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DetectionSystem.Views.Vendor.Control;
using Xunit;

namespace DetectionSystem.Tests
{
    public class PageControlTests
    {
        // The pager as AlertPatientManagerForm uses it: totals from the loaded page, SearchAction
        // loads the page asked for, InitPageControl starts a new query on page 1.
        [Fact]
        public void ButtonsMoveWithinTheTotalAndAskForEachNewPage()
        {
            using (Form form = new Form())
            {
                PageControl pager = new PageControl { Dock = DockStyle.Fill };
                List<int> asked = new List<int>();
                pager.SearchAction = new PageControl.SearchActionHandler(page => asked.Add(page));
                form.Controls.Add(pager);
                form.Show();
                pager.InitPageControl();
                pager.TotalCount = 30;
                pager.TotalPage = 3;
                Button Find(string text) => AllControls(pager).OfType<Button>().Single(b => b.Text == text);
                TextBox pageBox = AllControls(pager).OfType<TextBox>().Single();

                Find("<").PerformClick();    // already on the first page
                Find(">").PerformClick();
                Find(">|").PerformClick();
                Find(">").PerformClick();    // already on the last page
                pageBox.Text = "9";          // beyond the total
                Find("Go").PerformClick();
                pageBox.Text = "1";
                Find("Go").PerformClick();
                Assert.Equal(new[] { 2, 3, 1 }, asked);

                pager.InitPageControl();
                Assert.Equal(1, pager.CurrentPage);
                Find(">").PerformClick();
                Assert.Equal(new[] { 2, 3, 1, 2 }, asked);
                // A smaller total pulls the current page back within it.
                pager.TotalPage = 1;
                Assert.Equal(1, pager.CurrentPage);
                Assert.False(Find(">").Enabled);
            }
        }

        private static IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control parent)
        {
            foreach (System.Windows.Forms.Control c in parent.Controls)
            {
                yield return c;
                foreach (System.Windows.Forms.Control child in AllControls(c)) yield return child;
            }
        }
    }
}

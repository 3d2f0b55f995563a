/*
 * Checks the Complex layout and selection of PanelTouchInterface, and how ButtonList resets its
 * paging. The panel tests walk the panel's controls through MainFormTests.Descendants and look
 * only at visible TableLayoutPanel grids. The ButtonList test fills two pages, moves to the
 * second, then sets an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CabineTRACK.CALVENEX.RGStation;
using Xunit;

namespace RGStation.Tests
{
    /// <summary>The Scrap &amp; Repair screen's touch controls: the location panel and the code button list.</summary>
    public class TouchControlsTests
    {
        [Fact]
        public void ComplexLocationLayoutPutsEachButtonInItsOwnCellsInsideTheGrid()
        {
            var panel = new PanelTouchInterface { DisplayPanel = PanelTouchInterface.PanelStyle.Complex };
            // Only visible grids are checked, because hidden ones are not part of the Complex
            // layout.
            foreach (TableLayoutPanel grid in MainFormTests.Descendants(panel).OfType<TableLayoutPanel>().Where(g => g.Visible))
            {
                var used = new HashSet<string>();
                foreach (RadioButton b in grid.Controls.OfType<RadioButton>())
                {
                    TableLayoutPanelCellPosition at = grid.GetCellPosition(b);
                    // Each cell a button spans must lie inside the grid and be claimed by no other
                    // button. The "c,r" string is the cell's key in the set.
                    for (int c = at.Column; c < at.Column + grid.GetColumnSpan(b); c++)
                        for (int r = at.Row; r < at.Row + grid.GetRowSpan(b); r++)
                        {
                            Assert.True(c < grid.ColumnCount && r < grid.RowCount, b.Name + " lies outside " + grid.Name);
                            Assert.True(used.Add(c + "," + r), b.Name + " shares a cell in " + grid.Name);
                        }
                }
            }
        }

        [Fact]
        public void PressingAButtonAgainAfterOneInAnotherPanelSelectsItAgain()
        {
            var panel = new PanelTouchInterface { DisplayPanel = PanelTouchInterface.PanelStyle.Complex };
            // Takes the first button with a Tag in each visible grid. The test expects exactly two
            // grids, and their Tags must differ.
            RadioButton[] first = MainFormTests.Descendants(panel).OfType<TableLayoutPanel>().Where(g => g.Visible)
                .Select(g => g.Controls.OfType<RadioButton>().First(b => b.Tag != null)).ToArray();
            Assert.Equal(2, first.Length);
            Assert.NotEqual(first[0].Tag, first[1].Tag);

            // Radio buttons in different containers do not uncheck each other. After A, then B in
            // the other grid, then A again, the panel itself must uncheck B and report A as
            // selected.
            first[0].Checked = true;
            first[1].Checked = true;
            first[0].Checked = true;

            Assert.Equal(first[0].Tag, panel.SelectedLocation);
            Assert.False(first[1].Checked);
        }

        [Fact]
        public void EmptyListSetOnALaterPageLeavesNoButtonsAndNoPaging()
        {
            var list = new ButtonList();
            // One code more than fits on a page gives two pages, so NextPage moves to page index
            // 1.
            list.SetButtonList(Enumerable.Range(1, list.NumButtonsPerPage + 1).Select(i => "code " + i).ToList());
            list.NextPage();
            Assert.Equal(1, list.CurrentPageIndex);

            // An empty list set while on page 1 must reset to page 0, disable every button and the
            // previous-page button, and show "0 of 0".
            list.SetButtonList(new List<string>());

            Assert.Equal(0, list.CurrentPageIndex);
            Assert.All(list.TLP_Buttons.Controls.Cast<Control>(), b => Assert.False(b.Enabled));
            Assert.False(list.BTN_PrevPage.Enabled);
            Assert.Equal("0 of 0", list.LBL_CurPage.Text);
        }
    }
}

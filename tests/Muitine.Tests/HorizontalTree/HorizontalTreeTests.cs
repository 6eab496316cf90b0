/*
 * Drives a HorizontalTreeControl on a real shown form. Its parts' protected mouse handlers are
 * called through reflection, and the tests then read which nodes the path shows, what the selector
 * lists hold, and which items fold into the links list as the width changes. xUnit makes a new
 * instance for each test, so every test gets a fresh form and tree from the constructor, and
 * Dispose releases both the form and the tree's selector form. The helpers find the path's
 * NodeControls, the single NodeLinksControl and the SelectorControl belonging to a given item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Resources.HorizontalTree;
using Resources.HorizontalTree.General.Math;
using Resources.HorizontalTree.NodeControls;
using Resources.HorizontalTree.NodeParts;
using Resources.HorizontalTree.Nodes;
using Resources.HorizontalTree.Selection;
using Muitine.Tests.Application;
using Xunit;

namespace Muitine.Tests.HorizontalTree
{
    /// <summary>
    /// A shown window holding the path Muitine > Deklaracijos; Muitine also has Dokumentai.
    /// Mouse input is handed to the parts' own handlers.
    /// </summary>
    public class HorizontalTreeTests : IDisposable
    {
        /// <summary>
        /// A left press at (5, 5), inside any part, used for every simulated down, up and click.
        /// </summary>
        private static readonly MouseEventArgs Press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        private Form form;
        private HorizontalTreeControl tree;

        public HorizontalTreeTests()
        {
            UiThread.Run(() =>
            {
                form = new Form();
                tree = new HorizontalTreeControl();
                form.Size = new Size(500, 200);
                tree.Width = 460;
                form.Controls.Add(tree);
                form.Show();

                // Muitine has two children, Deklaracijos and Dokumentai, in that order; BD sits
                // one level below Deklaracijos.
                var root = new Node { DisplayText = "Muitine" };
                var declarations = root.AddNode("Deklaracijos", null, null);
                declarations.AddNode("BD", null, null);
                root.AddNode("Dokumentai", null, null);
                tree.RootNode = root;
                // Deklaracijos is put on the path after the root, so the path starts with two
                // items.
                tree.AddNodeControl(declarations);
            });
        }

        public void Dispose()
        {
            UiThread.Run(() =>
            {
                form.Dispose();
                // The selector form is disposed as well, since the selectors the tests open live
                // in it.
                tree.SelectorForm.Dispose();
            });
        }

        private static void Call(Control target, string method, EventArgs e)
        {
            // Handlers such as OnMouseUp are protected, so reflection calls them; GetMethod by
            // name alone throws if the type has more than one overload of that name.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { e });
        }

        private IEnumerable<NodeControl> Path()
        {
            return tree.Controls.OfType<NodeControl>();
        }

        private NodeLinksControl Links
        {
            get { return tree.Controls.OfType<NodeLinksControl>().Single(); }
        }

        private SelectorControl Selector(NodeBaseControl control)
        {
            // Each item owns one SelectorControl in the selector form, found through its
            // BaseParent.
            return tree.SelectorForm.Controls.OfType<SelectorControl>().Single(s => s.BaseParent == control);
        }

        private static string[] Texts(IEnumerable<NodeControl> controls)
        {
            // Each path item's caption is the Text of its single PartText.
            return controls.Select(c => c.Controls.OfType<PartText>().Single().Text).ToArray();
        }

        private static string[] Texts(SelectorControl selector)
        {
            return selector.Items.OfType<Node>().Select(n => n.DisplayText).ToArray();
        }

        [Fact]
        public void TextPartClickActivatesItsNodeAndTheArrowsListCancelsOrAddsTheChosenChild()
        {
            UiThread.Run(() =>
            {
                var activated = new List<string>();
                tree.NodeActivated += node => activated.Add(node.DisplayText);
                var muitine = Path().First();

                // Clicking Muitine's text activates it once and cuts the path back to Muitine
                // alone, dropping Deklaracijos.
                Call(muitine.Controls.OfType<PartText>().Single(), "OnMouseUp", Press);
                Assert.Equal(new[] { "Muitine" }, activated);
                Assert.Equal(new[] { "Muitine" }, Texts(Path()));

                var arrow = muitine.Controls.OfType<PartSelect>().Single();
                var selector = Selector(muitine);
                // The arrow opens its list on a down followed by an up; the list holds Muitine's
                // children in order.
                Call(arrow, "OnMouseDown", Press);
                Call(arrow, "OnMouseUp", Press);
                Assert.True(selector.Visible);
                Assert.Equal(new[] { "Deklaracijos", "Dokumentai" }, Texts(selector));

                // A press at (-5, -5) lies outside the selector, so the list closes without a
                // choice and nothing more is activated.
                Call(selector, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, -5, -5, 0));
                Assert.False(selector.Visible);
                Assert.Equal(new[] { "Muitine" }, activated);

                Call(arrow, "OnMouseDown", Press);
                Call(arrow, "OnMouseUp", Press);
                // Index 1 is Dokumentai; clicking it activates that node and puts it on the path
                // after Muitine.
                selector.SelectedIndex = 1;
                Call(selector, "OnMouseClick", Press);
                Assert.False(selector.Visible);
                Assert.Equal(new[] { "Muitine", "Dokumentai" }, activated);
                Assert.Equal(new[] { "Muitine", "Dokumentai" }, Texts(Path()));
            });
        }

        [Fact]
        public void PercentRoundsAnyPartOfAUnitUp()
        {
            UiThread.Run(() =>
            {
                // The result is value times percent over 100, rounded up whenever any fraction is
                // left: 15 × 10 / 100 = 1.5 gives 2, 2.5 gives 3, 190 stays 190, and 3 × 1 / 100 =
                // 0.03 gives 1.
                Assert.Equal(2, Percent.Calculate(15, 10));
                Assert.Equal(3, Percent.Calculate(25, 10));
                Assert.Equal(190, Percent.Calculate(200, 95));
                Assert.Equal(1.0, Percent.Calculate(3f, 1f));
            });
        }

        [Fact]
        public void LinksNodeCountChangesReshapeTheLinksItemOnlyOnceResumed()
        {
            UiThread.Run(() =>
            {
                int width = Links.Width;

                // While suspended, an added node changes nothing in the layout.
                tree.LinksNode.Suspend();
                tree.LinksNode.AddNode("Sandelis", null, null);
                Assert.Equal(width, Links.Width);

                // Resume applies the added node in one step: the links item widens and its
                // selector lists the new node.
                tree.LinksNode.Resume();
                Assert.True(Links.Width > width);
                Assert.Equal(new[] { "Sandelis" }, Texts(Selector(Links)));

                // Outside a Suspend, ClearNodes reshapes at once, back to the starting width.
                tree.LinksNode.ClearNodes();
                Assert.Equal(width, Links.Width);
            });
        }

        [Fact]
        public void ItemsThatNoLongerFitFoldIntoTheLinksListAndReturnWhenWidened()
        {
            UiThread.Run(() =>
            {
                var muitine = Path().First();
                var linksArrow = Links.Controls.OfType<PartLinkSelect>().Single();

                // At 120 wide the first item, Muitine, no longer fits: it is hidden and listed in
                // the links selector, and the links arrow shows, while the last item stays
                // visible.
                tree.Width = 120;
                Assert.False(muitine.Visible);
                Assert.True(Path().Last().Visible);
                Assert.True(linksArrow.Visible);
                Assert.Equal(new[] { "Muitine" }, Texts(Selector(Links)));

                // Back at the first width Muitine shows again, and the arrow hides once nothing is
                // folded.
                tree.Width = 460;
                Assert.True(muitine.Visible);
                Assert.False(linksArrow.Visible);
            });
        }
    }
}

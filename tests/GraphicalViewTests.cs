/*
 * Drives the graphical link view through its static tables and reflected event handlers, without
 * showing a window. Each test makes a fresh HostFixture project and opens the view with the
 * add-link-graphic command. It then makes links through the fixture or by dropping one block on
 * another, and reads GraphicalLinks.LinkPathPoints, ProviderElements and ConsumerElements to check
 * the layout. These tables are shared static state, so the tests depend on running one at a time.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls.WindowlessFramework;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Views;
using Xunit;
using CommandID = Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID;

namespace WinCCIDB.Tests
{
    public class GraphicalViewTests
    {
        /// <summary>
        /// Calls a protected On... handler of Control by reflection so that focus and key events
        /// reach a text box with no window. The handler is found by name and by e's runtime type,
        /// so "OnKeyDown" with a KeyEventArgs finds OnKeyDown(KeyEventArgs).
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        [Fact]
        public void EachLinkGetsAPathBetweenItsBlocksOnRowsOfItsOwnAndABusyBlockGrows()
        {
            var fixture = new HostFixture();
            fixture.Host.Execute(CommandID.ConfigurationMenu_AddLinkGraphic);
            // Each pair is a provider index and a consumer index into the block lists. Provider 0
            // gets five links, including repeats of (0,0) and (0,3), so rows must stay apart even
            // for links between the same two blocks.
            int[][] kinds = { new[] { 0, 0 }, new[] { 0, 1 }, new[] { 2, 0 }, new[] { 0, 0 }, new[] { 0, 3 }, new[] { 0, 3 } };
            for (int i = 0; i < kinds.Length; i++)
                fixture.CreateLink("L" + i, kinds[i][0], kinds[i][1]);

            // Keys are the name boxes in creation order. Point [0] lies at the provider, [1] and
            // [2] bound the middle segment, whose X is read from [1], and [3] lies at the
            // consumer.
            var paths = GraphicalLinks.LinkPathPoints.ToList();
            Assert.Equal(kinds.Select((k, i) => "L" + i), paths.Select(p => p.Key.Text));
            // Distinct start and end heights mean every link has its own row on each block.
            Assert.Equal(paths.Count, paths.Select(p => p.Value[0].Y).Distinct().Count());
            Assert.Equal(paths.Count, paths.Select(p => p.Value[3].Y).Distinct().Count());
            // Where two paths share a middle X, the strict < tried in both orders requires one Y
            // span to lie wholly above the other, whichever way each segment runs.
            foreach (var first in paths)
                foreach (var second in paths.Where(p => p.Key != first.Key && p.Value[1].X == first.Value[1].X))
                    Assert.True(Math.Max(first.Value[1].Y, first.Value[2].Y) < Math.Min(second.Value[1].Y, second.Value[2].Y)
                        || Math.Max(second.Value[1].Y, second.Value[2].Y) < Math.Min(first.Value[1].Y, first.Value[2].Y));
            for (int i = 0; i < kinds.Length; i++)
            {
                // ElementAt uses the same indexes that CreateLink used, so each end must fall
                // within its own block's height.
                UIElement provider = GraphicalLinks.ProviderElements.Values.ElementAt(kinds[i][0]);
                UIElement consumer = GraphicalLinks.ConsumerElements.Values.ElementAt(kinds[i][1]);
                Assert.InRange(paths[i].Value[0].Y, provider.Top, provider.Bottom);
                Assert.InRange(paths[i].Value[3].Y, consumer.Top, consumer.Bottom);
            }
            // Provider 0 carries five rows and provider 1 none, so block 0 must be taller and
            // block 1 pushed below it.
            UIElement busy = GraphicalLinks.ProviderElements.Values.ElementAt(0), next = GraphicalLinks.ProviderElements.Values.ElementAt(1);
            Assert.True(busy.Height > next.Height && next.Top > busy.Bottom);
        }

        [Fact]
        public void NameBoxesRenameLinksRefusingAnExistingNameAndFollowChangesMadeElsewhere()
        {
            var fixture = new HostFixture();
            fixture.Host.Execute(CommandID.ConfigurationMenu_AddLinkGraphic);
            ICoreObject link = fixture.CreateLink("A");
            ICoreObject other = fixture.CreateLink("B", 1, 1);
            TextBoxElement box = GraphicalLinks.LinkPathPoints.Keys.First();

            // "b" matches the existing link B apart from case, so Return must be refused: the box
            // goes back to "A" and the name error is recorded.
            Raise(box.TextBox, "OnGotFocus", EventArgs.Empty);
            box.Text = "b";
            Raise(box.TextBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("A", box.Text);
            Assert.Contains(Resources.Message_LinkNameErrorResX, fixture.Messages);

            box.Text = "Z";
            Raise(box.TextBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("Z", ((ICoreAttributes)link.GetAttributeSet(typeof(ICoreAttributes))).Name);

            // Renaming B through its property container, rather than through the box, must still
            // update B's box, the last key.
            CommonHelper.SingletonInstance.RetrievePropertyContainer(other)[ConstantMembers.CoreAttName].PropertyValue = "Y";
            Assert.Equal("Y", GraphicalLinks.LinkPathPoints.Keys.Last().Text);
            // After B is deleted under the default Yes answer, exactly one entry still has points:
            // A's box, now showing Z.
            ApplicationLogic.SingletonInstance.DeleteLink(fixture.Host.WorkingContext, other);
            Assert.Equal("Z", GraphicalLinks.LinkPathPoints.Single(p => p.Value != null).Key.Text);
        }

        /// <summary>
        /// Records each object the view asks to open in a property editor and ignores every other
        /// host UI call.
        /// </summary>
        private class EditorRecorder : Host.IHostUi
        {
            public readonly System.Collections.Generic.List<ICoreObject> Opened = new System.Collections.Generic.List<ICoreObject>();
            public void OpenPropertyEditor(ICoreObject coreObject) { Opened.Add(coreObject); }
            public void ShowFrame(Host.ViewFrame frame) { }
            public void ActivateFrame(Host.ViewFrame frame) { }
            public void SelectNode(ICoreObject coreObject) { }
            public void ProjectChanged() { }
            public void ShowView(string viewId) { }
        }

        [Fact]
        public void DroppingAConsumerBlockOnAProviderBlockMakesALinkAndDoubleClickOpensItsProvider()
        {
            var fixture = new HostFixture();
            fixture.Host.Execute(CommandID.ConfigurationMenu_AddLinkGraphic);
            var editors = new EditorRecorder();
            fixture.Host.Ui = editors;
            UIElement provider = GraphicalLinks.ProviderElements.Values.ElementAt(2);
            UIElement consumer = GraphicalLinks.ConsumerElements.Values.ElementAt(4);

            // The drop carries the consumer's UIElement as data, with Link as the effect, so
            // provider block 2 and consumer block 4 become one link with the default name Link_1.
            var drop = new DragEventArgs(new DataObject(consumer), 0, 0, 0, DragDropEffects.All, DragDropEffects.Link);
            typeof(UIElement).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(provider, new object[] { drop });

            ICoreObject link = fixture.Links.Cast<ICoreObject>().Single();
            Assert.Equal("Link_1", ((ICoreAttributes)link.GetAttributeSet(typeof(ICoreAttributes))).Name);
            Assert.IsType<Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.OPCDAProviderData>(link.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.SendReceiveConsumerData>(link.GetLinkedObject(ConstantMembers.Consumer, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.Equal("Link_1", GraphicalLinks.LinkPathPoints.Keys.Single().Text);

            // Even while the link's name box holds focus, a double-click on the provider block
            // must open exactly one editor, for the link's provider object.
            Raise(GraphicalLinks.LinkPathPoints.Keys.Single().TextBox, "OnGotFocus", EventArgs.Empty);
            typeof(UIElement).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(provider, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.Same(link.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink), editors.Opened.Single());
        }
    }
}

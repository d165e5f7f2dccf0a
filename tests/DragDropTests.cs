/*
 * Runs the drag-and-drop commands end to end through a HostFixture. Each test builds links and
 * puts the dragged object on the host clipboard. It then asks IsEnabled for the drop target, runs
 * Execute, and checks the resulting objects, messages and connections. Any reply to a prompt is
 * set on the fixture before the Execute that asks for it, either as a fixed Answer or as a
 * callback that clicks a dialog button.
 */
using System.Linq;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities.BrowsableGrid;
using Xunit;

namespace WinCCIDB.Tests
{
    public class DragDropTests
    {
        /// <summary>
        /// Reads a link's settings attribute set through the fixture. The tests use it to reach the
        /// provider and consumer connection types and, cast to ICoreObject, as the object whose
        /// connections are counted.
        /// </summary>
        private static ISettingsData Settings(ICoreObject link)
        {
            return (ISettingsData)HostFixture.Settings(link).GetAttributeSet(typeof(ISettingsData));
        }

        /// <summary>
        /// Gives the name held in the object's core attributes, which the tests compare after a
        /// drop has renamed or replaced an object.
        /// </summary>
        private static string Name(ICoreObject coreObject)
        {
            return ((ICoreAttributes)coreObject.GetAttributeSet(typeof(ICoreAttributes))).Name;
        }

        [Fact]
        public void PnvDropOfAProviderOnAnotherLinkReplacesItsProviderAfterYesAndKeepsItsConsumerConnection()
        {
            var fixture = new HostFixture();
            // Link A receives the drop, and its provider is the target. Link B supplies the
            // provider that goes on the clipboard.
            ICoreObject target = fixture.CreateLink("A", 0, 2);
            ICoreObject source = fixture.CreateLink("B", 5, 3);
            ((ICoreAttributes)Settings(target).ConsumerConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name = "Kept";
            ((ICoreAttributes)Settings(source).ProviderConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name = "Taken";
            ((IConnectionName)Settings(target)).ConnectionName = "C";
            // One connection is created from the target's settings before the drop, and the empty
            // check at the end expects none left after the provider is replaced.
            ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, (ICoreObject)Settings(target));
            fixture.Host.Clipboard.Objects.Add(source.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            ICoreObject targetProvider = target.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink);

            // The source link's consumer is refused as a target, while the target link's provider
            // is accepted.
            Assert.False(fixture.Host.IsEnabled(ConstantMembers.PnvNodeDragDropObject, new[] { source.GetLinkedObject(ConstantMembers.Consumer, GetLinkedObjectsFlags._ContainmentOrLink) }));
            Assert.True(fixture.Host.IsEnabled(ConstantMembers.PnvNodeDragDropObject, new[] { targetProvider }));

            // With No, the prompt text is the provider message formatted with the target's name A,
            // and the target keeps the very same provider instance.
            fixture.Answer = MessageBoxDialogResult.No;
            fixture.Host.Execute(ConstantMembers.PnvNodeDragDropObject, new[] { targetProvider });
            Assert.Same(targetProvider, target.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.Equal(string.Format(Resources.COM_CoreProviderResX, "A"), fixture.Messages.Last());

            // With Yes, the provider and settings take the source's kinds. The provider connection
            // type carries the name Taken but is a distinct object from the source's, and the
            // consumer connection type keeps its kind and the name Kept. The connection made above
            // is gone, and the source still has its own provider.
            fixture.Answer = MessageBoxDialogResult.Yes;
            fixture.Host.Execute(ConstantMembers.PnvNodeDragDropObject, new[] { targetProvider });
            Assert.IsType<WinCCUAProviderData>(target.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<WinCCUASettingsData>(Settings(target));
            Assert.Equal("Taken", Name(Settings(target).ProviderConnectionType));
            Assert.NotSame(Settings(source).ProviderConnectionType, Settings(target).ProviderConnectionType);
            Assert.IsType<OPCDAConsumerConnectionData>(Settings(target).ConsumerConnectionType);
            Assert.Equal("Kept", Name(Settings(target).ConsumerConnectionType));
            Assert.Empty(CommonHelper.SingletonInstance.ConnectionsFromSettings((ICoreObject)Settings(target)));
            Assert.IsType<WinCCUAProviderData>(source.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
        }

        [Fact]
        public void ConnectionMappingDropSetsTheDestinationColumnAndConnectsWithinOneLinkOnly()
        {
            var fixture = new HostFixture();
            ICoreObject link = fixture.CreateLink("L");
            ICoreObject other = fixture.CreateLink("M");
            ICoreObject sendReceive = fixture.CreateLink("S", 4, 0);
            ICoreObject source = Settings(link).ProviderConnectionType;
            // The destination is the consumer connection type of the same link L whose provider is
            // dragged.
            ICoreObject destination = Settings(link).ConsumerConnectionType;
            ((IColumnName)source).ColumnName = "Temp";
            ((IDataType)source).DataType = "System.Int32";
            ((IColumnName)Settings(sendReceive).ProviderConnectionType).ColumnName = "Byte";
            ((IConnectionName)Settings(link)).ConnectionName = "C";
            // Only L is opened for editing here, while the drop is then tried against rows of L, M
            // and S.
            fixture.Host.Execute("Application.EditObject", new object[] { Settings(link) });
            // Row index 2 of the destination; after the drop this index becomes the destination's
            // SelectedIndex.
            var row = new BrowsableItem(destination, 2);

            // With nothing on the clipboard, the drop is refused.
            Assert.False(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { row }));
            fixture.Host.Clipboard.Objects.Add(source);
            // The provider from L is refused on a consumer row of M and on L's own provider row.
            Assert.False(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { new BrowsableItem(Settings(other).ConsumerConnectionType, 2) }));
            Assert.False(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { new BrowsableItem(Settings(link).ProviderConnectionType, 2) }));
            // Providers of S and of M are refused on their own links' consumer rows too, so among
            // the pairs tried only L's passes.
            fixture.Host.Clipboard.Objects[0] = Settings(sendReceive).ProviderConnectionType;
            Assert.False(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { new BrowsableItem(Settings(sendReceive).ConsumerConnectionType, 2) }));
            fixture.Host.Clipboard.Objects[0] = Settings(other).ProviderConnectionType;
            Assert.False(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { new BrowsableItem(Settings(other).ConsumerConnectionType, 2) }));

            fixture.Host.Clipboard.Objects[0] = source;
            Assert.True(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { row }));
            // Trace of the result: the column Temp becomes the destination's name and column,
            // System.Int32 becomes Int32, row index 2 becomes SelectedIndex, and exactly one
            // connection named C exists for L.
            fixture.Host.Execute("MyCommand.DragObject", new[] { row });

            Assert.Equal("Temp", Name(destination));
            Assert.Equal("Temp", ((IColumnName)destination).ColumnName);
            Assert.Equal("Int32", ((IDataType)destination).DataType);
            Assert.Equal(2, ((ISelectedIndex)destination).SelectedIndex);
            Assert.Equal("C", Name(CommonHelper.SingletonInstance.ConnectionsFromSettings((ICoreObject)Settings(link)).Single()));
            // Clearing the clipboard disables the drop on the same row again.
            fixture.Host.Clipboard.Objects.Clear();
            Assert.False(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { row }));
        }

        /// <summary>Drops a row as the host does: the drag over it asks the target first.</summary>
        private static void Drop(HostFixture fixture, BrowsableItem row)
        {
            // The command has to be enabled even where Execute then refuses the mapping with a
            // message, as for the read-only tag below.
            Assert.True(fixture.Host.IsEnabled("MyCommand.DragObject", new[] { row }));
            fixture.Host.Execute("MyCommand.DragObject", new[] { row });
        }

        [Fact]
        public void ConnectionMappingDropHonoursReadOnlyTagsAndAsksBeforeMappingTheFirstByte()
        {
            var fixture = new HostFixture();
            ICoreObject opc = fixture.CreateLink("O", 0, 2);
            ICoreObject sendReceive = fixture.CreateLink("S", 0, 4);
            foreach (ICoreObject link in new[] { opc, sendReceive })
            {
                ((IColumnName)Settings(link).ProviderConnectionType).ColumnName = "Temp";
                ((IConnectionName)Settings(link)).ConnectionName = "C";
            }
            // The consumer of O is the tag. With AccessRights Readable, the drop only shows the
            // write-access message and creates no connection.
            ICoreObject tag = Settings(opc).ConsumerConnectionType;
            ((OPCDAConsumerConnectionData)tag).AccessRights = "Readable";
            fixture.Host.Execute("Application.EditObject", new object[] { Settings(opc) });
            fixture.Host.Clipboard.Objects.Add(Settings(opc).ProviderConnectionType);

            Drop(fixture, new BrowsableItem(tag, 0));
            Assert.Equal(Resources.COM_AccessRightWriteResX, fixture.Messages.Last());
            Assert.Empty(CommonHelper.SingletonInstance.ConnectionsFromSettings((ICoreObject)Settings(opc)));
            ((OPCDAConsumerConnectionData)tag).AccessRights = "Read/Write";
            Drop(fixture, new BrowsableItem(tag, 0));
            Assert.Equal("Temp", ((IItemID)tag).ItemID);
            Assert.Single(CommonHelper.SingletonInstance.ConnectionsFromSettings((ICoreObject)Settings(opc)));

            // S is opened for editing before its provider goes on the clipboard, and its consumer
            // at row 0 is the target. The drop there opens a dialog whose button is chosen by the
            // callback set on the fixture.
            fixture.Host.Execute("Application.EditObject", new object[] { Settings(sendReceive) });
            fixture.Host.Clipboard.Objects[0] = Settings(sendReceive).ProviderConnectionType;
            var firstByte = new BrowsableItem(Settings(sendReceive).ConsumerConnectionType, 0);
            // Rejecting the dialog leaves S without a connection.
            fixture.AnswerDialogs(form => ((DialogWindow)form).RejectButton.PerformClick());
            Drop(fixture, firstByte);
            Assert.Empty(CommonHelper.SingletonInstance.ConnectionsFromSettings((ICoreObject)Settings(sendReceive)));
            // Pressing OK on the same drop then adds exactly one connection.
            fixture.AnswerDialogs(form => ((DialogWindow)form).OkButton.PerformClick());
            Drop(fixture, firstByte);
            Assert.Single(CommonHelper.SingletonInstance.ConnectionsFromSettings((ICoreObject)Settings(sendReceive)));
        }
    }
}

/*
 * Provides the shared HostFixture and the model-level tests for links and connections. HostFixture
 * makes a fresh project in its own temporary folder and hooks MessageBox so that every prompt is
 * recorded and answered from its Answer field. It also has helpers to create links by list index,
 * answer modal windows and find a link's settings. NewLinkTests checks the name rules of
 * NewLinkLogic.CreateLink. ConnectionTests drives ApplicationLogic, CommonHelper and property
 * containers to create, rename, edit, validate and delete connections and to set the default
 * connection name. The tests share static state such as MessageBox.Answer, so parallel runs are
 * turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinCCIDB.Tests
{
    /// <summary>A host with a new project, as the Host program makes it; message boxes answer from the test.</summary>
    public class HostFixture : IDisposable
    {
        public readonly HostEnvironment Host;
        /// <summary>
        /// Texts of every message box shown since this fixture was made, in order.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Read at each prompt, so a test can change the answer between commands; it stays Yes
        /// until a test changes it.
        /// </summary>
        public MessageBoxDialogResult Answer = MessageBoxDialogResult.Yes;

        public HostFixture()
        {
            // A GUID in "N" form, 32 hex digits, gives each fixture its own folder, so saved
            // projects never collide.
            string directory = Path.Combine(Path.GetTempPath(), "idbtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            Host = new HostEnvironment(directory);
            // The hook is process-wide: the most recently made fixture receives all prompts until
            // Dispose clears it.
            MessageBox.Answer = (text, details, caption, buttons) => { Messages.Add(text); return Answer; };
            // Starts with a new project so that Root and Links can be used at once.
            Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.ProjectMenu_New);
        }

        /// <summary>
        /// Null once the project has been closed or deleted.
        /// </summary>
        public ICoreObject Root { get { return Host.Root; } }

        public ICoreObjectCollection Links
        {
            // Queried anew on each use, so it reflects links that commands have made or removed.
            get { return Root.GetLinkedObjects(ConstantMembers.Link, GetLinkedObjectsFlags._ContainmentOrLink); }
        }

        public ICoreObject CreateLink(string name, int provider = 0, int consumer = 0)
        {
            // provider and consumer are positions in NewLink's lists, read with ElementAt in the
            // lists' own order; 0 picks the first entry. The new link is taken to be the last one
            // under the root.
            Assert.True(NewLinkLogic.CreateLink(name, Host.WorkingContext, NewLink.ProviderList.Values.ElementAt(provider), NewLink.ConsumerList.Values.ElementAt(consumer)));
            return Links.Last();
        }

        /// <summary>Answers the modal windows the next command opens, one action each in their order, from the window's own message loop.</summary>
        public void AnswerDialogs(params Action<System.Windows.Forms.Form>[] answers)
        {
            // Application.Idle fires whenever the UI thread's loop runs out of messages, including
            // inside a modal dialog's loop, so the handler sees each dialog once it is shown.
            var queue = new Queue<Action<System.Windows.Forms.Form>>(answers);
            // Idle fires many times while one window is open, so the set gives each window a
            // single action and skips it until another window appears.
            var answered = new HashSet<System.Windows.Forms.Form>();
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // The last visible modal form is the newest dialog, so a nested dialog is answered
                // before its owner.
                System.Windows.Forms.Form form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (form == null || !answered.Add(form))
                    return;
                // The handler unhooks itself before running the final action, so no handler is
                // left for later commands.
                if (queue.Count == 1)
                    System.Windows.Forms.Application.Idle -= idle;
                queue.Dequeue()(form);
            };
            System.Windows.Forms.Application.Idle += idle;
        }

        /// <summary>Types a path into a file dialog and presses its Save or Open button.</summary>
        public static Action<System.Windows.Forms.Form> ChooseFile(string path)
        {
            return form =>
            {
                // The file name box is the first drop-down combo box, and the first button
                // labelled Save or Open confirms, so one action serves both kinds of dialog.
                form.Controls.OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = path;
                form.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        /// <summary>The settings object of a link.</summary>
        public static ICoreObject Settings(ICoreObject link)
        {
            return link.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", GetLinkedObjectsFlags._ContainmentOrLink);
        }

        /// <summary>
        /// Clears the process-wide hook set in the constructor.
        /// </summary>
        public void Dispose() { MessageBox.Answer = null; }
    }

    public class NewLinkTests
    {
        [Fact]
        public void CreateLinkBuildsTheLinkAndRefusesEmptyOrDuplicateNames()
        {
            var fixture = new HostFixture();
            // An empty name is refused before anything is made.
            Assert.False(NewLinkLogic.CreateLink("", fixture.Host.WorkingContext, NewLink.ProviderList.Values.First(), NewLink.ConsumerList.Values.First()));

            ICoreObject link = fixture.CreateLink("Link_1");
            Assert.Equal("Link_1", ((ICoreAttributes)link.GetAttributeSet(typeof(ICoreAttributes), false)).Name);
            // Index 0 of both lists gives a database provider, and the settings get matching
            // database connection types on both sides.
            Assert.IsType<DatabaseProviderData>(link.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            ISettingsData settings = (ISettingsData)HostFixture.Settings(link).GetAttributeSet(typeof(ISettingsData));
            Assert.IsType<DatabaseProviderConnectionData>(settings.ProviderConnectionType);
            Assert.IsType<DatabaseConsumerConnectionData>(settings.ConsumerConnectionType);

            // "link_1 " differs from Link_1 only in case and a trailing space, yet it is refused,
            // leaving one link.
            Assert.False(NewLinkLogic.CreateLink("link_1 ", fixture.Host.WorkingContext, NewLink.ProviderList.Values.First(), NewLink.ConsumerList.Values.First()));
            Assert.Single(fixture.Links);
        }
    }
}

namespace WinCCIDB.Tests
{
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

    public class ConnectionTests
    {
        private static List<string> ConnectionNames(ICoreObject settings)
        {
            // Names of a settings object's connections, in the order ConnectionsFromSettings
            // returns them.
            return CommonHelper.SingletonInstance.ConnectionsFromSettings(settings).Select(c => ((ICoreAttributes)c.GetAttributeSet(typeof(ICoreAttributes))).Name).ToList();
        }

        [Fact]
        public void ConnectFromTheSettingsEditorCreatesConnectionsWithUniqueNamesAndCopies()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("L"));
            var settingsData = (ISettingsData)settings.GetAttributeSet(typeof(ISettingsData));
            ((ICoreAttributes)settingsData.ProviderConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name = "P";
            ((ICoreAttributes)settingsData.ConsumerConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name = "Q";
            ((IConnectionName)settings.GetAttributeSet(typeof(IConnectionName))).ConnectionName = "C";

            // Connect runs with the settings editor open. Each run adds a connection, and a taken
            // name gets a rising suffix: C, C_1, C_2.
            fixture.Host.Execute("Application.EditObject", new object[] { settings });
            for (int i = 0; i < 3; i++)
                fixture.Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.ConfigurationMenu_Connect);

            Assert.Equal(new[] { "C", "C_1", "C_2" }, ConnectionNames(settings));
            ICoreObject connection = CommonHelper.SingletonInstance.ConnectionsFromSettings(settings)[0];
            var data = (IConnectionData)connection.GetAttributeSet(typeof(IConnectionData));
            // The connection takes the provider type's name as its short description and holds its
            // own copy of the provider type, not the settings' object.
            Assert.Equal("P", data.ShortDescProvider);
            Assert.NotSame(settingsData.ProviderConnectionType, data.ProviderConnectionType);
            Assert.Same(settings, CommonHelper.SingletonInstance.SettingsFromConnection(connection));

            // With the views closed, renaming connection C to D leaves the selected-connections
            // list unchanged.
            fixture.Host.CloseViews();
            settingsData.SelectedConnections = new SelectedConnectionsList { "C" };
            CommonHelper.SingletonInstance.RetrievePropertyContainer(connection)[ConstantMembers.CoreAttName].PropertyValue = "D";
            Assert.Equal(new[] { "C" }, settingsData.SelectedConnections);
        }

        [Fact]
        public void ConnectRefusesASecondWhereConnectionAndMatchesTheProviderArrayType()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("L"));
            var settingsData = (ISettingsData)settings.GetAttributeSet(typeof(ISettingsData));
            ((IActiveConsumer)settingsData.ConsumerConnectionType.GetAttributeSet(typeof(IActiveConsumer))).ActiveConsumer = ActiveConsumerView.Where;
            ((IConnectionName)settings.GetAttributeSet(typeof(IConnectionName))).ConnectionName = "C";

            // A consumer in Where mode allows only one connection per settings object, so the
            // second create is refused with a message.
            ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, settings);
            ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, settings);
            Assert.Single(ConnectionNames(settings));
            Assert.Contains(Resources.MM_WhereAlreadyExistsResX, fixture.Messages);

            ((IArrayType)settingsData.ConsumerConnectionType.GetAttributeSet(typeof(IArrayType))).ArrayType = true;
            ((IActiveConsumer)settingsData.ConsumerConnectionType.GetAttributeSet(typeof(IActiveConsumer))).ActiveConsumer = ActiveConsumerView.ActiveConsumerNone;
            // With the consumer now an array and no active mode, the create succeeds, sets the
            // provider's array flag to match and reports the type mapping.
            ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, settings);
            Assert.Equal(2, ConnectionNames(settings).Count);
            Assert.True(((IArrayType)settingsData.ProviderConnectionType.GetAttributeSet(typeof(IArrayType))).ArrayType);
            Assert.Contains(Resources.MM_ProviderConsumerDataTypeMapResX, fixture.Messages);
        }

        [Fact]
        public void DeleteLinkAndAllLinksFollowTheAnswer()
        {
            var fixture = new HostFixture();
            ICoreObject link = fixture.CreateLink("A");
            fixture.CreateLink("B");

            // Answering No keeps the link and Yes deletes it; the delete-all command, still
            // answered Yes, removes every link.
            fixture.Answer = MessageBoxDialogResult.No;
            ApplicationLogic.SingletonInstance.DeleteLink(fixture.Host.WorkingContext, link);
            Assert.Equal(2, fixture.Links.Count);

            fixture.Answer = MessageBoxDialogResult.Yes;
            ApplicationLogic.SingletonInstance.DeleteLink(fixture.Host.WorkingContext, link);
            Assert.Single(fixture.Links);

            fixture.Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.ConfigurationMenu_DeleteAllLinks);
            Assert.Empty(fixture.Links);
        }

        [Fact]
        public void EditObjectOnAConnectionSelectsItAndModifyWritesTheEditBack()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("L"));
            var settingsData = (ISettingsData)settings.GetAttributeSet(typeof(ISettingsData));
            var providerName = (ICoreAttributes)settingsData.ProviderConnectionType.GetAttributeSet(typeof(ICoreAttributes));
            var consumerName = (ICoreAttributes)settingsData.ConsumerConnectionType.GetAttributeSet(typeof(ICoreAttributes));
            providerName.Name = "P";
            consumerName.Name = "Q";
            ((IConnectionName)settings.GetAttributeSet(typeof(IConnectionName))).ConnectionName = "C";
            ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, settings);
            ICoreObject connection = CommonHelper.SingletonInstance.ConnectionsFromSettings(settings)[0];
            providerName.Name = "X";

            // Editing a connection loads it back into the settings: the provider name returns to P
            // and C becomes the connection in edit.
            fixture.Host.Execute("Application.EditObject", new object[] { connection });
            Assert.Equal("P", providerName.Name);
            Assert.Equal("C", settingsData.ConnectionInEdit);

            // Modify writes the new name into the same connection's short description and provider
            // copy, without adding a connection.
            providerName.Name = "Z";
            Assert.True(fixture.Host.IsEnabled(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.ConfigurationMenu_ModifyConnection));
            fixture.Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.ConfigurationMenu_ModifyConnection);
            var data = (IConnectionData)connection.GetAttributeSet(typeof(IConnectionData));
            Assert.Equal("Z", data.ShortDescProvider);
            Assert.Equal("Z", ((ICoreAttributes)data.ProviderConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name);
            Assert.Single(CommonHelper.SingletonInstance.ConnectionsFromSettings(settings));
        }

        [Fact]
        public void ConnectionNameRefusesEmptyAndExistingNames()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("L"));
            ((IConnectionName)settings.GetAttributeSet(typeof(IConnectionName))).ConnectionName = "C";
            ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, settings);
            // Property entries are keyed by the interface's full name plus the member name, and
            // this entry also validates values.
            var name = CommonHelper.SingletonInstance.RetrievePropertyContainer(settings)[typeof(IConnectionName).FullName + ".ConnectionName"];
            var validate = (Siemens.Automation.Basics.DataBinding.IPropertyValidateValue)name;

            var error = new Siemens.Automation.Basics.DataBinding.ErrorInfo();
            // An empty name is refused as a warning.
            Assert.False(validate.ValidateValue("", null, null, error));
            Assert.Equal(Siemens.Automation.Basics.DataBinding.ErrorState.Warning, error.ErrorState);
            // Once the property holds D, the existing connection name C is refused as an error,
            // while D passes.
            name.PropertyValue = "D";
            Assert.False(validate.ValidateValue("C", null, null, error));
            Assert.Equal(Siemens.Automation.Basics.DataBinding.ErrorState.Error, error.ErrorState);
            Assert.True(validate.ValidateValue("D", null, null, error));
        }

        [Fact]
        public void PnvDeletesAConnectionAndAllConnectionsAfterYes()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("L"));
            ((IConnectionName)settings.GetAttributeSet(typeof(IConnectionName))).ConnectionName = "C";
            for (int i = 0; i < 3; i++)
                ApplicationLogic.SingletonInstance.CreateConnection(fixture.Host.WorkingContext, settings);
            // The parent of the connections is the list node that the delete-all command acts on.
            ICoreObject connectionList = CommonHelper.SingletonInstance.ConnectionsFromSettings(settings)[0].GetParent();

            // Deleting C_1 leaves C and C_2, with no renumbering.
            fixture.Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.PNV_ConnectionNode_Delete, new object[] { CommonHelper.SingletonInstance.ConnectionsFromSettings(settings)[1] });
            Assert.Equal(new[] { "C", "C_2" }, ConnectionNames(settings));

            // Delete all asks first: No keeps both connections, and Yes removes every one.
            fixture.Answer = MessageBoxDialogResult.No;
            fixture.Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.PNV_ConnectionList_DeleteAllConnections, new object[] { connectionList });
            Assert.Equal(2, ConnectionNames(settings).Count);
            fixture.Answer = MessageBoxDialogResult.Yes;
            fixture.Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.PNV_ConnectionList_DeleteAllConnections, new object[] { connectionList });
            Assert.Empty(ConnectionNames(settings));
        }

        [Fact]
        public void DefaultConnectionNameFollowsTheChosenOption()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("L"));
            var settingsData = (ISettingsData)settings.GetAttributeSet(typeof(ISettingsData));
            ((ICoreAttributes)settingsData.ProviderConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name = "P";
            ((ICoreAttributes)settingsData.ConsumerConnectionType.GetAttributeSet(typeof(ICoreAttributes))).Name = "Q";
            var container = CommonHelper.SingletonInstance.RetrievePropertyContainer(settings);
            var name = container[typeof(IConnectionName).FullName + ".ConnectionName"];
            name.PropertyChanged += (s, e) => { };

            // The options adapter stays disabled until EnableDefault is set on the settings.
            var options = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions"];
            Assert.False(((Siemens.Automation.Basics.DataBinding.DefaultAdapter)options).Enable);
            container[typeof(ISettingsData).FullName + ".EnableDefault"].PropertyValue = true;
            Assert.True(((Siemens.Automation.Basics.DataBinding.DefaultAdapter)options).Enable);
            // Options take enum names as strings. NameEqualToTargetSource joins the provider and
            // consumer type names as P->Q, and Consumer gives the consumer name alone.
            options.PropertyValue = CustomNameTypes.NameEqualToTargetSource.ToString();
            Assert.Equal("P->Q", name.PropertyValue);

            options.PropertyValue = "Consumer";
            Assert.Equal("Q", name.PropertyValue);
        }
    }
}

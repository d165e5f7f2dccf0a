/*
 * Runs menu commands end to end: project new, save, close, open and delete, the new-link dialog,
 * the settings editor, XML export and import, runtime configuration and About. Each test starts
 * from a fresh HostFixture and runs commands through Host.Execute. Modal windows that a command
 * opens are answered by actions handed to AnswerDialogs before the command runs. Message boxes
 * never block; their texts collect in fixture.Messages, which the tests count or search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Xunit;
using CommandID = Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID;

namespace WinCCIDB.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Set inside the link selector's own message loop, so it is read only after the command
        /// that showed the selector has returned. It is false when the selector had to be closed
        /// instead of accepted.
        /// </summary>
        private bool m_OkEnabledByCheckAll;

        /// <summary>Checks "Check all" in the LinkSelector and presses OK once the dialog has enabled it.</summary>
        private void CheckAllAndAccept(Form form)
        {
            // OK must start disabled. Checking the Check all box, which is found by its resource
            // text, should enable it.
            DialogWindow selector = (DialogWindow)form;
            Assert.False(selector.OkButton.Enabled);
            form.Controls.OfType<System.Windows.Forms.CheckBox>().Single(c => c.Text == Resources.MM_CheckAllResX).CheckState = CheckState.Checked;
            // The check is posted to the dialog's loop, so it runs after messages already queued
            // by the state change. If OK is still disabled, the form is closed, which ends the
            // modal loop instead of leaving the command waiting.
            form.BeginInvoke(new MethodInvoker(() =>
            {
                m_OkEnabledByCheckAll = selector.OkButton.Enabled;
                if (m_OkEnabledByCheckAll)
                    selector.OkButton.PerformClick();
                else
                    form.Close();
            }));
        }

        [Fact]
        public void ProjectIsCreatedWithItsDefaultNodesSavedClosedOpenedAndDeleted()
        {
            var fixture = new HostFixture();
            // A new project already holds a NewLinkData and an AddLinksGraphicalData under these
            // two root roles.
            Assert.IsType<NewLinkData>(fixture.Root.GetLinkedObject("Siemens.Automation.ObjectFrame.CoreDataContainer.NewLinkToProject", GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<AddLinksGraphicalData>(fixture.Root.GetLinkedObject("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkGraphicToProject", GetLinkedObjectsFlags._ContainmentOrLink));
            // Save follows unsaved changes: it is off for a fresh project, on after a link is
            // added and off again after saving.
            Assert.False(fixture.Host.IsEnabled(CommandID.Application_SaveProject));
            fixture.CreateLink("A", 1, 2);
            Assert.True(fixture.Host.IsEnabled(CommandID.Application_SaveProject));
            fixture.Host.Execute(CommandID.Application_SaveProject);
            Assert.False(fixture.Host.IsEnabled(CommandID.Application_SaveProject));
            string newPath = fixture.Host.ProjectManager.CurrentProject.Path;
            // Loading the saved file through ProjectStore shows that the save reached the disk
            // with its one link.
            Assert.Single(ProjectStore.Load(newPath).ProjectContext.EnvironmentRootObject.GetLinkedObjects(ConstantMembers.Link, GetLinkedObjectsFlags._ContainmentOrLink));
            string path = Path.Combine(fixture.Host.ProjectDirectory, "saved.idbproj");
            // The same path answers every file prompt, whether from Save As or Open; the delegate
            // ignores its argument.
            fixture.Host.ChooseFile = save => path;

            fixture.Host.Execute(CommandID.ProjectMenu_SaveAs);
            // Closing clears the root and disables commands that need a project.
            fixture.Host.Execute(CommandID.ProjectMenu_Close);
            Assert.Null(fixture.Root);
            Assert.False(fixture.Host.IsEnabled(CommandID.ConfigurationMenu_AddNewLink));
            fixture.Host.Execute(CommandID.ProjectMenu_Open);

            // The reopened link keeps its name and the provider and consumer types of indexes 1
            // and 2, and the project counts as unchanged.
            ICoreObject link = fixture.Links.Cast<ICoreObject>().Single();
            Assert.Equal("A", ((ICoreAttributes)link.GetAttributeSet(typeof(ICoreAttributes))).Name);
            Assert.IsType<DyDatabaseProviderData>(link.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<OPCDAConsumerData>(link.GetLinkedObject(ConstantMembers.Consumer, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<NewLinkData>(fixture.Root.GetLinkedObject("Siemens.Automation.ObjectFrame.CoreDataContainer.NewLinkToProject", GetLinkedObjectsFlags._ContainmentOrLink));

            Assert.False(fixture.Host.IsEnabled(CommandID.Application_SaveProject));

            // With a project open, Delete removes that project's file. With none open, it deletes
            // the file that ChooseFile returns, here the first save.
            fixture.Host.Execute(CommandID.ProjectMenu_Delete);
            Assert.Null(fixture.Root);
            Assert.False(File.Exists(path));
            fixture.Host.ChooseFile = save => newPath;
            fixture.Host.Execute(CommandID.ProjectMenu_Delete);
            Assert.False(File.Exists(newPath));
            Assert.Equal(2, fixture.Messages.Count);
        }

        [Fact]
        public void NewLinkDialogEnablesOkForANameProviderAndConsumerAndRefusesAnExistingName()
        {
            var fixture = new HostFixture();
            fixture.CreateLink("A");
            var okStates = new List<bool>();
            string error = null;
            fixture.AnswerDialogs(form =>
            {
                DialogWindow dialog = (DialogWindow)form;
                var name = (System.Windows.Forms.TextBox)form.Controls.Find("LinkNameTextBox", true).Single();
                var provider = (System.Windows.Forms.ComboBox)form.Controls.Find("ProviderComboBox", true).Single();
                var consumer = (System.Windows.Forms.ComboBox)form.Controls.Find("ConsumerComboBox", true).Single();
                // The recorded states are: nothing chosen, provider only, both chosen, empty name,
                // and a new name. OK turns on after the third step, before the name box is
                // touched.
                okStates.Add(dialog.OkButton.Enabled);
                provider.SelectedIndex = 2;
                okStates.Add(dialog.OkButton.Enabled);
                consumer.SelectedIndex = 6;
                okStates.Add(dialog.OkButton.Enabled);
                name.Text = "";
                okStates.Add(dialog.OkButton.Enabled);
                // "a" matches the existing "A" apart from case, so the name box's error provider
                // holds the link-name error.
                name.Text = "a";
                error = Siemens.Automation.UI.Controls.ErrorProvider.For(name).GetError(name);
                name.Text = "Mine";
                okStates.Add(dialog.OkButton.Enabled);
                dialog.OkButton.PerformClick();
            });
            fixture.Host.Execute(CommandID.ConfigurationMenu_AddNewLink);

            Assert.Equal(new[] { false, false, true, false, true }, okStates);
            Assert.Equal(Resources.Message_LinkNameErrorResX, error);
            // The new link follows A and has the same types that CreateLink gives for indexes 2
            // and 6.
            ICoreObject link = fixture.Links[1];
            Assert.Equal("Mine", ((ICoreAttributes)link.GetAttributeSet(typeof(ICoreAttributes))).Name);
            Assert.IsType<OPCDAProviderData>(link.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<CSVConsumerData>(link.GetLinkedObject(ConstantMembers.Consumer, GetLinkedObjectsFlags._ContainmentOrLink));
        }

        [Fact]
        public void SettingsEditorRadioButtonSetsTheCustomNameOfTheSettings()
        {
            var fixture = new HostFixture();
            ICoreObject settings = HostFixture.Settings(fixture.CreateLink("A"));
            // EditObject on a settings object opens its editor, and the options frame is found by
            // view id. Checking the radio button writes Consumer into CustomName straight away.
            fixture.Host.Execute("Application.EditObject", new object[] { settings });
            Control options = fixture.Host.OpenFrames.Single(f => f.ViewId == Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.Constants.ConnectionMappingOptionsId).Starter.Control;

            ((System.Windows.Forms.RadioButton)options.Controls.Find("NameEqualToTargetRadioButton", true).Single()).Checked = true;

            Assert.Equal(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CustomNameTypes.Consumer, ((ISettingsData)settings).CustomName);
        }

        [Fact]
        public void ExportThenImportRecreatesTheChosenLinksAndSkipsExistingNames()
        {
            var fixture = new HostFixture();
            // A uses indexes 2 and 6 so that the reimported link can be recognised by its types.
            fixture.CreateLink("A", 2, 6);
            fixture.CreateLink("B");
            string path = Path.Combine(fixture.Host.ProjectDirectory, "links.xml");

            // Export shows the link selector first and then the file dialog; import below asks in
            // the reverse order, file first.
            fixture.AnswerDialogs(CheckAllAndAccept, HostFixture.ChooseFile(path));
            Assert.Equal(CommandReturnCodes.Success, fixture.Host.Execute(CommandID.ProjectMenu_ExportXml).Result.ReturnCode);
            Assert.True(m_OkEnabledByCheckAll);
            // The written file's root element carries the format version.
            Assert.Contains("<Bridges version=\"1.0\">", File.ReadAllText(path));

            fixture.Answer = MessageBoxDialogResult.Yes;
            // A is deleted after a Yes answer, so the import runs on B's node.
            fixture.Host.Execute(CommandID.PNV_LinkNode_Delete, new object[] { fixture.Links[0] });
            fixture.AnswerDialogs(HostFixture.ChooseFile(path), CheckAllAndAccept);
            fixture.Host.Execute(CommandID.PNV_LinkNode_AddLinksXml, new object[] { fixture.Links[0] });

            // Import adds A back at the end and does not add B a second time, because B already
            // exists.
            Assert.Equal(new[] { "B", "A" }, fixture.Links.Cast<ICoreObject>().Select(l => ((ICoreAttributes)l.GetAttributeSet(typeof(ICoreAttributes))).Name));
            ICoreObject imported = fixture.Links[1];
            Assert.IsType<OPCDAProviderData>(imported.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            Assert.IsType<CSVConsumerData>(imported.GetLinkedObject(ConstantMembers.Consumer, GetLinkedObjectsFlags._ContainmentOrLink));
        }
    
        [Fact]
        public void RuntimeConfigurationNeedsTheRunningServiceAndAboutCloses()
        {
            var fixture = new HostFixture();
            // Without the runtime service, the command shows only the service message.
            fixture.Host.Execute(CommandID.RuntimeMenu_RuntimeConfiguration);
            Assert.Equal(new[] { Resources.MM_RuntimeServiceMsg_ResX }, fixture.Messages);

            var titles = new List<string>();
            var okStates = new List<bool>();
            // close records the window title and presses Reject. runtime also records the OK state
            // before and after a configuration file path is typed.
            Action<Form> close = form => { titles.Add(form.Text); ((DialogWindow)form).RejectButton.PerformClick(); };
            Action<Form> runtime = form =>
            {
                okStates.Add(((DialogWindow)form).OkButton.Enabled);
                form.Controls.Find("ConfigurationFileTextBox", true).Single().Text = "/tmp/idb.xml";
                okStates.Add(((DialogWindow)form).OkButton.Enabled);
                close(form);
            };
            // Marks the service as running in the shared RunningServices list. finally removes it
            // again in every case, because the list outlives this test.
            System.ServiceProcess.ServiceController.RunningServices.Add(ConstantMembers.IDBRTServiceName);
            try
            {
                fixture.AnswerDialogs(runtime, close);
                fixture.Host.Execute(CommandID.RuntimeMenu_RuntimeConfiguration);
                fixture.Host.Execute(CommandID.HelpMenu_About);
            }
            finally
            {
                System.ServiceProcess.ServiceController.RunningServices.Remove(ConstantMembers.IDBRTServiceName);
            }
            // Titles come in command order, runtime configuration then About, and no further
            // message box appeared.
            Assert.Equal(new[] { Resources.MenuBar_RuntimeMenu_RuntimeConfigurationResX, Resources.AboutWinCCIDBResX }, titles);
            Assert.Equal(new[] { false, true }, okStates);
            Assert.Single(fixture.Messages);
        }
    }
}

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

namespace WinCCIDB.Tests
{
    /// <summary>A host with a new project, as the Host program makes it; message boxes answer from the test.</summary>
    public class HostFixture : IDisposable
    {
        public readonly HostEnvironment Host;
        public readonly List<string> Messages = new List<string>();
        public MessageBoxDialogResult Answer = MessageBoxDialogResult.Yes;

        public HostFixture()
        {
            string directory = Path.Combine(Path.GetTempPath(), "idbtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            Host = new HostEnvironment(directory);
            MessageBox.Answer = (text, details, caption, buttons) => { Messages.Add(text); return Answer; };
            Host.Execute(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Commands.CommandID.ProjectMenu_New);
        }

        public ICoreObject Root { get { return Host.Root; } }

        public ICoreObjectCollection Links
        {
            get { return Root.GetLinkedObjects(ConstantMembers.Link, GetLinkedObjectsFlags._ContainmentOrLink); }
        }

        public ICoreObject CreateLink(string name, int provider = 0, int consumer = 0)
        {
            Assert.True(NewLinkLogic.CreateLink(name, Host.WorkingContext, NewLink.ProviderList.Values.ElementAt(provider), NewLink.ConsumerList.Values.ElementAt(consumer)));
            return Links.Last();
        }

        public void Dispose() { MessageBox.Answer = null; }
    }

    public class NewLinkTests
    {
        [Fact]
        public void CreateLinkBuildsTheLinkAndRefusesEmptyOrDuplicateNames()
        {
            var fixture = new HostFixture();
            Assert.False(NewLinkLogic.CreateLink("", fixture.Host.WorkingContext, NewLink.ProviderList.Values.First(), NewLink.ConsumerList.Values.First()));

            ICoreObject link = fixture.CreateLink("Link_1");
            Assert.Equal("Link_1", ((ICoreAttributes)link.GetAttributeSet(typeof(ICoreAttributes), false)).Name);
            Assert.IsType<DatabaseProviderData>(link.GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink));
            ISettingsData settings = (ISettingsData)link.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", GetLinkedObjectsFlags._ContainmentOrLink).GetAttributeSet(typeof(ISettingsData));
            Assert.IsType<DatabaseProviderConnectionData>(settings.ProviderConnectionType);
            Assert.IsType<DatabaseConsumerConnectionData>(settings.ConsumerConnectionType);

            Assert.False(NewLinkLogic.CreateLink("link_1 ", fixture.Host.WorkingContext, NewLink.ProviderList.Values.First(), NewLink.ConsumerList.Values.First()));
            Assert.Single(fixture.Links);
        }
    }
}

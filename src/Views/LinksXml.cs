using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// Exports links (name, provider and consumer kind) to an XML file and imports them, choosing them with the LinkSelector
    /// </summary>
    internal static class LinksXml
    {
        private const string NameAttribute = "Name";
        private const string ConsumerAttribute = "Consumer";
        private const string XmlFilter = "XML (*.xml)|*.xml";

        /// <summary>
        /// Writes the links chosen in the LinkSelector to the XML file chosen by the user
        /// </summary>
        internal static bool ExportLinks(IWorkingContext workingContext)
        {
            Dictionary<string, ICoreObject> links = ProjectLinks(workingContext);
            IList<string> selected = SelectLinks(links.Keys.ToList());
            // Cancelling the selector leaves path null, so the save dialog is skipped and nothing
            // is written.
            string path = selected == null ? null : ChooseFile(new SaveFileDialog { Filter = XmlFilter });
            if (path == null)
            {
                return false;
            }

            // An empty selection still writes a file holding only the root element.
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration(ConstantMembers.Version10, ConstantMembers.Utf8, null));
            XmlElement bridges = document.CreateElement(ConstantMembers.Bridges);
            bridges.SetAttribute(ConstantMembers.Version, ConstantMembers.Version10);
            document.AppendChild(bridges);
            foreach (string name in selected)
            {
                XmlElement link = document.CreateElement(ConstantMembers.LinkOnly);
                link.SetAttribute(NameAttribute, name);
                // Provider and consumer are stored as the full runtime type names of the linked
                // objects. ImportLinks matches them against the first entry of each list in
                // NewLink.
                link.SetAttribute(ConstantMembers.ProvideNode, links[name].GetLinkedObject(ConstantMembers.Provider, GetLinkedObjectsFlags._ContainmentOrLink).GetType().FullName);
                link.SetAttribute(ConsumerAttribute, links[name].GetLinkedObject(ConstantMembers.Consumer, GetLinkedObjectsFlags._ContainmentOrLink).GetType().FullName);
                bridges.AppendChild(link);
            }
            document.Save(path);
            return true;
        }

        /// <summary>
        /// Creates the links chosen in the LinkSelector from the XML file chosen by the user; names that exist are skipped
        /// </summary>
        internal static bool ImportLinks(IWorkingContext workingContext)
        {
            string path = ChooseFile(new OpenFileDialog { Filter = XmlFilter });
            if (path == null)
            {
                return false;
            }

            XmlDocument document = new XmlDocument();
            document.Load(path);
            // GetElementsByTagName searches all descendants of the root, not only its direct
            // children.
            List<XmlElement> links = document.DocumentElement.GetElementsByTagName(ConstantMembers.LinkOnly).Cast<XmlElement>().ToList();
            IList<string> selected = SelectLinks(links.Select(link => link.GetAttribute(NameAttribute)).ToList());
            if (selected == null)
            {
                return false;
            }

            // Every element whose name was selected is imported. Duplicate names in the file each
            // reach CreateLink, which refuses names already in the project.
            foreach (XmlElement link in links.Where(link => selected.Contains(link.GetAttribute(NameAttribute))))
            {
                // FirstOrDefault gives null when no list entry matches the stored type. CreateLink
                // then returns false and the link is skipped without notice, while this method
                // still returns true.
                List<string> provider = NewLink.ProviderList.Values.FirstOrDefault(types => types[0] == link.GetAttribute(ConstantMembers.ProvideNode));
                List<string> consumer = NewLink.ConsumerList.Values.FirstOrDefault(types => types[0] == link.GetAttribute(ConsumerAttribute));
                NewLinkLogic.CreateLink(link.GetAttribute(NameAttribute), workingContext, provider, consumer);
            }
            return true;
        }

        private static Dictionary<string, ICoreObject> ProjectLinks(IWorkingContext workingContext)
        {
            IProjectManager projectManager = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
            ICoreObject rootObject = projectManager.CurrentProject.ProjectContext.EnvironmentRootObject;
            // Link names become the keys, so two links with the same name make ToDictionary throw
            // ArgumentException.
            return rootObject.GetLinkedObjects(ConstantMembers.Link, GetLinkedObjectsFlags._ContainmentOrLink).Cast<ICoreObject>()
                .ToDictionary(link => (link.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name);
        }

        private static IList<string> SelectLinks(IList<string> linkNames)
        {
            using (LinkSelector selector = new LinkSelector(linkNames))
            {
                // Null means the selector was cancelled, as distinct from an empty list when
                // nothing was chosen.
                return selector.ShowDialog() == DialogResult.OK ? selector.SelectedLinks.Cast<string>().ToList() : null;
            }
        }

        private static string ChooseFile(FileDialog dialog)
        {
            // The dialog passed in is disposed here, so callers must not use it afterwards.
            using (dialog)
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}

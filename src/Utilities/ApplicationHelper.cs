/*
 * Answers questions about the open project, the active editor and the clipboard for the link and
 * connection UI, through a single shared instance. Most methods load the project manager through
 * the working context's DlcManager and walk from the project's environment root object to linked
 * objects by link-type name. They return false or null as soon as any object in that chain is
 * missing. Other methods read the clipboard objects for a command and flip a property so the
 * graphical links view refreshes. The last two map model object types to resource ids and icons by
 * position in NewLink's provider and consumer collections. No state is kept apart from the one
 * instance, and DuplicateLinkCheck is static, so it needs no instance at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.Basics;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using System.Drawing;
using System.Globalization;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.Views;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.CommonServices.ClipboardService;
using Siemens.Automation.CommonServices;
using System.Threading;
using Siemens.Automation.Basics.DataBinding;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Siemens.Welrator.Hmi.WinCCIDB.Utilities
{
    /// <summary>
    /// The private constructor and the static initializer make s_SingletonApplicationHelperInstance
    /// the only instance; it is built when the type is first initialized, so no locking or lazy
    /// creation is involved.
    /// </summary>
    class ApplicationHelper
    {
        private static ApplicationHelper s_SingletonApplicationHelperInstance = new ApplicationHelper();

        private ApplicationHelper()
        { }

        #region Properties

        /// <summary>
        /// Singleton Management for ApplicationHelper
        /// </summary>
        internal static ApplicationHelper SingletonInstance
        {
            // Returns the same object on every call.
            get { return s_SingletonApplicationHelperInstance; }
        }


        #endregion


        #region Methods

        /// <summary>
        /// Whether the project is active or not
        /// </summary>
        /// <param name="workingContext">Working context</param>
        /// <returns>True if the project exists, false otherwise</returns>
        internal bool ProjectExists(IWorkingContext workingContext)
        {
            // A null context returns false without loading anything; a failed load or a result
            // that is not an IProjectManager also falls through to false.
            if (null != workingContext)
            {
                // load and instantiate project manager
                IProjectManager projectManagerInstance = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;

                if (null != projectManagerInstance)
                {
                    // The project counts as existing only while the manager reports a current
                    // project.
                    if (null == projectManagerInstance.CurrentProject)
                        return false;
                    else
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// identifies the duplicate link name
        /// </summary>
        /// <param name="workContext"></param>
        /// <param name="linkName"></param>
        /// <returns></returns>
        internal static bool DuplicateLinkCheck(IWorkingContext workContext, string linkName)
        {
            // Walks working context, project manager, current project and project context before
            // touching links; any null along that chain gives false.
            if (null != workContext)
            {
                // load and instantiate project manager
                IProjectManager projectManagerInstance = workContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
                if (null != projectManagerInstance && 
                    null != projectManagerInstance.CurrentProject &&
                    null != projectManagerInstance.CurrentProject.ProjectContext)
                {
                    ICoreObject projectContext = projectManagerInstance.CurrentProject.ProjectContext.EnvironmentRootObject;
                    // A null or empty linkName gives false without enumerating. A name of only
                    // spaces passes this check and is compared as an empty string after trimming.
                    if (null != projectContext && !string.IsNullOrEmpty(linkName))
                    {
                        // Every object linked to the root under the project-link type is a
                        // candidate whose name is compared.
                        ICoreObjectCollection links = projectContext.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkToProject", GetLinkedObjectsFlags._ContainmentOrLink);
                        foreach (ICoreObject link in links)
                        {
                          // Both sides are lowered with the en-US culture, so the match ignores
                          // case in a fixed culture, but only linkName is trimmed; for example "
                          // LINK1 " matches a stored "Link1", while a stored "Link1 " does not
                          // match "Link1".
                          if (null !=link.GetAttributeSet(typeof(ICoreAttributes),false) &&
                              (link.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name.ToLower(CultureInfo.CreateSpecificCulture("en-US")) == linkName.ToLower(CultureInfo.CreateSpecificCulture("en-US")).Trim())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the current project holds a link
        /// </summary>
        /// <param name="workingContext">Working context</param>
        /// <returns>True if a link exists, false otherwise</returns>
        internal bool IsLinksExist(IWorkingContext workingContext)
        {
            // A null context short-circuits to a null manager, so the method returns false without
            // calling the DlcManager.
            IProjectManager projectManagerInstance = workingContext == null ? null : workingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
            if (null != projectManagerInstance && null != projectManagerInstance.CurrentProject && null != projectManagerInstance.CurrentProject.ProjectContext)
            {
                ICoreObject projectContext = projectManagerInstance.CurrentProject.ProjectContext.EnvironmentRootObject;
                // True as soon as at least one project-link object hangs off the root; names are
                // not examined.
                return null != projectContext && projectContext.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkToProject", GetLinkedObjectsFlags._ContainmentOrLink).Count > 0;
            }
            return false;
        }

        /// <summary>
        /// used to get the object on which drag and drop or new link performing
        /// </summary>
        /// <param name="workingContext"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        internal ICoreObject ActiveSettingsEditorCoreObject(IWorkingContext workingContext, ICommand command)
        {
            // Any exception in the lookup chain, including the NullReferenceException from a null
            // workingContext or command, is rethrown wrapped in an IdbcsException tagged
            // "Connection Mapping".
            try
            {
                // The active editor service gives the view that currently has focus; if it is
                // missing the method returns null.
                IActiveView activeView = workingContext.DlcManager.Load("Siemens.Automation.FrameApplication.ActiveEditorService") as IActiveView;
                if (null != activeView)
                {
                    IView view = activeView.ActiveView;
                    if (null != view)
                    {
                        IViewFrame viewframe = view.ViewFrame;
                        if (null != viewframe && null != viewframe.View)
                        {
                            // The view is asked, as a service provider, for the core object it
                            // edits; if the view does not implement IServiceProvider the cast
                            // throws and the catch below wraps it.
                            ICoreObject cOject = ((IServiceProvider)viewframe.View).GetService(typeof(ICoreObject)) as ICoreObject;

                            //checking whether it is drag and drop. In case of drag and drop, settings object will be null
                            if(command.CommandID == "MyCommand.DragObject")
                            {
                                // For the drag command the object is returned as is, possibly
                                // null, without any of the settings checks below.
                                return cOject;
                            }

                            // Otherwise the object must carry both the ISettingsData and the
                            // IConnectionName attribute sets before its contents are inspected.
                            if (null != cOject && null !=cOject.GetAttributeSet(typeof(ISettingsData), false) && null !=cOject.GetAttributeSet(typeof(IConnectionName), false))
                            {                                
                                ICoreObject provider = (cOject.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData).ProviderConnectionType;
                                ICoreObject consumer = (cOject.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData).ConsumerConnectionType;

                                // The object is returned only when the provider and consumer
                                // connection types are set, both have non-empty names, and the
                                // connection name is non-empty after trimming; a connection name
                                // of "   " fails, so the method returns null.
                                if (null != provider && null != consumer &&
                                    !string.IsNullOrEmpty((provider.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name) &&
                                    !string.IsNullOrEmpty((consumer.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name) &&
                                    !string.IsNullOrEmpty((cOject.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName.Trim()))
                                {
                                    return cOject;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new IdbcsException("Connection Mapping", ex);
            }
            // Reached when any part of the chain is missing or the settings are incomplete.
            return null;
        }

        /// <summary>
        /// Method to check the same connection name is exists in the project.
        /// </summary>
        /// <param name="settingsCorObj">Settings object</param>
        /// <param name="connectionName">connection name</param>
        /// <returns></returns>
        internal bool IsConnectionExists(ICoreObject settingsCorObj, string connectionName)
        {
            // Searches the connection list linked to the settings object's parent, so the settings
            // object must already sit under a parent that holds that link.
            if (null != settingsCorObj && null !=settingsCorObj.GetAttributeSet(typeof(IConnectionName), false))
            {
                ICoreObject infoServer = settingsCorObj.GetParent();
                if (null !=infoServer)
                {
                    ICoreObject connctionListObj = infoServer.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags._ContainmentOrLink);
                    if (null != connctionListObj)
                    {
                        // When no name is passed, the settings object's own connection name is
                        // looked up, so the method then reports whether that name appears in the
                        // parent's list.
                        if (string.IsNullOrEmpty(connectionName))
                        {
                            connectionName = (settingsCorObj.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName;
                        }
                        ICoreObjectCollection connectionList = connctionListObj.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags._ContainmentOrLink);
                        foreach (ICoreObject connection in connectionList)
                        {
                            // The comparison is exact and case-sensitive, unlike
                            // DuplicateLinkCheck; "Conn1" and "conn1" count as different
                            // connections.
                            if (null != connection.GetAttributeSet(typeof(ICoreAttributes), false) &&
                                (connection.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name == connectionName)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Method to check whether any connection exists in the connection list.
        /// </summary>
        /// <param name="corObj">Connection list object or an object beside it</param>
        /// <returns></returns>
        internal bool IsConnectionExists(ICoreObject corObj)
        {
            // A null object gives false.
            if (null != corObj)
            {
                ICoreObjectCollection connectionList = null;
                // Types are compared by full name. An object that is not itself a connection list
                // is replaced by the connection list linked to its parent, so a sibling object
                // such as a settings object can be passed.
                if (corObj.GetObjectType().FullName != typeof(ConnectionListData).FullName)
                {
                    ICoreObject  infoServer = corObj.GetParent();
                    if (null != infoServer)
                    {
                        // If the parent is null, corObj stays as it was and fails the type check
                        // below; if the parent has no such link, corObj becomes null. Both cases
                        // return false.
                        corObj = infoServer.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags._ContainmentOrLink);
                    }
                }
                if (null != corObj && corObj.GetObjectType().FullName == typeof(ConnectionListData).FullName)
                {
                        connectionList = corObj.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags._ContainmentOrLink);
                        if (null != connectionList)
                        {
                                // True when the list holds at least one connection, whatever their
                                // names.
                                return connectionList.Count > 0;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieve the cliboard data directly from the clipboard service
        /// </summary>
        /// <param name="command">command</param>
        /// <returns>IBrowsable array</returns>
        internal IBrowsable[] GetClipboardData(ICommand command)
        {
            // Only the command is checked; it is needed to create the clipboard utility for its
            // destination site.
            if (null == command)
                throw new ArgumentNullException("command");

            // The utility is disposed when the block exits, after the array has been built, so the
            // returned objects do not depend on it staying open.
            using (IClipboardUtility cls = ClipboardUtility.CreateDestinationSiteUtility(command))
            {
                IIndependentFormatter formatter = (IIndependentFormatter)cls.FormatterCache.GetReadOnlyFormatter(typeof(IIndependentFormatter));

                if (null != formatter)
                {
                    IIndependentFormatterReadAccess readAccess = formatter.GetVersionIndependentReadAccess();
                    if (null != readAccess)
                    {
                        // Returns null when the formatter, its read access or the object list is
                        // missing; an empty object list gives an empty array, not null.
                        ITargetClipboardObjectList tList = readAccess.GetClipboardObjects();

                        if (null != tList)
                        {
                            List<IBrowsable> list = new List<IBrowsable>();

                            foreach (ITargetClipboardObject targetObj in tList)
                            {
                                // Each RealObject is cast directly to IBrowsable, so a clipboard
                                // object that is not browsable throws InvalidCastException to the
                                // caller.
                                list.Add((IBrowsable)targetObj.RealObject);
                            }
                            return list.ToArray();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes GraphicalGrid
        /// </summary>
        /// <param name="workingContext"></param>
        /// <returns></returns>
        internal bool RefreshGraphicalGrid(IWorkingContext workingContext)
        {
            // A null context returns false before the project manager is loaded.
            if (null == workingContext)
                return false;

            // load and instantiate project manager
            IProjectManager projectManagerInstance = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
            // Nothing happens unless the graphical links view frame exists and can be activated.
            // It is activated before the project checks, so it can end up activated even when the
            // method then returns false.
            if (null != GraphicalLinksViewStarter.GraphicalViewFrame)
            {
                if (GraphicalLinksViewStarter.GraphicalViewFrame.CanActivate)
                {
                    GraphicalLinksViewStarter.GraphicalViewFrame.Activate(true);
                    if (null != projectManagerInstance &&
                        null != projectManagerInstance.CurrentProject &&
                        null != projectManagerInstance.CurrentProject.ProjectContext &&
                        null != projectManagerInstance.CurrentProject.ProjectContext.EnvironmentRootObject)
                    {
                        ICoreObject contextObject = projectManagerInstance.CurrentProject.ProjectContext.EnvironmentRootObject;
                        // Uses the first object linked to the root under the graphic-to-project
                        // link type and reads its property container.
                        ICoreObject graphicAssociation = contextObject.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkGraphicToProject", GetLinkedObjectsFlags._ContainmentOrLink)[0];
                        IPropertyContainer propertyAdapter = CommonControls.Common.CommonHelper.SingletonInstance.RetrievePropertyContainer(graphicAssociation);
                        /*Sets the value of the property with the opposite value of the current value*/
                        IPropertyAdapter property = propertyAdapter["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISelectedLink.RefreshLinks"];
                        try
                        {
                            // Flipping the value instead of setting a fixed one makes it differ
                            // from its previous value on every call; false becomes true, and the
                            // next call sets false again. Convert.ToBoolean of null gives false,
                            // so a null value becomes true.
                            property.PropertyValue = !Convert.ToBoolean(property.PropertyValue, Thread.CurrentThread.CurrentCulture);
                        }
                        catch (System.FormatException)
                        {
                            // A value that cannot be converted, such as a string other than a
                            // boolean literal, resets the property to false and reports failure.
                            property.PropertyValue = false;
                            return false;
                        }
                        catch (System.InvalidCastException)
                        {
                            // An object with no boolean conversion is handled the same way: the
                            // property is reset to false and false is returned.
                            property.PropertyValue = false;
                            return false;
                        }

                        // Success means the property value was changed, not that any view has
                        // redrawn.
                        return true;
                    }
                }

            }
            return false;
        }

        
        /// <summary>
        /// Returns the resource Id for the module object type
        /// </summary>
        /// <param name="modelObject"></param>
        /// <returns></returns>
        internal string ResourceIdForModelType(global::Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.ModelObjectTypes modelObject)
        {
            // Maps each type to a key by its position in NewLink.ProviderList or
            // NewLink.ConsumerList, in that collection's enumeration order. Providers use indexes
            // 0 to 7 and consumers 0 to 10, so the order of entries in those collections must
            // match these indexes; an index past the end makes ElementAt throw
            // ArgumentOutOfRangeException.
            switch (modelObject)
            {
                case ModelObjectTypes.DatabaseProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(0);

                case ModelObjectTypes.DyDatabaseProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(1);

                case ModelObjectTypes.OPCDAProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(2);

                case ModelObjectTypes.OPCXMLProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(3);

                case ModelObjectTypes.SendReceiveProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(4);

                case ModelObjectTypes.WinCCUAProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(5);

                case ModelObjectTypes.WinCCOLEDBProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(6);

                case ModelObjectTypes.OPCUAProviderData:
                    return NewLink.ProviderList.Keys.ElementAt(7);

                case ModelObjectTypes.DatabaseConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(0);

                case ModelObjectTypes.DyDatabaseConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(1);

                case ModelObjectTypes.OPCDAConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(2);

                case ModelObjectTypes.OPCXMLConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(3);

                case ModelObjectTypes.SendReceiveConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(4);

                case ModelObjectTypes.WinCCUAConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(5);

                case ModelObjectTypes.CSVConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(6);

                case ModelObjectTypes.ExcelConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(7);

                case ModelObjectTypes.IDBOPCServerConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(8);

                case ModelObjectTypes.FreeTextEditorConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(9);

                case ModelObjectTypes.OPCUAConsumerData:
                    return NewLink.ConsumerList.Keys.ElementAt(10);
                    
                // A type with no mapping gives an empty string, not an exception.
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Returns the icon for the module object type
        /// </summary>
        /// <param name="modelObject"></param>
        /// <returns></returns>
        internal Icon IconForModelType(ModelObjectTypes modelObject)
        {
            // Uses the same index for each type as ResourceIdForModelType, but reads
            // NewLink.ProviderIconList and NewLink.ConsumerIconList. For example,
            // DatabaseProviderData takes entry 0 in both methods, so the key list and the icon
            // list have to stay in the same order for the resource id and the icon to belong
            // together.
            switch (modelObject)
            {
                case ModelObjectTypes.DatabaseProviderData:
                    return NewLink.ProviderIconList.ElementAt(0).Value;

                case ModelObjectTypes.DyDatabaseProviderData:
                    return NewLink.ProviderIconList.ElementAt(1).Value;

                case ModelObjectTypes.OPCDAProviderData:
                    return NewLink.ProviderIconList.ElementAt(2).Value;

                case ModelObjectTypes.OPCXMLProviderData:
                    return NewLink.ProviderIconList.ElementAt(3).Value;

                case ModelObjectTypes.SendReceiveProviderData:
                    return NewLink.ProviderIconList.ElementAt(4).Value;

                case ModelObjectTypes.WinCCUAProviderData:
                    return NewLink.ProviderIconList.ElementAt(5).Value;

                case ModelObjectTypes.WinCCOLEDBProviderData:
                    return NewLink.ProviderIconList.ElementAt(6).Value;

                case ModelObjectTypes.OPCUAProviderData:
                    return NewLink.ProviderIconList.ElementAt(7).Value;

                case ModelObjectTypes.DatabaseConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(0).Value;

                case ModelObjectTypes.DyDatabaseConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(1).Value;

                case ModelObjectTypes.OPCDAConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(2).Value;

                case ModelObjectTypes.OPCXMLConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(3).Value;

                case ModelObjectTypes.SendReceiveConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(4).Value;

                case ModelObjectTypes.WinCCUAConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(5).Value;

                case ModelObjectTypes.CSVConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(6).Value;

                case ModelObjectTypes.ExcelConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(7).Value;

                case ModelObjectTypes.IDBOPCServerConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(8).Value;

                case ModelObjectTypes.FreeTextEditorConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(9).Value;

                case ModelObjectTypes.OPCUAConsumerData:
                    return NewLink.ConsumerIconList.ElementAt(10).Value;

                // A type with no mapping gives a null icon, which callers have to handle.
                default:
                    return null;
            }
        }        
        #endregion
    }
}

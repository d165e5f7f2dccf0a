/*
 * Central application logic for the mapping editor, reached through one shared instance. It
 * creates, selects, modifies and deletes connections, each of which pairs a provider object with a
 * consumer object under a link. It also opens the settings editor views and runs project-level
 * commands. Almost every action goes through the command processor loaded from the working
 * context, and direct model changes are wrapped in persistence transactions. A settings object
 * holds the provider and consumer being edited plus the ConnectionName and ConnectionInEdit
 * properties; the connection methods keep those in step with the connection list. CreateConnection
 * needs both CheckConsumerWhere and DataTypeMatching to pass, and the latter may rewrite the
 * provider to match the consumer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    /// <summary>
    /// Has no instance fields; everything it reads or changes lives in the core objects, property
    /// containers and working context passed in, so the single shared instance can serve every
    /// caller.
    /// </summary>
    internal class ApplicationLogic
    {
        /// <summary>
        /// Private, so the instance created for s_SingletonInstance is the only one.
        /// </summary>
        private ApplicationLogic()
        {
        }

        #region "Declarations"

        //Create static object of ApplicationLogic class.
        private static ApplicationLogic s_SingletonInstance = new ApplicationLogic();
        /// <summary>
        /// Key under which a command's Arguments carry the editor frame group; LoadSettings reads
        /// the group back with this key, and ApplicationEditObject forwards the same argument
        /// collection to the editors it opens.
        /// </summary>
        internal const string EditorFrameGroup = "EditorFrameGroup";

        /// <summary>
        /// Argument names sent with Application.GotoNavigation by NavigateToCoreObject; the expand
        /// and beginEdit booleans given to that method are stored under them.
        /// </summary>
        private const string m_Expand = "Expand";
        private const string m_BeginEdit = "BeginEdit";

        #endregion

        #region "Properties"
        /// <summary>
        /// Returns the instance created at type initialisation; this class never reassigns the
        /// field, so every caller shares the same object.
        /// </summary>
        internal static ApplicationLogic SingletonInstance
        {
            get
            {
                return s_SingletonInstance;
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Decides whether the consumer currently held by the settings may be used for a
        /// connection. It returns false when the settings object, its ISettingsData or its consumer
        /// is missing. It returns true when the consumer has no IActiveConsumer or its view is
        /// ActiveConsumerNone. Otherwise it defers to CheckConsumerConnections with the same view
        /// and inEdit flag. On refusal it shows one of three information boxes chosen by the view:
        /// TagPrefix, Where, or any other. CreateConnection calls it with inEdit false.
        /// </summary>
        internal bool CheckConsumerWhere(ICoreObject settingsCoreObj, bool inEdit)
        {
            bool canConnect = false;

            if (settingsCoreObj != null && settingsCoreObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
            {
                ICoreObject actualConsumer = (settingsCoreObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ConsumerConnectionType;

                if (actualConsumer != null)
                {
                    // Checking WHERE condition
                    Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer activeConsumer = actualConsumer.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer;

                    // A consumer without active-consumer data imposes no restriction, so it may
                    // always be connected.
                    if (activeConsumer == null)
                    {
                        canConnect = true;
                    }
                    else
                    {
                        if (activeConsumer.ActiveConsumer == ActiveConsumerView.ActiveConsumerNone)
                        {
                            canConnect = true;
                        }
                        else
                        {
                            // Example: the consumer's view is Where, an existing connection's
                            // consumer also uses Where, and inEdit is false.
                            // CheckConsumerConnections returns false, and the Where message box is
                            // shown.
                            canConnect = CheckConsumerConnections(settingsCoreObj, activeConsumer.ActiveConsumer, inEdit);
                            if (!canConnect)
                            {
                                if (activeConsumer.ActiveConsumer == ActiveConsumerView.TagPrefix)
                                {
                                    MessageBox.Show(Resources.MM_DeleteAlreadyExistsResX, string.Empty, Resources.DB_InformationResX, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (activeConsumer.ActiveConsumer == ActiveConsumerView.Where)
                                {
                                    MessageBox.Show(Resources.MM_WhereAlreadyExistsResX, string.Empty, Resources.DB_InformationResX, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show(Resources.MM_WinCCTagAlreadyExistsResX, string.Empty, Resources.DB_InformationResX, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                }
            }

            // Stays false for a missing settings object or consumer, so callers treat those cases
            // as not connectable.
            return canConnect;
        }

        /// <summary>
        /// Loads an existing connection into the settings object so that it can be edited there.
        /// The connection's provider and consumer values are copied onto the settings' own provider
        /// and consumer. If ConnectionInEdit exists, EnableDefault is cleared and both
        /// ConnectionName and ConnectionInEdit get the connection's name. Returns true only when
        /// both copies succeed, and false when the object has no IConnectionData or its settings
        /// cannot be found.
        /// </summary>
        internal bool SelectConnection(ICoreObject connectionObj)
        {
            bool isSelectionDone = false;

            if (connectionObj != null && connectionObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) != null)
            {
                ICoreObject connectionConsumer = null;
                ICoreObject connectionProvider = null;
                ICoreObject settingsConsumer = null;
                ICoreObject settingsProvider = null;

                //Get the 'ConsumerConnectionData' and 'ProviderConnectionData' object from the corObject 
                //of the connection selected in 'Mapping Connections' view
                Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData connectionData = connectionObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData;
                // These are the connection's own provider and consumer, and they act as the value
                // sources in the copy below.
                connectionConsumer = connectionData.ConsumerConnectionType;
                connectionProvider = connectionData.ProviderConnectionType;

                // Stays empty when the connection has no ICoreAttributes; the settings names below
                // are then set to the empty string.
                string connectionName = string.Empty;

                //Bug No. 485314
                //Get the connection name
                //When user selects 'Settings' node, there should be option to set the 'Selected Connection'. Here 'Selected connection' 
                //refers to the 'Connection' which user is currently working with. When someone selects this node, name of the selected 
                //node should come in the 'Settings' node. This way user can modify the selected connection's properties. 
                if (connectionObj.GetAttributeSet(typeof(ICoreAttributes), false) != null)
                {
                    connectionName = (connectionObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                }

                //Get the Settings corObject from the connection object 
                ICoreObject settingsCorObj = CommonHelper.SingletonInstance.SettingsFromConnection(connectionObj);

                //Get the 'ConsumerConnectionData' and 'ProviderConnectionData' object from the corObject 
                //of the Settings to which the selected connection is added
                if (settingsCorObj != null && settingsCorObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
                {
                    // These are the settings' own provider and consumer, and they are the targets
                    // of the copy. CopyAttributeSetValues writes into its first argument from its
                    // second, so the connection's values flow into the settings. Because of &&,
                    // the consumer is not copied at all when the provider copy reports a missing
                    // property.
                    settingsConsumer = (settingsCorObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ConsumerConnectionType;
                    settingsProvider = (settingsCorObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ProviderConnectionType;
                    IPropertyContainer settingsContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingsCorObj);

                    //Copying the Provider and Consumer attributes of selected connection to the ConsumerConnectionData and ProviderConnectionData of settings object 
                    isSelectionDone = CopyAttributeSetValues(settingsProvider, connectionProvider) && CopyAttributeSetValues(settingsConsumer, connectionConsumer);

                    //Set 'ConnectionInEdit' property
                    if (settingsContainer != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"] != null)
                    {
                        //For default connection set the 'EnableDefault' flag to false
                        if (settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".EnableDefault"] != null)
                        {
                            settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".EnableDefault"].PropertyValue = false;
                        }

                        // Each name is written only when it differs from the connection's name, so
                        // an unchanged value is not assigned again.
                        if (settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).FullName + ".ConnectionName"] != null && !settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).FullName + ".ConnectionName"].PropertyValue.Equals(connectionName))
                        {
                            settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).FullName + ".ConnectionName"].PropertyValue = connectionName;
                        }

                        if (settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"] != null && !settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"].PropertyValue.Equals(connectionName))
                        {
                            settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"].PropertyValue = connectionName;
                        }
                    }
                    // Returns the copy result even when the container or the name properties are
                    // missing; in that case the property updates above are skipped without notice.
                    return isSelectionDone;
                }
            }
            return isSelectionDone;
        }

        //Creates new connection.
        internal void CreateConnection(IWorkingContext workingContext, ICoreObject settingsCorObj)
        {
            // Creates a connection from the provider and consumer held by the settings and adds it
            // to the ConnectionList of the settings' parent. The steps run in a fixed order. First
            // comes the consumer check, then the data type check, which commits its own
            // transaction and may change the provider. A second transaction then creates the
            // ConnectionData instance, names it, copies the provider and consumer into it, and
            // links it. Nothing is created when an object along the way is null or either check
            // fails.
            if (settingsCorObj != null)
            {
                // inEdit is false here, so any existing connection already using the same active
                // consumer view blocks creation.
                if (!CheckConsumerWhere(settingsCorObj, false))
                {
                    return;
                }

                // The parent must carry the LinkData.ConnectionList link, the same relation
                // DeleteAllConnections follows from a link object.
                ICoreObject corObject = settingsCorObj.GetParent();
                //Get the provider and consumer objects.
                if (corObject != null && settingsCorObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
                {
                    ICoreObject providerConnObj = (settingsCorObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ProviderConnectionType;
                    ICoreObject consumerConnObj = (settingsCorObj.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ConsumerConnectionType;

                    // Both a provider and a consumer must be set on the settings; otherwise the
                    // method ends without creating anything.
                    if (providerConnObj != null && consumerConnObj != null)
                    {
                        // In the condition below, DataTypeMatching commits or aborts its own
                        // transaction before BeginTransaction is called for the creation steps.
                        ICoreObject connObject = corObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);
                        //Check whether data type matching or not.
                        if (connObject != null && DataTypeMatching(providerConnObj, consumerConnObj))
                        {
                            //Get the transaction.
                            Transaction transaction = connObject.Persistence.BeginTransaction();

                            //Get the instance type of connection data, based on the id.
                            IObjectTypeInfo connectionDataType = corObject.Context.Meta.GetObjectType(ConnectionData.TypeId);
                            //Call to corecontext functions createinstance
                            ICoreObject connection = connObject.Context.CreateInstance(connectionDataType);
                            // A null result from CreateInstance leads to the else branch, which
                            // aborts the transaction without touching the settings.
                            if (connection != null)
                            {
                                //Code Review CID 485156
                                try
                                {
                                    // The naming block runs only when all three attribute sets
                                    // exist. It clears EnableDefault and replaces
                                    // SelectedConnections with an empty list. If the block is
                                    // skipped, the copy and link steps below still run, but the
                                    // connection keeps its default name.
                                    if (connection.GetAttributeSet(typeof(ICoreAttributes), false) != null && settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName), false) != null && settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
                                    {
                                        (settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).EnableDefault = false;
                                        (settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).SelectedConnections = new SelectedConnectionsList();
                                        // The chained assignment calls FormulateConnectionName
                                        // first, while the settings ConnectionName still holds its
                                        // old value. The result then goes to the connection's
                                        // Name, to tempFlag and to the settings ConnectionName,
                                        // and the next line copies it into ConnectionInEdit.
                                        // Example: with settings name Conn already used and Conn_1
                                        // free, all four become Conn_1.
                                        string tempFlag;
                                        (settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).ConnectionName = tempFlag = (connection.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name = FormulateConnectionName(settingsCorObj);
                                        (settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ConnectionInEdit = tempFlag;

                                        (connection.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ShortDescProvider = (providerConnObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                                        (connection.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ShortDescConsumer = (consumerConnObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                                    }

                                    //Create the CopyParams object using the connection.
                                    ICopyParams copyParams = new CopyParams(connection);
                                    //Add the consumer and provider object with there names.
                                    copyParams.Add(providerConnObj, new string[] { typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionData).FullName + ".ToProviderConnectionData" });
                                    copyParams.Add(consumerConnObj, new string[] { typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionData).FullName + ".ToConsumerConnectionData" });
                                    // The code below takes namedCopies[0] as the provider copy and
                                    // namedCopies[1] as the consumer copy, matching the order in
                                    // which they were added to copyParams. Each is tagged with the
                                    // ConnectionData relation it belongs to.
                                    copyParams.PreferredCopyStrategy = CopyStrategy.ClearRelations;

                                    // With fewer than two copies the connection is still linked,
                                    // but its provider and consumer types are not set.
                                    ICoreObject[] namedCopies = connection.Context.CopyObjects(copyParams);

                                    //Update newly created instance.
                                    //Code Review CID 485108
                                    if (namedCopies.Length >= 2 && (connection.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) is Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData))
                                    {
                                        (connection.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ProviderConnectionType = namedCopies[0];
                                        (connection.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ConsumerConnectionType = namedCopies[1];
                                    }
                                    // Adding the connection to the list's Connection relation is
                                    // what puts it into ConnectionList; it is the last step inside
                                    // the try.
                                    connObject.AddLink("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", connection);

                                }
                                catch
                                {
                                    // Any exception from the steps above undoes the whole creation
                                    // transaction and is rethrown unchanged, so no partly built
                                    // connection is kept.
                                    transaction.Abort();
                                    throw;
                                }
                                //Commit
                                transaction.Commit();

                                //Always set the property 'TempCustomNameOptions' to value of "CustomName"
                                IPropertyContainer settingsContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingsCorObj);
                                // TempCustomNameOptions is looked up under the Settings type name,
                                // while CustomName is read under ISettingsData. The value is
                                // copied across after commit whenever TempCustomNameOptions
                                // exists.
                                if (settingsContainer != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings).FullName + ".TempCustomNameOptions"] != null)
                                {
                                    settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings).FullName + ".TempCustomNameOptions"].PropertyValue = settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".CustomName"].PropertyValue;
                                }
                                // Navigates to the connection list, not to the new connection,
                                // with expand set and editing not started.
                                NavigateToCoreObject(workingContext, connObject, true, false);
                            }
                            else
                            {
                                // Closes the transaction that was opened for an instance that
                                // could not be created.
                                transaction.Abort();
                            }
                        }
                    }
                }
            }
        }

        //Navigates to the provided CoreObject.
        internal void NavigateToCoreObject(IWorkingContext workingContext, ICoreObject browsableInstance, bool expand, bool beginEdit)
        {
            // Does nothing when either argument is null or when no command processor can be
            // loaded.
            if (workingContext != null && browsableInstance != null)
            {
                ICommandProcessor commandProcessor = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as ICommandProcessor;
                if (commandProcessor != null)
                {
                    // Application.GotoNavigation takes the target as its single command object and
                    // the two flags as named arguments.
                    ICommand command = commandProcessor.CreateCommand("Application.GotoNavigation", new ICoreObject[1] { browsableInstance });
                    NameObjectCollection properties = new NameObjectCollection(2);
                    properties.Add(m_Expand, expand);
                    properties.Add(m_BeginEdit, beginEdit);
                    command.Arguments = properties;
                    commandProcessor.Execute(command);
                }
            }
        }

        // This is a function call for the 'File' menu 'New Project' command
        internal void CreateNewProject(IWorkingContext workingContext)
        {
            // Application.NewProject runs first. Default nodes are added to the environment root
            // only if a current project with a context exists afterwards.
            if (workingContext != null)
            {
                ExecuteCommand(workingContext, "Application.NewProject", null, null);
                IProjectManager projectManager = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;
                if (projectManager != null && projectManager.CurrentProject != null && projectManager.CurrentProject.ProjectContext != null)
                {

                    ICoreObject envRootObject = projectManager.CurrentProject.ProjectContext.EnvironmentRootObject;
                    // CreateDefaultNodes adds a node only where none exists, and each node it
                    // creates is followed by a project save.
                    CreateDefaultNodes(workingContext, envRootObject);
                }
            }
        }

        /// <summary>
        /// Delegates to a new NewLinkLogic built for this working context; nothing is kept between
        /// calls.
        /// </summary>
        internal void CreateNewLink(IWorkingContext workingContext)
        {
            if (workingContext != null)
            {
                NewLinkLogic newLinkLogic = new NewLinkLogic(workingContext);
                newLinkLogic.CreateNewLink();
            }
        }

        /// <summary>
        /// Opens the settings editor for the single settings object carried by the command. It
        /// takes the frame group from the command's arguments and hands it back through
        /// editorFrameGroup. It shows three views, opens editors for the settings' provider and
        /// consumer, ends the group's initialisation, then shows the project tree and inspector
        /// views. When connections exist, the first one is put in edit. Returns the
        /// mapping-options-connections frame with CompletedOk, or null with Failed.
        /// </summary>
        internal IViewFrame LoadSettings(ICommand command, ref CommandResult commandResult, IWorkingContext workingContext, ref IEditorFrameGroup editorFrameGroup)
        {
            if (command != null && workingContext != null)
            {
                ICoreObject corObject = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
                if (corObject != null && corObject.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
                {
                    ICoreObject providerConnection = (corObject.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ProviderConnectionType;
                    ICoreObject consumerConnection = (corObject.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ConsumerConnectionType;
                    IViewFrame viewFrameMappingConnections = null;
                    IViewFrame viewFrameMappingOptionsConnections = null;

                    // The frame group has to be present in the arguments under EditorFrameGroup,
                    // because the Show calls below use it directly.
                    editorFrameGroup = command.Arguments[EditorFrameGroup] as IEditorFrameGroup;
                    // The connection list of these settings; its first entry decides the initial
                    // ConnectionName and ConnectionInEdit.
                    ICoreObjectCollection connections = CommonHelper.SingletonInstance.ConnectionsFromSettings(corObject);
                    IPropertyContainer settingsContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(corObject);
                    //Set the default values
                    if (connections != null && connections.Count > 0 && settingsContainer != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"] != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".EnableDefault"] != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).FullName + ".ConnectionName"] != null)
                    {
                        // With at least one connection, the default entry is switched off and
                        // ConnectionName takes the first connection's name before any view is
                        // shown.
                        settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".EnableDefault"].PropertyValue = false;
                        settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).FullName + ".ConnectionName"].PropertyValue = (connections[0].GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                    }

                    // This view's frame is not kept; the two frames below are kept, one for
                    // activation and one as the return value.
                    editorFrameGroup.Show(Constants.ConnectionMappingOptionsId, corObject);

                    //Code Review CID 485173
                    viewFrameMappingConnections = (IViewFrame)editorFrameGroup.Show(Constants.ConnectionsViewID, corObject);
                    viewFrameMappingOptionsConnections = (IViewFrame)editorFrameGroup.Show(Constants.MappingOptionsConnectionsViewID, corObject);

                    //Open Editor for Provider and Consumer.
                    ApplicationEditObject(providerConnection, workingContext, command);
                    // Each editor is opened through Application.EditObject with this command's
                    // arguments, so each receives the same editor frame group entry.
                    ApplicationEditObject(consumerConnection, workingContext, command);
                    // EndInit is called only after every view and both editors have been opened
                    // into the group.
                    editorFrameGroup.EndInit();

                    //100% open graphical navigation editor
                    NameObjectCollection nameObjColl = new NameObjectCollection();
                    // One argument collection is reused: EditorID is set for ShowPNVView and then
                    // overwritten for ShowInspectorView.
                    nameObjColl.Add("EditorID", "ProjectTreeViewID");
                    ExecuteCommand(workingContext, "Application.ShowPNVView", nameObjColl, null);

                    nameObjColl["EditorID"] = "InspectorViewID";
                    ExecuteCommand(workingContext, "Application.ShowInspectorView", nameObjColl, null);

                    //If connections exist make 'Mapping connections' view active.
                    if (connections != null && connections.Count > 0)
                    {
                        // The connections view is activated, and both ConnectionInEdit and
                        // ConnectionName are set to the first connection's name.
                        viewFrameMappingConnections.Activate(true);
                        //In Edit is set to the name of the first connection.
                        if (settingsContainer != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"] != null)
                        {
                            IPropertyAdapter tempNameProperty = settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).FullName + ".ConnectionName"];
                            IPropertyAdapter tempConnInEditProperty = settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"];
                            string firstConnectionName = (connections[0].GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                            tempConnInEditProperty.PropertyValue = firstConnectionName;
                            tempNameProperty.PropertyValue = firstConnectionName;
                        }
                    }

                    // Success is reported together with the mapping-options-connections frame.
                    commandResult.ReturnCode = CommandReturnCodes.CompletedOk;
                    return viewFrameMappingOptionsConnections;
                }
            }

            // Reached when the command, working context, single command object or its
            // ISettingsData is missing.
            commandResult.ReturnCode = CommandReturnCodes.Failed;
            return null;
        }
        //Method to save the project.
        internal bool SaveProject(IWorkingContext workingContext)
        {
            // As with the other project commands, the result is true when the processor returned
            // an executed command. It is false when the context is null or no processor could be
            // loaded.
            return ExecuteCommand(workingContext, "Application.SaveProject", null, null);
        }

        //Method to close the project.
        internal bool CloseProject(IWorkingContext workingContext)
        {
            return ExecuteCommand(workingContext, "Application.CloseProject", null, null);
        }

        //Method to open the existing project.
        internal bool OpenProject(IWorkingContext workingContext)
        {
            return ExecuteCommand(workingContext, "Application.OpenProject", null, null);
        }

        /// <summary>
        /// Runs Application.DeleteProject through ExecuteCommand; this method asks for no
        /// confirmation.
        /// </summary>
        internal bool DeleteProject(IWorkingContext workingContext)
        {
            return ExecuteCommand(workingContext, "Application.DeleteProject", null, null);
        }

        //Executes 'Delete All links' command
        internal bool DeleteAllLinks(IWorkingContext workingContext)
        {
            // Without a working context, the method returns false before any dialog is shown.
            if (workingContext == null)
            {
                return false;
            }

            // The user must answer Yes; any other answer ends in false with nothing deleted.
            MessageResult msgResult = MessageBox.Show(
                Resources.Message_DeleteAllLinks_ConfirmationTextResX,
                string.Empty,
                Resources.Message_DialogHeader_ConfirmationResX,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (msgResult.MessageBoxDialogResult == MessageBoxDialogResult.Yes)
            {
                IProjectManager projectManager = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;

                if (projectManager != null && projectManager.CurrentProject != null && projectManager.CurrentProject.ProjectContext != null)
                {
                    ICoreObject envRootObject = projectManager.CurrentProject.ProjectContext.EnvironmentRootObject;
                    // All objects linked to the environment root through LinkToProject are deleted
                    // together by one Common.Delete command.
                    ICoreObjectCollection links = envRootObject.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkToProject", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);

                    if (links != null)
                    {
                        ICommandProcessor commandProcessor = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as ICommandProcessor;
                        ICommand command = commandProcessor.CreateCommand("Common.Delete", links);
                        commandProcessor.Execute(command);

                        // The graphical grid is refreshed after the delete, so that it is rebuilt
                        // from the remaining links.
                        ApplicationHelper.SingletonInstance.RefreshGraphicalGrid(workingContext);

                        // True even when the collection was empty, as long as it was not null.
                        return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Asks for confirmation naming the link; on Yes it deletes the link through Common.Delete
        /// and refreshes the graphical grid. Returns true whenever the link has ICoreAttributes,
        /// whether the user confirmed or declined. It returns false only for a null link or one
        /// without that attribute set.
        /// </summary>
        internal bool DeleteLink(IWorkingContext workingContext, ICoreObject link)
        {
            if (link != null && link.GetAttributeSet(typeof(ICoreAttributes), false) != null)
            {
                // The name is placed into the confirmation text through string.Format with en-US
                // culture.
                string linkName = (link.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                
                //Link should be deleted only after confirmation.
                MessageResult msgResult = MessageBox.Show(string.Format(CultureInfo.CreateSpecificCulture("en-US"), Resources.Message_DeleteLink_ConfirmationTextResX,linkName),
                    string.Empty,
                    Resources.Message_DialogHeader_ConfirmationResX,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);


                if (msgResult.MessageBoxDialogResult == MessageBoxDialogResult.Yes)
                {
                    DeleteCoreObject(workingContext, link);
                    ApplicationHelper.SingletonInstance.RefreshGraphicalGrid(workingContext);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same confirmation pattern as DeleteLink, applied to a single connection, with the owning
        /// settings reset before the delete.
        /// </summary>
        internal bool DeleteConnection(IWorkingContext workingContext, ICoreObject connection)
        {
            if (connection != null && connection.GetAttributeSet(typeof(ICoreAttributes), false) != null)
            {                
                string connectionName = (connection.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;

                MessageResult msgResult = MessageBox.Show(string.Format(CultureInfo.CreateSpecificCulture("en-US"),Resources.Message_DeleteConnection_ConfirmationTextResX,connectionName),
                                                string.Empty,
                                                Resources.Message_DialogHeader_ConfirmationResX,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Warning);

                // On Yes, the ConnectionInEdit and SelectedConnections of the owning settings are
                // cleared first. The settings are found by way of the connection, so this has to
                // happen before the connection is deleted.
                if (msgResult.MessageBoxDialogResult == MessageBoxDialogResult.Yes)
                {
                    //Code review Bug No. 485101
                    this.ResetConnectionInEdit(CommonHelper.SingletonInstance.SettingsFromConnection(connection));
                    DeleteCoreObject(workingContext, connection);
                }
                // As in DeleteLink, a declined confirmation still returns true.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Static, unlike the other delete helpers. The single object is wrapped in a list, because
        /// Common.Delete is given a list of command objects here, as in DeleteCoreObjects.
        /// </summary>
        internal static void DeleteCoreObject(IWorkingContext workingContext, ICoreObject coreObj)
        {
            if (workingContext != null && coreObj != null)
            {
                //Getting the connection object to delete it.
                ICommandProcessor commandProcessor = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as ICommandProcessor;
                List<ICoreObject> objectList = new List<ICoreObject>();
                objectList.Add(coreObj);
                ICommand command = commandProcessor.CreateCommand("Common.Delete", objectList);
                commandProcessor.Execute(command);
            }
        }

        /// <summary>
        /// Deletes every object of the list with one Common.Delete command; an empty list still
        /// creates and executes the command.
        /// </summary>
        internal void DeleteCoreObjects(IWorkingContext workingContext, List<ICoreObject> linkList)
        {
            if (workingContext != null && linkList != null)
            {
                //Getting the connection object to delete it.
                ICommandProcessor commandProcessor = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as ICommandProcessor;
                ICommand command = commandProcessor.CreateCommand("Common.Delete", linkList);
                commandProcessor.Execute(command);
            }
        }

        // Method for deleting all connections
        internal void DeleteAllConnections(IWorkingContext workingContext, ICoreObject linkObj)
        {
            // A null link ends the method at once, and no confirmation is shown.
            if (linkObj == null)
            {
                return;
            }

            ICoreObject connectionHolder = linkObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);
            ICoreObject settingsCorObj = linkObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);

            if (connectionHolder != null)
            {
                // Only connections reached through the list's Connection relation are deleted; if
                // the list or the collection is missing, nothing is asked.
                ICoreObjectCollection connections = connectionHolder.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);

                if (connections != null)
                {
                    // The collection is copied into a List before the dialog, and the delete
                    // command is given that List.
                    List<ICoreObject> connectionsList = new List<ICoreObject>();

                    foreach (ICoreObject connection in connections)
                    {
                        connectionsList.Add(connection);
                    }
                    // The confirmation is shown even when there are no connections.
                    MessageResult msgResult = MessageBox.Show(Resources.Message_DeleteAllConns_ConfirmationTextResX,
                        string.Empty,
                        Resources.Message_DialogHeader_ConfirmationResX,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);


                    // On Yes, the link's settings are reset before all connections are deleted in
                    // one command.
                    if (msgResult.MessageBoxDialogResult == MessageBoxDialogResult.Yes)
                    {
                        //Code review Bug No. 485101
                        this.ResetConnectionInEdit(linkObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData));
                        DeleteCoreObjects(workingContext, connectionsList);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first command object when it is an ICoreObject. It returns null for a null
        /// command, missing or empty command objects, or a first object of another type.
        /// </summary>
        internal ICoreObject GetSelectedCoreObject(ICommand command)
        {
            if (command != null &&
                command.CommandObjects != null && command.CommandObjects.Count > 0)
            {
                return command.CommandObjects[0] as ICoreObject;
            }
            return null;
        }

        /// <summary>
        /// Opens an editor for one core object by issuing Application.EditObject on behalf of
        /// parentCommand. The new command takes the parent's Arguments, ContextObject and
        /// WorkingContext, so whatever the parent carried, such as the editor frame group, reaches
        /// the editor. Nothing happens when any argument is null or no command processor loads.
        /// </summary>
        internal void ApplicationEditObject(ICoreObject corObject, IWorkingContext workingContext, ICommand parentCommand)
        {
            if (corObject != null && workingContext != null && parentCommand != null)
            {
                ICommandProcessor commandProcessor = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as ICommandProcessor;
                if (commandProcessor != null)
                {
                    //Creating new command to open Editor for the Provider and Consumer.
                    ICommand command = commandProcessor.CreateCommand("Application.EditObject");
                    // The object is passed as a one-element list, because CommandObjects takes a
                    // list.
                    IList commObject = new List<ICoreObject>(1);
                    commObject.Add(corObject);
                    command.CommandObjects = commObject;
                    command.Arguments = parentCommand.Arguments;
                    command.ContextObject = parentCommand.ContextObject;
                    command.WorkingContext = parentCommand.WorkingContext;
                    commandProcessor.Execute(command);
                }
            }
        }

        //Method to save the project as.
        internal bool SaveAsProject(IWorkingContext workingContext)
        {
            return ExecuteCommand(workingContext, "Application.SaveProjectAs", null, null);
        }

        // This function is called when users clicks ok in edit properties dialog.
        internal void ModifyConnection(ICoreObject settingsCoreObject, ICoreObject connectionItem)
        {
            // Writes the values edited in the settings back into an existing connection. The
            // settings' provider and consumer values are copied onto the connection's provider and
            // consumer. The connection is renamed when its name differs from the settings
            // ConnectionName, and its short descriptions take the names of the settings' provider
            // and consumer. Finally, ConnectionInEdit is pointed at the connection's final name.
            // Nothing changes when the connection lacks IConnectionData or the settings lack
            // ISettingsData.
            if (connectionItem != null && connectionItem.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) != null)
            {
                ICoreObject consumerConnObj = (connectionItem.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ConsumerConnectionType;
                ICoreObject providerConnObj = (connectionItem.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ProviderConnectionType;

                //Updating the corebject about ConsumerConnectionData and ProviderConnectionData
                if (settingsCoreObject != null && settingsCoreObject.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
                {
                    // These are the settings' provider and consumer. Passed as the second argument
                    // of CopyAttributeSetValues, they become the value source, so data flows from
                    // the settings into the connection, the reverse of SelectConnection.
                    ICoreObject actualConsumerConnObj = (settingsCoreObject.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ConsumerConnectionType;
                    ICoreObject actualProviderConnObj = (settingsCoreObject.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).ProviderConnectionType;

                    //Copy attribute set values from editor to actual consumer and provider objects.
                    CopyAttributeSetValues(providerConnObj, actualProviderConnObj);
                    CopyAttributeSetValues(consumerConnObj, actualConsumerConnObj);

                    // Property container of the connection itself; Name and the two short
                    // descriptions are written through it.
                    IPropertyContainer currentConnectionContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(connectionItem);
                    if (actualProviderConnObj.GetAttributeSet(typeof(ICoreAttributes), false) != null && actualConsumerConnObj.GetAttributeSet(typeof(ICoreAttributes), false) != null && currentConnectionContainer != null && currentConnectionContainer[typeof(ICoreAttributes).FullName + ".Name"] != null && currentConnectionContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).FullName + ".ShortDescProvider"] != null && currentConnectionContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).FullName + ".ShortDescConsumer"] != null)
                    {
                        // The connection is renamed only when its current name differs from the
                        // settings ConnectionName, and FormulateConnectionName makes the new name
                        // unique. Example: the connection is Conn_1, the settings name is Pump,
                        // and no connection is named Pump, so the connection becomes Pump.
                        if (Convert.ToString(currentConnectionContainer[typeof(ICoreAttributes).FullName + ".Name"].PropertyValue, CultureInfo.CreateSpecificCulture("en-US")) != (settingsCoreObject.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).ConnectionName)
                        {
                            currentConnectionContainer[typeof(ICoreAttributes).FullName + ".Name"].PropertyValue = FormulateConnectionName(settingsCoreObject);
                        }
                        // The short descriptions always follow the current names of the settings'
                        // provider and consumer, even when the connection name is kept.
                        currentConnectionContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).FullName + ".ShortDescProvider"].PropertyValue = (actualProviderConnObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                        currentConnectionContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).FullName + ".ShortDescConsumer"].PropertyValue = (actualConsumerConnObj.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name;
                    }
                    IPropertyContainer settingsContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingsCoreObject);
                    if (settingsContainer != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"] != null)
                    {
                        // Clearing to the empty string first means the second assignment is always
                        // a change of value. A listener that reacts only to changed values
                        // therefore sees it even when the name is the same.
                        settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"].PropertyValue = string.Empty;
                        settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"].PropertyValue = currentConnectionContainer[typeof(ICoreAttributes).FullName + ".Name"].PropertyValue;
                    }
                }
            }
        }
        /// <summary>
        /// Checks whether a provider can feed a consumer, and where it can, aligns the provider's
        /// array flag and data type with the consumer's. It works inside a transaction on the
        /// provider's parent. It commits and returns true when the pair matches or was adjusted. It
        /// aborts and returns false when a data type is missing or the array flags differ and the
        /// provider's flag may not be changed. Exceptions abort the transaction and are rethrown
        /// wrapped in IdbcsException. Adjustments are announced in a message box.
        /// </summary>
        internal bool DataTypeMatching(ICoreObject providerInstance, ICoreObject consumerInstance)
        {
            if (providerInstance != null && consumerInstance != null)
            {
                Transaction transaction = providerInstance.GetParent().Persistence.BeginTransaction();
                try
                {
                    // arrayType records whether the provider's array flag may be adjusted here.
                    // The two flag variables hold the provider and consumer array flags and stay
                    // false when the object has no usable IArrayType.
                    Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType providerDataType = null;
                    bool arrayType = false;
                    bool providerArrayType = false;
                    bool consumerArrayType = false;
                    bool isArrayChanged = false;

                    if (providerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType), false) != null)
                    {
                        providerDataType = (providerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType))) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType;
                    }

                    Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType consumerDataType = null;
                    if (consumerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType), false) != null)
                    {
                        consumerDataType = (consumerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType))) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType;
                    }

                    Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType providerArrayInfo = null;
                    if (providerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType), false) != null)
                    {
                        // The provider's array information is used only when it has no
                        // IOPCConnection or that set reports IsOPCConnection. Otherwise the
                        // provider counts as non-array, and its flag cannot be adjusted.
                        if (providerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection), false) == null || (providerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection).IsOPCConnection)//As this  code part showing supporting provider functionality hence it is not supposed to be executed for IDB and UADP connectiosn.
                        {
                            providerArrayInfo = (providerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType))) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType;
                            arrayType = true;
                            providerArrayType = providerArrayInfo.ArrayType;
                        }
                    }

                    Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType consumerArrayInfo = null;
                    if (consumerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType), false) != null)
                    {
                        consumerArrayInfo = (consumerInstance.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType))) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType;
                        consumerArrayType = consumerArrayInfo.ArrayType;
                    }
                                        
                    // Both objects need an IDataType; if either is missing, no branch runs and the
                    // transaction is aborted at the end.
                    if(providerDataType != null && consumerDataType != null)
                    {
                        // Example: an OPC provider with array flag false and a consumer with flag
                        // true, both of the same data type. The provider flag becomes true and a
                        // message is shown. Because the types are equal, the else-if branch then
                        // commits and returns true.
                        if(consumerArrayType != providerArrayType)
                        {
                            if (arrayType)
                            {
                                if (consumerArrayInfo != null)
                                {
                                    providerArrayInfo.ArrayType = consumerArrayInfo.ArrayType;
                                }
                                else
                                {
                                    // A consumer without IArrayType counts as non-array, so the
                                    // provider flag is set to false.
                                    providerArrayInfo.ArrayType = false;
                                }
                                // The local flag is updated as well, so the equality test further
                                // down sees matching flags.
                                providerArrayType = consumerArrayType;
                                MessageBox.Show(Resources.MM_ProviderConsumerDataTypeMapResX,string.Empty, Resources.DB_InformationResX, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                isArrayChanged = true;
                            }
                            else
                            {
                                // When the provider flag cannot be adjusted, a flag difference
                                // stops the check: the transaction is aborted and false is
                                // returned before the data types are compared.
                                MessageBox.Show(Resources.DB_EwhileSettingDataTypeProviderResX, Resources.MM_ArrayTypeNotSupportedResX, Resources.DB_InformationResX, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                transaction.Abort();
                                return false;
                            }
                        }
                        // A differing data type is resolved by giving the provider the consumer's
                        // type. This path commits and returns true without reaching the later
                        // equality test.
                        if(providerDataType.DataType != consumerDataType.DataType)
                        {
                            providerDataType.DataType = consumerDataType.DataType;
                            if (!isArrayChanged)//Show the below message only if the above message is not being shown
                            {
                                MessageBox.Show(Resources.MM_ProviderConsumerDataTypeMapResX,string.Empty, Resources.DB_InformationResX, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            transaction.Commit();
                            return true;
                        }
                        else if (consumerArrayType == providerArrayType && providerDataType.DataType == consumerDataType.DataType)
                        {
                            // After the array step the flags always agree, so equal data types are
                            // enough to commit here.
                            transaction.Commit();
                            return true;
                        }
                    }
                }
                catch (Exception es)
                {
                    // The abort comes before the wrap, so the transaction is closed by the time
                    // the exception leaves the method.
                    transaction.Abort();
                    throw new IdbcsException("Connection Mapping", es);
                }
                // Reached only when a data type is missing, and then nothing that was changed is
                // kept.
                transaction.Abort();
            }
            return false;
        }
        /// <summary>
        /// Clears ConnectionInEdit and replaces SelectedConnections with an empty list; both
        /// properties must exist, or nothing is changed. Used before connections are deleted.
        /// </summary>
        internal void ResetConnectionInEdit(ICoreObject settingsCoreObject)
        {
            if (settingsCoreObject != null)
            {
                IPropertyContainer settingsContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingsCoreObject);
                if (settingsContainer != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"] != null && settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".SelectedConnections"] != null)
                {
                    settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".ConnectionInEdit"].PropertyValue = string.Empty;
                    settingsContainer[typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData).FullName + ".SelectedConnections"].PropertyValue = new SelectedConnectionsList();
                }
            }
        }

        /// <summary>
        /// Creates the PNT nodes and links that are already present in the project at project loading time.
        /// </summary>
        /// <param name="workingContext">IWorkingContext</param>
        /// <param name="projectCoreObject">ICoreObject</param>
        internal void CreateDefaultNodes(IWorkingContext workingContext, ICoreObject projectCoreObject)
        {
            // Each default node is created only when its link collection is non-null and empty, so
            // a second call on the same project adds nothing.
            if (projectCoreObject != null && workingContext != null)
            {
                ICoreObjectCollection newLinkCollection = projectCoreObject.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.NewLinkToProject", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);
                //Create the node of new link, if doesn't exist
                if (newLinkCollection != null && newLinkCollection.Count == 0)
                {
                    // CreateNode saves the project after each creation, so this method can save up
                    // to twice.
                    CreateNode(workingContext, projectCoreObject, NewLinkData.TypeId);
                }

                ICoreObjectCollection addGraphicalCollection = projectCoreObject.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkGraphicToProject", GetLinkedObjectsFlags.ReadOnly | GetLinkedObjectsFlags.LoadRecursive | GetLinkedObjectsFlags.LoadData);
                //Create the node of "Add Links Graphical", if doesn't exist
                if (addGraphicalCollection != null && addGraphicalCollection.Count == 0)
                {
                    CreateNode(workingContext, projectCoreObject, AddLinksGraphicalData.TypeId);
                }

            }
        }

        /// <summary>
        /// Creates and runs a command by id through the working context's command processor.
        /// Arguments and command objects are set only when supplied, so the command otherwise keeps
        /// its own values. Returns true when Execute hands back a command. It returns false for a
        /// null context, an empty id, a missing processor or a null result, and it does not read
        /// the command's return code.
        /// </summary>
        internal bool ExecuteCommand(IWorkingContext workingContext, string commandID, NameObjectCollection commandArgs, IList commandObjs)
        {
            if (workingContext != null && !string.IsNullOrEmpty(commandID))
            {
                ICommandProcessor commandProcessor = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as ICommandProcessor;
                if (commandProcessor != null)
                {
                    ICommand command = commandProcessor.CreateCommand(commandID);
                    if (commandArgs != null)
                    {
                        command.Arguments = commandArgs;
                    }
                    if (commandObjs != null)
                    {
                        command.CommandObjects = commandObjs;
                    }
                    ICommand executedCommand = commandProcessor.Execute(command);
                    if (executedCommand != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Creates an instance of nodeType with coreObject as its parent inside one transaction,
        /// commits it, and then saves the project through Application.SaveProject. The created
        /// instance is neither kept nor checked.
        /// </summary>
        private void CreateNode(IWorkingContext workingContext, ICoreObject coreObject, TypeId nodeType)
        {
            ICorePersistence corePersistence = coreObject.Persistence;
            //Get the transaction.
            Transaction transaction = corePersistence.BeginTransaction();

            //Get the instance type of respective node type.
            IObjectTypeInfo objType = coreObject.Context.Meta.GetObjectType(nodeType);
            coreObject.Context.CreateInstance(objType, coreObject);

            //Commit
            transaction.Commit();

            ExecuteCommand(workingContext, "Application.SaveProject", null, null);
        }


        /// <summary>
        /// Derives a connection name from the settings ConnectionName that no existing connection
        /// of these settings uses. A free name is returned unchanged. For a used name ending in an
        /// underscore and an integer, the counter starts at that integer, and the base is the text
        /// before the last underscore. The base is returned unchanged if it is free; otherwise the
        /// first free base_i, with i counting up, is chosen.
        /// </summary>
        private string FormulateConnectionName(ICoreObject settingsCorObj)
        {
            string connectionName = (settingsCorObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName).ConnectionName;
            int i = 1;
            if (ApplicationHelper.SingletonInstance.IsConnectionExists(settingsCorObj, connectionName))
            {
                // Example: Conn_3 is taken, so i becomes 3 and the base Conn. If Conn is taken
                // too, Conn_3 is tried and found taken, then Conn_4 is returned if free. A name
                // such as Conn_ or Conn_x keeps i at 1 and the whole text as base.
                if (connectionName.Contains("_") && connectionName.Length > connectionName.LastIndexOf("_") + 1 && CommonHelper.SingletonInstance.IsInteger(connectionName.Substring(connectionName.LastIndexOf("_") + 1)))
                {
                    i = Convert.ToInt32(connectionName.Substring(connectionName.LastIndexOf("_") + 1), CultureInfo.CreateSpecificCulture("en-US"));
                    connectionName = connectionName.Substring(0, connectionName.LastIndexOf("_"));
                }
                // If the stripped base is free, it is returned without a suffix; for a name
                // without an integer suffix, this repeats the test above.
                if (ApplicationHelper.SingletonInstance.IsConnectionExists(settingsCorObj, connectionName))
                {
                    // The loop ends at the first free suffix and has no upper bound of its own.
                    while (true)
                    {
                        if (!ApplicationHelper.SingletonInstance.IsConnectionExists(settingsCorObj, connectionName + "_" + Convert.ToString(i, CultureInfo.CreateSpecificCulture("en-US"))))
                        {
                            connectionName = connectionName + "_" + Convert.ToString(i, CultureInfo.CreateSpecificCulture("en-US"));
                            break;
                        }
                        i++;
                    }
                }
            }
            return connectionName;
        }
        // Check whether the 'TagPrefix' or 'Where' condition is present or not
        private bool CheckConsumerConnections(ICoreObject settingsCoreObj, Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ActiveConsumerView activeConsumerView, bool inEdit)
        {
            // Scans the settings' connections for the first one whose consumer has ICoreAttributes
            // and the given active consumer view, and that first match decides. The result is true
            // only if inEdit is set and the match is the connection named in ConnectionInEdit. A
            // connection being edited may therefore keep its own view, but no other connection may
            // take it. With no match, or without ISettingsData, the result is true.
            if (settingsCoreObj != null && settingsCoreObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) != null)
            {
                Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData settingsData = settingsCoreObj.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData;
                //First checking the WHERE IN for "Settings" CoreObject, then "ToConsumerConnectionObject" seperately.
                ICoreObjectCollection connectionlist = CommonHelper.SingletonInstance.ConnectionsFromSettings(settingsCoreObj);
                foreach (ICoreObject item in connectionlist)
                {
                    if (item.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) != null)
                    {
                        Siemens.Automation.ObjectFrame.ICoreObject connectionConsumer = (item.GetAttributeSet(typeof(Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData), false) as Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionData).ConsumerConnectionType;
                        if (connectionConsumer.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer), false) != null && connectionConsumer.GetAttributeSet(typeof(ICoreAttributes), false) != null && ((connectionConsumer.GetAttributeSet(typeof(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer), false) as Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer).ActiveConsumer == activeConsumerView))
                        {
                            // Example: the settings are editing Conn_1, Conn_1's consumer uses
                            // Where, and inEdit is true, so the result is true. The result is
                            // false when inEdit is false, or when the match is Conn_2 instead.
                            return ((settingsData.ConnectionInEdit == ((item.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name)) && inEdit);
                        }
                    }
                }
            }
            return true;

        }

        // Method for copying the attribute set values
        private bool CopyAttributeSetValues(ICoreObject actualProvider, ICoreObject selectedProvider)
        {
            // Values are read from selectedProvider's container and written into actualProvider's
            // container, the one held in sourceContainer. Name is handled first, and the loop then
            // copies every other writable property that both containers share. The result is true
            // when both containers exist and every property of the value source is present in the
            // target; otherwise it is false.
            bool result = false;
            if (actualProvider != null && selectedProvider != null)
            {
                IPropertyContainer sourceContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(actualProvider);
                IPropertyContainer destinationContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(selectedProvider);
                if (sourceContainer != null && destinationContainer != null)
                {
                    result = true;
                    if (!sourceContainer[typeof(ICoreAttributes).FullName + ".Name"].ReadOnly)//Not to copy the name in the Settings coreobject.
                    {
                        sourceContainer[typeof(ICoreAttributes).FullName + ".Name"].PropertyValue = destinationContainer[typeof(ICoreAttributes).FullName + ".Name"].PropertyValue;
                    }
                    // Iterating through Property-enumerator to get all properties available in attribute sets
                    foreach (string item in destinationContainer.Properties)
                    {
                        if (sourceContainer[item] != null && destinationContainer[item] != null)
                        {
                            // All ICoreAttributes properties, Name included, are left out of the
                            // loop, so that the read-only rule for Name above is not bypassed.
                            if (!item.Contains(typeof(ICoreAttributes).FullName) && !sourceContainer[item].ReadOnly)
                            {
                                if (sourceContainer[item].PropertyValue != destinationContainer[item].PropertyValue)
                                {
                                    sourceContainer[item].PropertyValue = destinationContainer[item].PropertyValue;
                                }
                            }
                        }
                        else
                        {
                            // A property that the target lacks makes the whole result false, but
                            // the loop still copies the remaining matching properties.
                            result = false;
                        }
                    }
                }
            }
            // Stays false when either object or either container is missing, and nothing is copied
            // in that case.
            return result;
        }
        #endregion
    }
}

/*
 * A WinForms user control that lists the connections found through the given core object's parent
 * as a read-only three-column grid of name, provider and consumer. The constructor builds the
 * table schema and the grid, and sizes the layout. It subscribes to link creation and deletion on
 * the connection list, to the name adapter of each connection, and to the "ConnectionInEdit"
 * settings property, and each of these paths ends in PopulateDataTable. PopulateDataTable rebuilds
 * the grid only when the content differs, restores the stored column widths and empties
 * "SelectedConnections". When height and width are both zero, grid selection is enabled and
 * SelectionManager_Select writes the user's choice back to the settings; otherwise selection is
 * turned off. DisposeDefinedFields removes every subscription again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.UI.Controls.Grid;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Events;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using Siemens.Automation.FrameApplication.ViewManager;
using UserControl = Siemens.Automation.UI.Controls.UserControl;
using GroupBox = Siemens.Automation.UI.Controls.GroupBox;
using Panel = Siemens.Automation.UI.Controls.Panel;
using SelectionMode = Siemens.Automation.UI.Controls.Grid.SelectionMode;
using ColumnWidthChangedEventArgs = Siemens.Automation.UI.Controls.Grid.ColumnWidthChangedEventArgs;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// ConnectionList
    /// </summary>
    /// 
    public class Connections : UserControl
    {
        /// <summary>
        /// m_CoreObject
        /// </summary>
        /// 
        private ICoreObject m_CoreObject;

        /// <summary>
        /// m_ConnectionList 
        /// </summary>
        /// 
        private ICoreObject m_ConnectionList;

        /// <summary>
        /// m_ConnectionsGrid
        /// </summary>
        /// 
        private Grid m_ConnectionsGrid = null;

        /// <summary>
        /// m_SelectedConnectionAdap
        /// </summary>
        /// 
        private IPropertyAdapter m_SelectedConnectionAdap;

        /// <summary>
        /// ConnectionName
        /// </summary>
        /// 
        internal const string ConnectionName = "Connection Name";

        /// <summary>
        /// ProviderConn
        /// </summary>
        /// 
        internal const string ProviderConn = "Provider";

        /// <summary>
        /// ConsumerConn
        /// </summary>
        /// 
        internal const string ConsumerConn = "Consumer";

        /// <summary>
        /// m_Height
        /// </summary>
        /// 
        private int m_Height;

        /// <summary>
        /// m_Width
        /// </summary>
        /// 
        private int m_Width;

        /// <summary>
        /// m_ConnectionNameWidth
        /// </summary>
        /// 
        private int m_ConnectionNameWidth;

        /// <summary>
        /// m_ProviderWidth
        /// </summary>
        /// 
        private int m_ProviderWidth;

        /// <summary>
        /// m_ConsumerWidth
        /// </summary>
        /// 
        private int m_ConsumerWidth;

        /// <summary>
        /// m_ConnectionsData
        /// </summary>
        /// 
        private DataTable m_ConnectionsData = new DataTable();

        /// <summary>
        /// m_SelectedConnectionList
        /// </summary>
        /// 
        private IPropertyAdapter m_SelectedConnectionList;

        /// <summary>
        /// m_HostedViewFrame
        /// </summary>
        /// 
        private IViewFrame m_HostedViewFrame;

        /// <summary>
        /// CommonGrid
        /// </summary>
        /// 
        private CommonGrid m_GridCreator;

        /// <summary>
        /// m_ConnectionObjAdapPairs
        /// </summary>
        /// 
        private Dictionary<ICoreObject, IPropertyAdapter> m_ConnectionObjAdapPairs;

        /// <summary>
        /// components
        /// </summary>
        /// 
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// ConnectionsGroupBox
        /// </summary>
        /// 
        private GroupBox ConnectionsGroupBox;

        /// <summary>
        /// ConnectionsGridPanel
        /// </summary>
        /// 
        private Panel ConnectionsGridPanel;
                       
        /// <summary>
        /// initialize Connections
        /// </summary>
        /// 
        /// <param name="coreObject"></param>
        /// <param name="workingContext"></param>
        /// <param name="hostFrame"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// 
        public Connections(ICoreObject coreObject, IWorkingContext workingContext, IViewFrame hostFrame, int height, int width)
        {
            InitializeComponent();

            m_HostedViewFrame = hostFrame;
            m_Height = height;
            m_Width = width;
            // The dictionary is created unconditionally. It maps each tracked connection object to
            // the name adapter whose PropertyChanged this control subscribed to, so the same
            // adapters can be unsubscribed later.
            m_ConnectionObjAdapPairs = new Dictionary<ICoreObject, IPropertyAdapter>();

            // If either argument is null, no grid and no subscriptions are created and
            // m_CoreObject stays null. PopulateDataTable then does nothing, and only the group box
            // caption is set.
            if (coreObject != null && workingContext != null)
            {
                m_CoreObject = coreObject;

                m_GridCreator = new CommonGrid(workingContext, false);

                // The column names also serve as property keys: SelectedConnection_PropertyChanged
                // and SelectionManager_Select look up row containers by ConnectionName.
                // UpdateRequired compares cells by position 0 to 2, so the order of these three
                // columns matters as well.
                m_ConnectionsData.Columns.Add(ConnectionName);
                m_ConnectionsData.Columns.Add(ProviderConn);
                m_ConnectionsData.Columns.Add(ConsumerConn);

                // All three columns are read-only, so the grid only displays values and nothing is
                // edited through it.
                m_ConnectionsData.Columns[ConnectionName].Caption = "MM_ConnectionNameLabelResX";
                m_ConnectionsData.Columns[ConnectionName].ReadOnly = true;

                m_ConnectionsData.Columns[ProviderConn].Caption = "COM_ProviderResX";
                m_ConnectionsData.Columns[ProviderConn].ReadOnly = true;

                m_ConnectionsData.Columns[ConsumerConn].Caption = "MM_ConsumerLabelResX";
                m_ConnectionsData.Columns[ConsumerConn].ReadOnly = true;

                // A fixed en-US locale keeps the table's string handling independent of the user's
                // culture, matching the en-US conversions used in UpdateRequired.
                m_ConnectionsData.Locale = CultureInfo.CreateSpecificCulture("en-US");

                // The connection list is reached in two steps: first the parent of the core
                // object, then the object linked to that parent under the ConnectionList link
                // name. If there is no parent, the rest of the setup is skipped.
                m_ConnectionList = m_CoreObject.GetParent();

                if (m_ConnectionList != null)
                {
                    m_ConnectionList = m_ConnectionList.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags.ParentId | GetLinkedObjectsFlags.LinkName);

                    m_ConnectionsGrid = m_GridCreator.CreateGrid(m_ConnectionsData);

                    if (m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null)
                    {
                        // Column widths are applied only when the grid exposes exactly three
                        // columns. With both dimensions nonzero the widths are 250/175/175 (600 in
                        // total); otherwise they are 110/85/85 (280). The values are stored so
                        // that PopulateDataTable can reapply them after each UpdateGrid.
                        if (m_ConnectionsGrid.Bodies[0].Columns.Count == 3)
                        {
                            if (m_Height != 0 && m_Width != 0)
                            {
                                m_ConnectionNameWidth = m_ConnectionsGrid.Bodies[0].Columns[0].Width = 250;
                                m_ProviderWidth = m_ConnectionsGrid.Bodies[0].Columns[1].Width = 175;
                                m_ConsumerWidth = m_ConnectionsGrid.Bodies[0].Columns[2].Width = 175;
                            }
                            else
                            {
                                m_ConnectionNameWidth = m_ConnectionsGrid.Bodies[0].Columns[0].Width = 110;
                                m_ProviderWidth = m_ConnectionsGrid.Bodies[0].Columns[1].Width = 85;
                                m_ConsumerWidth = m_ConnectionsGrid.Bodies[0].Columns[2].Width = 85;
                            }
                        }

                        // With an explicit size, the group box is inset by 24 in both directions,
                        // and the panel by 76 vertically and 48 horizontally. For example, height
                        // 524 and width 381 give a group box of 500 x 357 and a panel of 448 x
                        // 333.
                        if (height != 0 && width != 0)
                        {
                            // Set the control's dimensions
                            this.Height = height;
                            this.Width = width;                            

                            // Int32.MinValue is rejected with ArgumentOutOfRangeException,
                            // although the control's own Height and Width have already been set by
                            // then. Other values close to the minimum are caught by the checked
                            // subtractions below, which throw OverflowException; for example,
                            // Int32.MinValue + 10 minus 24 overflows.
                            if (height == Int32.MinValue)
                            {
                                throw new ArgumentOutOfRangeException("height", "height must be greater than Int32.MinValue");
                            }

                            if (width == Int32.MinValue)
                            {
                                throw new ArgumentOutOfRangeException("width", "width must be greater than Int32.MinValue");
                            }

                            ConnectionsGroupBox.Height = checked(height - 24);
                            ConnectionsGroupBox.Width = checked(width - 24);

                            ConnectionsGridPanel.Height = checked(height - 76);
                            ConnectionsGridPanel.Width = checked(width - 48);
                        }

                        // The grid's base control is hosted in the panel and docked to fill it, so
                        // it follows the panel size computed above.
                        ConnectionsGridPanel.Controls.Add(m_ConnectionsGrid.BaseControl);
                        m_ConnectionsGrid.BaseControl.Dock = DockStyle.Fill;

                        // When both dimensions are zero, the grid allows single-row selection,
                        // reports selections to SelectionManager_Select and tracks column
                        // resizing. Otherwise selection is switched off here, and
                        // PopulateDataTable switches it off again after every rebuild.
                        if (m_Height == 0 && m_Width == 0)
                        {
                            m_ConnectionsGrid.Body.SelectionManager.SelectionMode = SelectionMode.UniRow;
                            m_ConnectionsGrid.Body.SelectionManager.Select += new SelectedEventHandler(SelectionManager_Select);

                            if (m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].Columns.Count == 3)
                            {
                                m_ConnectionsGrid.Bodies[0].Columns[0].WidthChangedEvent += new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                                m_ConnectionsGrid.Bodies[0].Columns[1].WidthChangedEvent += new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                                m_ConnectionsGrid.Bodies[0].Columns[2].WidthChangedEvent += new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                            }
                        }
                        else
                        {
                            m_ConnectionsGrid.Body.SelectionManager.SelectionMode = SelectionMode.None;
                            m_ConnectionsGrid.Body.SelectionManager.AllowSelection = false;
                        }

                        // Link creation and deletion on the list both go to
                        // Connections_LinkAlterEvent. The following call subscribes to name
                        // changes of the connections that exist now.
                        if (m_ConnectionList != null)
                        {
                            ((ICoreObjectEvents)m_ConnectionList).LinkCreatedEvent += new CoreObjectEventHandler(Connections_LinkAlterEvent);
                            ((ICoreObjectEvents)m_ConnectionList).LinkDeletedEvent += new CoreObjectEventHandler(Connections_LinkAlterEvent);
                            AddChangeEventForAllConnections();
                        }

                        // Two settings properties of the core object are read: ConnectionInEdit,
                        // which holds a single connection name, and SelectedConnections, which is
                        // the list written by SelectionManager_Select. Only ConnectionInEdit is
                        // observed for changes.
                        IPropertyContainer coreObjPropContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);

                        if (coreObjPropContainer != null)
                        {
                            m_SelectedConnectionAdap = coreObjPropContainer[typeof(ISettingsData).FullName + "." + "ConnectionInEdit"];
                            m_SelectedConnectionList = coreObjPropContainer[typeof(ISettingsData).FullName + "." + "SelectedConnections"];

                            if (m_SelectedConnectionAdap != null)
                            {
                                m_SelectedConnectionAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(SelectedConnection_PropertyChanged);
                            }
                        }

                        // This is the first fill, and false makes a real rebuild empty
                        // SelectedConnections through the adapter rather than through the settings
                        // attribute set. With zero connections, UpdateRequired sees 0 rows against
                        // 0 rows, and the grid stays as created.
                        PopulateDataTable(false);
                    }
                }                
            }

            // The group box caption is set from the multi-language resource whether or not the
            // grid was built.
            ConnectionsGroupBox.MultiLanguageText = new MultiLanguageString("Settings_ConnectionsPageResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");            
        }

        /// <summary>
        /// Connections_PropertyChanged
        /// </summary>
        /// 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void Connections_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // This handler is raised by the name adapter of any tracked connection, so a rename
            // rebuilds the table, and true empties SelectedConnections through the settings data.
            PopulateDataTable(true);
        }

        /// <summary>
        /// ConnectionsGridWidthChangedEvent
        /// </summary>
        /// 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void ConnectionsGridWidthChangedEvent(object sender, ColumnWidthChangedEventArgs e)
        {
            // The user's resized widths are recorded so that PopulateDataTable can put them back
            // after UpdateGrid. The guard requires the three-column layout set up in the
            // constructor.
            if (m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null && m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].Columns.Count == 3)
            {
                m_ConnectionNameWidth = m_ConnectionsGrid.Bodies[0].Columns[0].Width;
                m_ProviderWidth = m_ConnectionsGrid.Bodies[0].Columns[1].Width;
                m_ConsumerWidth = m_ConnectionsGrid.Bodies[0].Columns[2].Width;
            }
        }       

        /// <summary>
        /// SelectedConnection_PropertyChanged
        /// </summary>
        /// 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void SelectedConnection_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // The handler acts only when ConnectionInEdit holds a non-empty name that
            // ApplicationHelper reports as an existing connection. Null, empty or unknown names
            // leave both the grid and the table untouched.
            if (m_SelectedConnectionAdap != null && m_SelectedConnectionAdap.PropertyValue != null &&
                !string.IsNullOrEmpty(m_SelectedConnectionAdap.PropertyValue.ToString()) &&
                ApplicationHelper.SingletonInstance.IsConnectionExists(m_CoreObject, m_SelectedConnectionAdap.PropertyValue.ToString()))
            {
                if (m_GridCreator != null && m_GridCreator.GridBrowsables != null)
                {
                    IBrowsable tempBrowsable = null;
                    IPropertyContainer tempPropCont = null;

                    // The grid's browsables are searched linearly, comparing each one's
                    // "Connection Name" value as a string with ConnectionInEdit, and the loop
                    // stops at the first match.
                    for (int i = 0; i < m_GridCreator.GridBrowsables.Count; i++)
                    {
                        tempBrowsable = m_GridCreator.GridBrowsables[i];

                        if (tempBrowsable != null)
                        {
                            tempPropCont = tempBrowsable.GetService(typeof(IPropertyContainer)) as IPropertyContainer;

                            if (tempPropCont != null && tempPropCont[Connections.ConnectionName] != null && tempPropCont[Connections.ConnectionName].PropertyValue != null
                                && tempPropCont[Connections.ConnectionName].PropertyValue.ToString() == m_SelectedConnectionAdap.PropertyValue.ToString())
                            {
                                if (m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null && m_ConnectionsGrid.Body.SelectionManager != null)
                                {
                                    // The Select handler is detached while clearing, so clearing
                                    // does not run SelectionManager_Select, which with zero rows
                                    // could empty ConnectionInEdit. It is attached again before
                                    // CreateSelection, so the new selection does reach the
                                    // handler. There the single row's name equals
                                    // ConnectionInEdit, so SelectConnection is not called back.
                                    m_ConnectionsGrid.Body.SelectionManager.Select -= new SelectedEventHandler(SelectionManager_Select);
                                    m_ConnectionsGrid.Body.SelectionManager.ClearSelection();
                                    m_ConnectionsGrid.Body.SelectionManager.Select += new SelectedEventHandler(SelectionManager_Select);
                                    m_ConnectionsGrid.Bodies[0].SelectionManager.CreateSelection(tempPropCont.Properties.ToArray(), new object[] { tempBrowsable });

                                    break;
                                }
                            }
                        }
                    }
                }
                
                // The table is rebuilt for every valid name, whether or not a matching row was
                // found.
                PopulateDataTable(true);
            }
        }

        /// <summary>
        /// SelectionManager_Select
        /// </summary>
        /// 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void SelectionManager_Select(object sender, SelectEventArgs e)
        {
            if (m_ConnectionsGrid != null)
            {
                // This list is filled only in the branch where several rows are selected.
                SelectedConnectionsList selectedConnections = new SelectedConnectionsList();

                IPropertyContainer[] containers = CommonGrid.SelectedRows(e);

                if (containers != null && containers.Length > 0)
                {
                    // For a single row, every linked connection whose core Name equals the row's
                    // name is passed to SelectConnection. The call is skipped when the name
                    // already equals ConnectionInEdit, which prevents a loop with
                    // SelectedConnection_PropertyChanged. The branch also needs ConnectionInEdit
                    // to hold a non-null value.
                    if (containers.Length == 1)
                    {
                        if (containers[0] != null && containers[0][Connections.ConnectionName] != null && m_SelectedConnectionAdap != null && m_SelectedConnectionAdap.PropertyValue != null)
                        {
                            string connectionName = containers[0][Connections.ConnectionName].PropertyValue as string;

                            if (!string.IsNullOrEmpty(connectionName))
                            {
                                // Every linked connection is checked, so if two connections share
                                // a name, SelectConnection runs for each of them.
                                foreach (ICoreObject connection in m_ConnectionList.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags.ParentId | GetLinkedObjectsFlags.LinkName))
                                {
                                    if (connection != null && connection.GetAttributeSet(typeof(ICoreAttributes), false) != null &&
                                        (connection.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name == connectionName &&
                                        connectionName != m_SelectedConnectionAdap.PropertyValue.ToString())
                                    {
                                        ApplicationLogic.SingletonInstance.SelectConnection(connection);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For several rows, the name of each row is collected; a value that is not
                        // a string is added as null.
                        foreach (IPropertyContainer connection in containers)
                        {
                            if (connection != null && connection[Connections.ConnectionName] != null)
                            {
                                selectedConnections.Add(connection[Connections.ConnectionName].PropertyValue as string);
                            }
                        }
                    }
                }

                // The collected list is written back only when it is not empty and the grid body
                // has focus. Selection changes that happen while the body lacks focus leave the
                // setting unchanged.
                if (m_SelectedConnectionList != null && selectedConnections.Count > 0 &&
                    m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null && m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].BaseControl.Focused)
                {
                    m_SelectedConnectionList.PropertyValue = selectedConnections;
                }

                // When zero or one row is selected in the focused grid, and either
                // ConnectionInEdit is non-empty or the current list has entries,
                // SelectedConnections is reset to an empty list. When no row is selected,
                // ConnectionInEdit is also cleared to an empty string.
                if (containers != null && (containers.Length == 0 || containers.Length == 1))
                {
                    if (m_SelectedConnectionAdap != null &&
                        m_ConnectionsGrid != null && m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].BaseControl.Focused && m_SelectedConnectionList != null)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(m_SelectedConnectionAdap.PropertyValue, CultureInfo.CreateSpecificCulture("en-US"))) ||
                            ((SelectedConnectionsList)m_SelectedConnectionList.PropertyValue).Count > 0)
                        {
                            m_SelectedConnectionList.PropertyValue = new SelectedConnectionsList();

                            if (containers.Length == 0 && m_SelectedConnectionAdap != null)
                            {
                                m_SelectedConnectionAdap.PropertyValue = string.Empty;
                            }
                        }
                    }
                }

                // The toolbar of the hosting frame is refreshed after each selection, through a
                // new ViewBlock.
                if (m_HostedViewFrame != null)
                {
                    ViewBlock viewBlock = new ViewBlock(m_HostedViewFrame);

                    viewBlock.UpdateToolbar();
                }
            }
        }

        /// <summary>
        /// Connections_LinkAlterEvent
        /// </summary>
        /// 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void Connections_LinkAlterEvent(object sender, CoreObjectEventArgs e)
        {
            // Subscriptions are reconciled before the rebuild, so a connection that was just
            // linked is already watched for renames when its row appears. The toolbar is refreshed
            // last.
            AddChangeEventForAllConnections();
            PopulateDataTable(true);

            if (m_HostedViewFrame != null)
            {
                ViewBlock viewBlock = new ViewBlock(m_HostedViewFrame);

                viewBlock.UpdateToolbar();
            }
        }

        /// <summary>
        /// AddChangeEventForAllConnections
        /// </summary>
        /// 
        private void AddChangeEventForAllConnections()
        {
            // The dictionary is brought in line with the connections currently linked: new
            // connections are added and subscribed, and connections that are gone are unsubscribed
            // and removed.
            if (m_ConnectionList != null && m_ConnectionObjAdapPairs != null)
            {
                IPropertyContainer connectionPropContainer = null;

                ICoreObjectCollection connections = m_ConnectionList.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags.ParentId | GetLinkedObjectsFlags.LinkName);

                if (connections != null)
                {
                    foreach (ICoreObject connection in connections)
                    {
                        // Connections that are already tracked are skipped, so repeated calls
                        // never subscribe the same adapter twice.
                        if (!m_ConnectionObjAdapPairs.Keys.Contains(connection))
                        {
                            connectionPropContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(connection);

                            // Only connections whose property container has the core Name property
                            // are tracked. A connection without it makes the counts below differ,
                            // so the removal pass runs, but it removes nothing for that
                            // connection.
                            if (connectionPropContainer != null && connectionPropContainer[typeof(ICoreAttributes).FullName + "." + "Name"] != null)
                            {
                                m_ConnectionObjAdapPairs.Add(connection, connectionPropContainer[typeof(ICoreAttributes).FullName + "." + "Name"]);
                                m_ConnectionObjAdapPairs[connection].PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(Connections_PropertyChanged);
                            }
                        }
                    }

                    // The removal pass runs only when the counts differ. For example, with 3
                    // tracked connections of which one has been deleted, the list holds 2, 3
                    // differs from 2, and the pass removes the stale entry.
                    if (m_ConnectionObjAdapPairs.Count != connections.Count)
                    {
                        // The index advances only when nothing was removed. A removal reduces the
                        // key count by one, and the loop then reads position i again.
                        for (int i = 0; i < m_ConnectionObjAdapPairs.Keys.Count; )
                        {
                            if (!connections.Contains(m_ConnectionObjAdapPairs.Keys.ElementAt(i)))
                            {
                                // The adapter is unsubscribed before its entry is removed, so a
                                // deleted connection no longer triggers rebuilds.
                                m_ConnectionObjAdapPairs[m_ConnectionObjAdapPairs.Keys.ElementAt(i)].PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(Connections_PropertyChanged);
                                m_ConnectionObjAdapPairs.Remove(m_ConnectionObjAdapPairs.Keys.ElementAt(i));
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PopulateDataTable
        /// </summary>
        /// 
        private void PopulateDataTable(bool modifyEdit)
        {
            // Nothing happens unless the core object, the connection list and the table are all
            // present; this covers a control constructed with null arguments.
            if (m_CoreObject != null && m_ConnectionList != null && m_ConnectionsData != null)
            {
                ISettingsData settingsData = (m_CoreObject.GetAttributeSet(typeof(ISettingsData), false)) as ISettingsData;

                // Clone copies the schema (columns, captions, read-only flags and locale) without
                // rows. The fresh rows are collected here and compared before anything visible
                // changes.
                DataTable tempData = m_ConnectionsData.Clone();

                ICoreObjectCollection connections = m_ConnectionList.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags.ParentId | GetLinkedObjectsFlags.LinkName);

                if (connections != null)
                {
                    IConnectionData connectionData = null;
                    ICoreAttributes coreAttribute = null;

                    // Row order follows the order returned by GetLinkedObjects. Connections that
                    // lack either attribute set get no row.
                    foreach (ICoreObject connection in connections)
                    {
                        if (connection != null)
                        {
                            connectionData = (connection.GetAttributeSet(typeof(IConnectionData), false)) as IConnectionData;
                            coreAttribute = (connection.GetAttributeSet(typeof(ICoreAttributes), false)) as ICoreAttributes;

                            if (connectionData != null && coreAttribute != null)
                            {
                                string provider = connectionData.ShortDescProvider;
                                string consumer = connectionData.ShortDescConsumer;
                                string connectionName = coreAttribute.Name;
                                tempData.Rows.Add(new object[] { connectionName, provider, consumer });
                            }
                        }
                    }

                    // The grid is rebuilt only when the content differs from what is shown.
                    // Otherwise the selection, the column widths and the settings are left as they
                    // are.
                    if (UpdateRequired(tempData) && m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null)
                    {
                        // The old rows are cleared, and the field then refers to the new table,
                        // which is the one handed to UpdateGrid.
                        m_ConnectionsData.Rows.Clear();
                        m_ConnectionsData = tempData;

                        if (m_ConnectionsGrid.Body.SelectionManager != null)
                        {
                            // The Select handler and the width handlers are detached before
                            // UpdateGrid replaces the grid content. The stored widths are
                            // reapplied before the width handlers are attached again, so those
                            // assignments do not run ConnectionsGridWidthChangedEvent.
                            m_ConnectionsGrid.Body.SelectionManager.Select -= new SelectedEventHandler(SelectionManager_Select);
                        }

                        if (m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].Columns.Count == 3)
                        {
                            m_ConnectionsGrid.Bodies[0].Columns[0].WidthChangedEvent -= new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                            m_ConnectionsGrid.Bodies[0].Columns[1].WidthChangedEvent -= new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                            m_ConnectionsGrid.Bodies[0].Columns[2].WidthChangedEvent -= new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                        }

                        m_GridCreator.UpdateGrid(m_ConnectionsData, new SelectedEventHandler(SelectionManager_Select));

                        if (m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null && m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].Columns.Count == 3)
                        {
                            m_ConnectionsGrid.Bodies[0].Columns[0].Width = m_ConnectionNameWidth;
                            m_ConnectionsGrid.Bodies[0].Columns[1].Width = m_ProviderWidth;
                            m_ConnectionsGrid.Bodies[0].Columns[2].Width = m_ConsumerWidth;
                            m_ConnectionsGrid.Bodies[0].Columns[0].WidthChangedEvent += new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                            m_ConnectionsGrid.Bodies[0].Columns[1].WidthChangedEvent += new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                            m_ConnectionsGrid.Bodies[0].Columns[2].WidthChangedEvent += new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);

                            // When the control has an explicit size, selection is turned off again
                            // after the rebuild and the Select handler is removed once more.
                            if (m_Height != 0 && m_Width != 0 && m_ConnectionsGrid.Body.SelectionManager != null)
                            {
                                m_ConnectionsGrid.Body.SelectionManager.SelectionMode = SelectionMode.None;
                                m_ConnectionsGrid.Body.SelectionManager.AllowSelection = false;
                                m_ConnectionsGrid.Body.SelectionManager.Select -= new SelectedEventHandler(SelectionManager_Select);
                            }
                        }

                        // Every real rebuild empties SelectedConnections. With modifyEdit true
                        // this goes through the settings attribute set; otherwise it goes through
                        // the property adapter.
                        if (modifyEdit && settingsData != null)
                        {
                            settingsData.SelectedConnections = new SelectedConnectionsList();
                        }
                        else 
                        {
                            if (m_SelectedConnectionList != null)
                            {
                                m_SelectedConnectionList.PropertyValue = new SelectedConnectionsList();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// UpdateRequired
        /// </summary>
        /// 
        /// <param name="tempData"></param>
        /// 
        /// <returns></returns>
        /// 
        private bool UpdateRequired(DataTable tempData)
        {
            // With no table to compare, the answer is no update.
            if (tempData == null)
            {
                return false;
            }

            bool update = false;

            if (m_ConnectionsData != null)
            {
                // A different row count means an update; for example, 3 shown rows against 2 new
                // ones gives true. With equal counts, the three cells of each row are compared by
                // position as en-US strings, so reordered connections also count as a change.
                if (m_ConnectionsData.Rows.Count != tempData.Rows.Count)
                {
                    update = true;
                }
                else
                {
                    for (int i = 0; i < tempData.Rows.Count; i++)
                    {
                        // If either table does not have exactly three columns, equal-count tables
                        // are reported as unchanged.
                        if (tempData.Columns.Count == 3 && m_ConnectionsData.Columns.Count == 3)
                        {
                            if ((Convert.ToString(m_ConnectionsData.Rows[i][0], CultureInfo.CreateSpecificCulture("en-US")) != Convert.ToString(tempData.Rows[i][0], CultureInfo.CreateSpecificCulture("en-US"))) ||
                                (Convert.ToString(m_ConnectionsData.Rows[i][1], CultureInfo.CreateSpecificCulture("en-US")) != Convert.ToString(tempData.Rows[i][1], CultureInfo.CreateSpecificCulture("en-US"))) ||
                                (Convert.ToString(m_ConnectionsData.Rows[i][2], CultureInfo.CreateSpecificCulture("en-US")) != Convert.ToString(tempData.Rows[i][2], CultureInfo.CreateSpecificCulture("en-US"))))
                            {
                                update = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // A missing current table always calls for an update.
                update = true;
            }

            return update;
        }

        /// <summary>
        /// DisposeDefinedFields
        /// </summary>
        /// 
        private void DisposeDefinedFields()
        {
            // Every subscription made by the constructor, AddChangeEventForAllConnections and
            // PopulateDataTable is removed here. Removing a new delegate instance works because
            // delegates compare equal by target and method.
            if (m_ConnectionList != null && m_ConnectionList is ICoreObjectEvents)
            {
                ((ICoreObjectEvents)m_ConnectionList).LinkCreatedEvent -= new CoreObjectEventHandler(Connections_LinkAlterEvent);
                ((ICoreObjectEvents)m_ConnectionList).LinkDeletedEvent -= new CoreObjectEventHandler(Connections_LinkAlterEvent);
            }

            if (m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null && m_ConnectionsGrid.Body.SelectionManager != null)
            {
                m_ConnectionsGrid.Body.SelectionManager.Select -= new SelectedEventHandler(SelectionManager_Select);
            }

            if (m_ConnectionsGrid != null && m_ConnectionsGrid.Body != null && m_ConnectionsGrid.Bodies.Count > 0 && m_ConnectionsGrid.Bodies[0].Columns.Count == 3)
            {
                m_ConnectionsGrid.Bodies[0].Columns[0].WidthChangedEvent -= new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                m_ConnectionsGrid.Bodies[0].Columns[1].WidthChangedEvent -= new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
                m_ConnectionsGrid.Bodies[0].Columns[2].WidthChangedEvent -= new EventHandler<ColumnWidthChangedEventArgs>(ConnectionsGridWidthChangedEvent);
            }

            if (m_SelectedConnectionAdap != null)
            {
                m_SelectedConnectionAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(SelectedConnection_PropertyChanged);
            }

            if (m_ConnectionObjAdapPairs != null)
            {
                foreach (IPropertyAdapter connectionNameAdapter in m_ConnectionObjAdapPairs.Values)
                {
                    connectionNameAdapter.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(Connections_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// 
        /// <param name="disposing"></param>
        /// 
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true, while
            // DisposeDefinedFields runs on both paths before the base class is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            DisposeDefinedFields();
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.ConnectionsGroupBox = new GroupBox();
            this.ConnectionsGridPanel = new Panel();
            this.ConnectionsGroupBox.SuspendLayout();
            this.SuspendLayout();

            this.ConnectionsGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.ConnectionsGroupBox.Controls.Add(this.ConnectionsGridPanel);
            this.ConnectionsGroupBox.GroupBoxStyle = GroupBoxStyles.ReadOnlyWithoutHotkey;
            this.ConnectionsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.ConnectionsGroupBox.Name = "ConnectionsGroupBox";
            this.ConnectionsGroupBox.Size = new System.Drawing.Size(360, 500);
            this.ConnectionsGroupBox.TabIndex = 0;
            this.ConnectionsGroupBox.TabStop = false;
            this.ConnectionsGroupBox.Text = "Settings_ConnectionsPageResX";

            this.ConnectionsGridPanel.Location = new System.Drawing.Point(12, 42);
            this.ConnectionsGridPanel.Name = "ConnectionsGridPanel";
            this.ConnectionsGridPanel.Size = new System.Drawing.Size(334, 446);
            this.ConnectionsGridPanel.TabIndex = 0;

            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Controls.Add(this.ConnectionsGroupBox);
            this.Name = "Connections";
            this.Size = new System.Drawing.Size(381, 524);
            this.ConnectionsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

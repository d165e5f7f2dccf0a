/*
 * Draws a project's links as a diagram: a column of provider blocks, a column of consumer blocks
 * to its right, and between them a four-point path with an editable name box for each link. Layout
 * runs in a fixed order: reset counts and grid, count each link's two ends per block type, size
 * the blocks, route every path through a LinkTopologyGrid, trim unused block height and vacant
 * grid columns, and route again if heights changed. Paths and name boxes are kept in a static
 * dictionary whose key order matches the order of the project's link collection, so boxes and link
 * objects are paired by index throughout. A change on the refresh adapter repeats the layout. Name
 * adapters keep box texts and model names in step in both directions.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.UI.Controls.WindowlessFramework;
using Siemens.Automation.UI.Controls.WindowlessFramework.ControlElement;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.SR;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    ///   Graphical Link Control
    /// </summary>
    public class GraphicalLinks : Siemens.Automation.UI.Controls.UserControl
    {

        #region FIELDS

        /// <summary>
        /// One block element per provider type, built when the class is first used; being static,
        /// the same blocks serve every instance. Layout code places First() explicitly and watches
        /// Last() for size and location changes, so the order of the entries here drives the
        /// layout.
        /// </summary>
        private static Dictionary<ModelObjectTypes, ProviderElement> s_ProviderElements
            = new Dictionary<ModelObjectTypes, ProviderElement>() 
            { 
                {ModelObjectTypes.DatabaseProviderData,new ProviderElement(ModelObjectTypes.DatabaseProviderData)},  
                {ModelObjectTypes.DyDatabaseProviderData,new ProviderElement(ModelObjectTypes.DyDatabaseProviderData)},
                {ModelObjectTypes.OPCDAProviderData,new ProviderElement(ModelObjectTypes.OPCDAProviderData)},
                {ModelObjectTypes.OPCXMLProviderData,new ProviderElement(ModelObjectTypes.OPCXMLProviderData)},
                {ModelObjectTypes.SendReceiveProviderData,new ProviderElement(ModelObjectTypes.SendReceiveProviderData)},
                {ModelObjectTypes.WinCCUAProviderData,new ProviderElement(ModelObjectTypes.WinCCUAProviderData)},
                {ModelObjectTypes.WinCCOLEDBProviderData,new ProviderElement(ModelObjectTypes.WinCCOLEDBProviderData)},
                {ModelObjectTypes.OPCUAProviderData,new ProviderElement(ModelObjectTypes.OPCUAProviderData)},
            };

        /// <summary>
        /// Hands out the dictionary itself rather than a copy, so other classes in the assembly see
        /// every later change to the blocks.
        /// </summary>
        internal static Dictionary<ModelObjectTypes, ProviderElement> ProviderElements { get { return s_ProviderElements; } }

        /// <summary>
        /// One block element per consumer type, static and shared like the provider blocks; the
        /// first entry is positioned explicitly, and the last one's size and location drive the
        /// container size.
        /// </summary>
        private static Dictionary<ModelObjectTypes, ConsumerElement> s_ConsumerElements
            = new Dictionary<ModelObjectTypes, ConsumerElement>() 
            { 
                {ModelObjectTypes.DatabaseConsumerData,new ConsumerElement(ModelObjectTypes.DatabaseConsumerData)},
                {ModelObjectTypes.DyDatabaseConsumerData,new ConsumerElement(ModelObjectTypes.DyDatabaseConsumerData)},  
                {ModelObjectTypes.OPCDAConsumerData,new ConsumerElement(ModelObjectTypes.OPCDAConsumerData)},
                {ModelObjectTypes.OPCXMLConsumerData,new ConsumerElement(ModelObjectTypes.OPCXMLConsumerData)},
                {ModelObjectTypes.SendReceiveConsumerData,new ConsumerElement(ModelObjectTypes.SendReceiveConsumerData)},
                {ModelObjectTypes.WinCCUAConsumerData,new ConsumerElement(ModelObjectTypes.WinCCUAConsumerData)},
                {ModelObjectTypes.CSVConsumerData,new ConsumerElement(ModelObjectTypes.CSVConsumerData)},
                {ModelObjectTypes.ExcelConsumerData,new ConsumerElement(ModelObjectTypes.ExcelConsumerData)},
                {ModelObjectTypes.IDBOPCServerConsumerData,new ConsumerElement(ModelObjectTypes.IDBOPCServerConsumerData)},
                {ModelObjectTypes.FreeTextEditorConsumerData,new ConsumerElement(ModelObjectTypes.FreeTextEditorConsumerData)},
                {ModelObjectTypes.OPCUAConsumerData,new ConsumerElement(ModelObjectTypes.OPCUAConsumerData)},
            };

        internal static Dictionary<ModelObjectTypes, ConsumerElement> ConsumerElements { get { return s_ConsumerElements; } }

        /// <summary>
        /// System Object Reference
        /// </summary>
        private ICoreObject m_ProjectCoreObject = null;

        /// <summary>
        /// Host element containing the blocks
        /// </summary>
        private HostElement m_BlockContainer = null;
        /// <summary>
        /// Drawing surface for the link paths between the two block columns. Its width is (grid
        /// columns - 1) * LinkBandSpan, and LinkPathElement_Paint draws every computed path from
        /// s_LinkPathPoints onto it.
        /// </summary>
        private UIElement m_LinkPathElement=null;
        /// <summary>
        /// Strip to the left of the provider column, ProviderConsumerXSpan wide, that holds the
        /// name boxes and draws a short lead line from each box to its path.
        /// </summary>
        private UIElement m_LinkNamesHostElement = null;
        /// <summary>
        /// Maps each link's name box to its four path points, or to null until LoadLinkPaths routes
        /// that link. Boxes are added in the order of the project's link collection and are not
        /// removed during layout, so the n-th key belongs to the n-th link; ResetBlocks,
        /// LoadLinkPaths, LinkName_Update and LinkName_PropertyChanged all depend on that index
        /// match.
        /// </summary>
        private static Dictionary<TextBoxElement, Point[]> s_LinkPathPoints = null;

        /// <summary>
        /// Trimmed text of the name box that last got focus, or empty when nothing is selected. The
        /// paint handlers draw the path whose box text equals it in the selected style, and
        /// LinkName_Update compares against it to tell a real edit from no change.
        /// </summary>
        private static string s_SelectedLink;
        internal static string SelectedLink { get { return s_SelectedLink; } }
        
        /// <summary>
        /// Topology Grid maintaining band positions for paths
        /// </summary>
        private LinkTopologyGrid m_LinkTopologyGrid = null;

        /// <summary>
        /// Passed on to every block in LoadSingleControl, and used for the duplicate name check and
        /// the toolbar refresh when a link is renamed.
        /// </summary>
        private IWorkingContext m_WorkContext = null;

        /// <summary>
        /// Link selection property adapter
        /// </summary>
        private IPropertyAdapter m_RefreshGridAdapter = null;

        /// <summary>
        ///     Collection of property containers
        /// </summary>
        private Dictionary<ICoreObject, IPropertyAdapter> m_LinkObjNameAdapPairs = null;

        /// <summary>
        ///     Designer components
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Hands out the shared dictionary itself; it is null after DisposeFields has run.
        /// </summary>
        internal static Dictionary<TextBoxElement, Point[]> LinkPathPoints { get { return s_LinkPathPoints; } }

        #region CTOR

        /// <summary>
        ///     Constructor Sets the controls default values
        /// </summary>
        /// <param name="projectCoreObject">Project Core Object</param>
        /// <param name="workContext">Work Context</param>
        public GraphicalLinks(ICoreObject projectCoreObject, IWorkingContext workContext)
        {
            // The context and project must be stored before anything below, because the layout
            // methods read both fields.
            m_WorkContext = workContext;
            m_ProjectCoreObject = projectCoreObject;
            // Must run before the layout, because InitializeLinkComponents sizes the name strip
            // from this.Size.Height, which is set here.
            this.InitializeComponent();
            m_LinkPathElement = new UIElement();
            // A fresh dictionary replaces whatever an earlier instance left in the shared field;
            // ResetBlocks adds one box per link to it.
            s_LinkPathPoints = new Dictionary<TextBoxElement, Point[]>();
            m_LinkObjNameAdapPairs = new Dictionary<ICoreObject, IPropertyAdapter>();

            // Nothing is selected at start, so every path is first drawn in the normal style.
            s_SelectedLink = string.Empty;

            this.m_LinkTopologyGrid = new LinkTopologyGrid();

            // Only the first object linked under GraphicDataContainer is used; its
            // RefreshLinkExpression property is what triggers a full relayout later.
            ICoreObject projectGraphicNodes = projectCoreObject.GetLinkedObjects(
                                                                  GraphicalLinkConstants.GraphicDataContainer,
                                                                  GetLinkedObjectsFlags.One |
                                                                  GetLinkedObjectsFlags.Sybords |
                                                                  GetLinkedObjectsFlags.Checkouted
                                                                                )[0];

            IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(
                                                                                                projectGraphicNodes
                                                                                               );
            // Any change of this property runs RefreshGridAdapter_PropertyChanged, which rebuilds
            // counts, block sizes and paths.
            m_RefreshGridAdapter = propertyContainer[ConstantMembers.RefreshLinkExpression];
            m_RefreshGridAdapter.PropertyChanged += RefreshGridAdapter_PropertyChanged;

            // Grid callbacks: ElementResize grows the block at a given point, IncrementGridColumn
            // pushes the consumer column one band right, and GridRefresh recomputes every path.
            // They are attached before the first layout below runs.
            this.m_LinkTopologyGrid.ElementResize += ResizeElement;
            this.m_LinkTopologyGrid.IncrementGridColumn += IncrementBlockLocation;
            this.m_LinkTopologyGrid.GridRefresh += ResetLinkPaths;

            // Creates the blocks, surfaces and name boxes and sizes the blocks from the link
            // counts; no path is routed yet.
            InitializeLinkComponents();
            // First routing pass, made with the block heights that come from the link counts.
            ResetLinkPaths();

            // OptimizeDesign trims height that the first pass left unused; when any height
            // changes, the computed paths no longer fit the blocks and are routed again.
            if(OptimizeDesign())
                ResetLinkPaths();

            this.Refresh();

            // Name adapters are attached last, once s_LinkPathPoints holds a box for each link,
            // because LinkName_PropertyChanged writes into those boxes by index.
            AddChangeEventForAllLinkNameAdapters();
        }

        #endregion

        #region METHODS

        #region METHODS: For Initializing Link Components

        /// <summary>
        /// Initialize Link Paths
        /// Initialize required controls on the window.
        /// </summary>
        private void InitializeLinkComponents()
        {
            // Gives every provider block from the second entry on the block listed just before it
            // as DependentElement, chaining them from the first entry; the first entry gets no
            // dependent here and is the one positioned explicitly below.
            s_ProviderElements[ModelObjectTypes.DyDatabaseProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.DatabaseProviderData];
            s_ProviderElements[ModelObjectTypes.OPCDAProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.DyDatabaseProviderData];
            s_ProviderElements[ModelObjectTypes.OPCXMLProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.OPCDAProviderData];
            s_ProviderElements[ModelObjectTypes.SendReceiveProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.OPCXMLProviderData];
            s_ProviderElements[ModelObjectTypes.WinCCUAProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.SendReceiveProviderData];
            s_ProviderElements[ModelObjectTypes.WinCCOLEDBProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.WinCCUAProviderData];
            s_ProviderElements[ModelObjectTypes.OPCUAProviderData].DependentElement = s_ProviderElements[ModelObjectTypes.WinCCOLEDBProviderData];

            // The same chaining for the consumer blocks, each pointing to the entry listed just
            // before it.
            s_ConsumerElements[ModelObjectTypes.DyDatabaseConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.DatabaseConsumerData];
            s_ConsumerElements[ModelObjectTypes.OPCDAConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.DyDatabaseConsumerData];
            s_ConsumerElements[ModelObjectTypes.OPCXMLConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.OPCDAConsumerData];
            s_ConsumerElements[ModelObjectTypes.SendReceiveConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.OPCXMLConsumerData];
            s_ConsumerElements[ModelObjectTypes.WinCCUAConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.SendReceiveConsumerData];
            s_ConsumerElements[ModelObjectTypes.CSVConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.WinCCUAConsumerData];
            s_ConsumerElements[ModelObjectTypes.ExcelConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.CSVConsumerData];
            s_ConsumerElements[ModelObjectTypes.IDBOPCServerConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.ExcelConsumerData];
            s_ConsumerElements[ModelObjectTypes.FreeTextEditorConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.IDBOPCServerConsumerData];
            s_ConsumerElements[ModelObjectTypes.OPCUAConsumerData].DependentElement = s_ConsumerElements[ModelObjectTypes.FreeTextEditorConsumerData];

            // Counts must start at zero, because ResetBlocks adds one for each end of every link
            // in the project.
            ResetLinkCount();

            // The grid is reset before the consumer column is placed, because that position is
            // computed from the grid's column count.
            this.m_LinkTopologyGrid.ResetGrid();

            // Counts the links, creates missing name boxes and sizes the blocks.
            ResetBlocks();
            // Only the first provider block gets an absolute location; its X of
            // ProviderConsumerXSpan leaves room for the name strip on the left.
            s_ProviderElements.Values.First().Location = new Point(ConstantMembers.ProviderConsumerXSpan, ConstantMembers.ProviderStartYPosition);
            // The consumer column starts right of the provider width plus one LinkBandSpan for
            // each grid column past the first. For example, with 5 columns, a band span of 10 and
            // a provider width of 200, its X is ProviderConsumerXSpan + 200 + 40.
            s_ConsumerElements.Values.First().Location
                = new Point(ConstantMembers.ProviderConsumerXSpan 
                            + s_ProviderElements.Values.First().Size.Width
                            + ((this.m_LinkTopologyGrid.GridColumnCount - 1) * ConstantMembers.LinkBandSpan), 
                            ConstantMembers.ConsumerStartYPosition);

            // Only the last block of each column is watched, since its bottom is what
            // GraphicalLinks_DimensionChanged uses to size the container and the grid height.
            s_ProviderElements.Values.Last().SizeChanged += GraphicalLinks_DimensionChanged;
            s_ProviderElements.Values.Last().LocationChanged += GraphicalLinks_DimensionChanged;
            s_ConsumerElements.Values.Last().SizeChanged += GraphicalLinks_DimensionChanged;
            s_ConsumerElements.Values.Last().LocationChanged += GraphicalLinks_DimensionChanged;

            // Adding Link Path Element
            m_LinkPathElement.Size = new Size((m_LinkTopologyGrid.GridColumnCount - 1) * ConstantMembers.LinkBandSpan, (m_LinkTopologyGrid.GridRowCount - 1) * ConstantMembers.LinkBandSpan);
            m_LinkPathElement.Location = new Point(344, 0);
            m_LinkPathElement.Paint += LinkPathElement_Paint;

            // Adding Link Names Host Element
            m_LinkNamesHostElement = new UIElement();
            // The name strip spans the full control height and the width left of the provider
            // column.
            m_LinkNamesHostElement.Size = new Size(ConstantMembers.ProviderConsumerXSpan, this.Size.Height);
            m_LinkNamesHostElement.Location = new Point(0, 0);
            m_LinkNamesHostElement.Paint += LinkNamesHostElement_Paint;

            // Adding block container
            m_BlockContainer = new HostElement();
            // The container is placed in this control before its size and contents are set.
            m_BlockContainer.AddToContainer(this);
            m_BlockContainer.AutoScroll = true;
            m_BlockContainer.AllowDrop = true;
            this.BackColor = m_BlockContainer.BackColor = Color.FromArgb(204, 204, 204);
            // Encloses the path surface plus one consumer block width and one provider block
            // height, with a 20 pixel margin on each axis; GraphicalLinks_DimensionChanged can
            // change both values later.
            m_BlockContainer.Size = new Size(m_LinkPathElement.Right + ConstantMembers.OrgConsumerElementXSize + 20, m_LinkPathElement.Bottom + ConstantMembers.OrgProviderElementYSize + 20);
            // The container, both surfaces, the control and every block (in LoadSingleControl)
            // send DragOver to one handler, so dragging anywhere over the diagram scrolls it.
            m_BlockContainer.DragOver += BlockContainer_DragOver;
            m_LinkPathElement.DragOver += BlockContainer_DragOver;
            m_LinkNamesHostElement.DragOver += BlockContainer_DragOver;
            this.DragOver += BlockContainer_DragOver;

            // Blocks are added to ChildUIElements first, then the path surface, then the name
            // strip.
            LoadControls();
            m_BlockContainer.ChildUIElements.Add(m_LinkPathElement);
            m_BlockContainer.ChildUIElements.Add(m_LinkNamesHostElement);
        }

        /// <summary>
        /// Reset blocks
        /// Checks the block link count and does the required resizing accordingly.
        /// </summary>
        private void ResetBlocks()
        {
            // Position of the current link in the project's collection, kept in step with the key
            // order of s_LinkPathPoints.
            int iteratorIndex = 0;
            // Without a project object nothing is counted, no box is created and no block is
            // resized.
            if (m_ProjectCoreObject != null)
            {
                ICoreObjectCollection projectToLinks = m_ProjectCoreObject
                                                       .GetLinkedObjects(
                                                                            GraphicalLinkConstants.ProjectLink,
                                                                            GetLinkedObjectsFlags.One |
                                                                            GetLinkedObjectsFlags.Sybords |
                                                                            GetLinkedObjectsFlags.Checkouted
                                                                        );
                foreach (ICoreObject linkObjects in projectToLinks)
                {
                    // The provider end of the link; its object type name selects the provider
                    // block.
                    ICoreObject source = linkObjects.GetLinkedObject(GraphicalLinkConstants.ProviderLink,
                                                                   GetLinkedObjectsFlags.One |
                                                                   GetLinkedObjectsFlags.Sybords |
                                                                   GetLinkedObjectsFlags.Checkouted);
                    // The consumer end of the link; its object type name selects the consumer
                    // block.
                    ICoreObject destination = linkObjects.GetLinkedObject(GraphicalLinkConstants.ConsumerLink,
                                                                    GetLinkedObjectsFlags.One |
                                                                    GetLinkedObjectsFlags.Sybords |
                                                                    GetLinkedObjectsFlags.Checkouted);
                    ICoreAttributes availableLink = linkObjects.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes;

                    // The type names are matched to ModelObjectTypes in IncrementLinkCount, where
                    // a name matching no block type changes no count.
                    string src = source.GetObjectType().Name;
                    string dest = destination.GetObjectType().Name;

                    // Increment link count to find whether to resize or not
                    IncrementLinkCount(dest);
                    IncrementLinkCount(src);

                    // Adding the links to the dictionary
                    try
                    {
                        // A box is created only while the dictionary holds fewer boxes than the
                        // links seen so far. On a relayout the existing boxes are reused in order,
                        // and new links get new boxes at the end.
                        if (s_LinkPathPoints.Keys.Count <= iteratorIndex)
                        {
                            TextBoxElement nameFormElement = new TextBoxElement();
                            // Focus, focus loss and Enter on the box drive selection and renaming.
                            nameFormElement.GotFocus += new EventHandler(LinkName_Select);
                            nameFormElement.LostFocus += new EventHandler(LinkName_Update);
                            nameFormElement.KeyDown += new KeyEventHandler(LinkName_KeyDown);
                            // The path stays null until LoadLinkPaths routes this link.
                            s_LinkPathPoints.Add(nameFormElement, null);
                        }
                    }
                    catch (ArgumentException)
                    {
                        src = dest = string.Empty;
                    }
                    // Advances for every link, so the next box index always matches the next link.
                    iteratorIndex++;
                }

                // Heights are applied only after every link has been counted.
                ResizeBlocks();
            }            
        }

        /// <summary>
        /// Loads controls
        /// Adds the block controls to the host container.
        /// </summary>
        private void LoadControls()
        {
            // Providers are added before consumers, each in dictionary order.
            foreach (ProviderElement providerElement in s_ProviderElements.Values)
            {
                LoadSingleControl(providerElement);
            }
            foreach (ConsumerElement consumerElement in s_ConsumerElements.Values)
            {
                LoadSingleControl(consumerElement);
            }
        }

        /// <summary>
        /// Load single control
        /// Adds the given block control to the host container.
        /// </summary>
        /// <param name="currentElement">Current block control</param>
        private void LoadSingleControl(ElementBase currentElement)
        {
            // Every block gets the same working context and the shared DragOver handler before it
            // joins the container.
            currentElement.WorkingContext = m_WorkContext;
            currentElement.DragOver += BlockContainer_DragOver;
            m_BlockContainer.ChildUIElements.Add(currentElement);
        }

        /// <summary>
        /// Resize blocks
        /// Change the host object height based on the number of links.
        /// </summary>
        private void ResizeBlocks()
        {
            // Applies the current link counts to every provider block and then to every consumer
            // block.
            foreach (ProviderElement providerElement in s_ProviderElements.Values)
            {
                ResizeSingleBlock(providerElement);
            }
            foreach (ConsumerElement consumerElement in s_ConsumerElements.Values)
            {
                ResizeSingleBlock(consumerElement);
            }
        }

        /// <summary>
        /// Resize single block
        /// Change the given block control height based on the number of links.
        /// </summary>
        /// <param name="blockObj">Block Control Object</param>
        private void ResizeSingleBlock(ElementBase blockObj)
        {
            // One ElementYSpan row per link plus one extra row; for example, 3 links with a span
            // of 20 give 80. A height at or below OrgProviderElementYSize falls back to that
            // original size, and the width is set to OrgProviderElementXSize whenever the size is
            // assigned, for consumer blocks as well.
            int height = (blockObj.LinkCount + 1) * ConstantMembers.ElementYSpan;
            if (height != blockObj.Size.Height)
            {
                if (height > ConstantMembers.OrgProviderElementYSize)
                    blockObj.Size = new Size(ConstantMembers.OrgProviderElementXSize, height);
                else
                {
                    // The computed height differs from the current one here, but the current one
                    // may already be the minimum, so this check avoids assigning it again.
                    if (blockObj.Height != ConstantMembers.OrgProviderElementYSize)
                    {
                        blockObj.Size = new Size(ConstantMembers.OrgProviderElementXSize, ConstantMembers.OrgProviderElementYSize);
                    }
                }
            }
        }

        /// <summary>
        /// Increment Element height
        /// Increment element height of subsequent element by a band span.
        /// </summary>
        /// <param name="yposition">Y position</param>
        /// <param name="currentElement">Current element</param>
        private bool IncrementElementHeight(int yposition, UIElement currentElement)
        {
            // Grows the element by one ElementYSpan only when yposition lies between its top and
            // bottom, both included; the return value lets callers stop at the first block that
            // grew.
            if (yposition >= currentElement.Top && yposition <= currentElement.Bottom)
            {
                currentElement.Size = new Size(currentElement.Size.Width, currentElement.Size.Height + ConstantMembers.ElementYSpan);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Increment link count by 1 using element name
        /// </summary>
        /// <param name="elementName">Element Name</param>
        private void IncrementLinkCount(string elementName)
        {
            // Enum.Parse compares case-sensitively and throws for an unknown name or a null one;
            // both outcomes map to ModelObjectTypes.NULL, which is a key in neither dictionary, so
            // no count changes.
            ModelObjectTypes linkType;
            try
            {
                linkType = (ModelObjectTypes)Enum.Parse(typeof(ModelObjectTypes), elementName);
            }
            catch (ArgumentException)
            {
                linkType = ModelObjectTypes.NULL;
            }
            catch (OverflowException)
            {
                linkType = ModelObjectTypes.NULL;
            }

            // Provider and consumer types are different keys, so at most one of the two counters
            // is incremented.
            if (s_ProviderElements.ContainsKey(linkType))
                s_ProviderElements[linkType].LinkCount++;
            else if (s_ConsumerElements.ContainsKey(linkType))
                s_ConsumerElements[linkType].LinkCount++;

        }

        #endregion

        #region METHODS: For Initializing Link Paths
        /// <summary>
        /// Load Link Paths
        /// Load all the link paths for the current project
        /// </summary>
        private void LoadLinkPaths()
        {
            // Without a project object no path is routed.
            if (m_ProjectCoreObject != null)
            {
                ICoreObjectCollection projectToLinks = m_ProjectCoreObject
                                                       .GetLinkedObjects(
                                                                            GraphicalLinkConstants.ProjectLink,
                                                                            GetLinkedObjectsFlags.One |
                                                                            GetLinkedObjectsFlags.Sybords |
                                                                            GetLinkedObjectsFlags.Checkouted
                                                                        );
                // Counts links in collection order, in step with the box order in
                // s_LinkPathPoints. It advances only after a link is handled, so each early return
                // below leaves the rest of the links without a path.
                int iteratorIndex = 0;
                foreach (ICoreObject linkObjects in projectToLinks)
                {
                    ICoreObject source = linkObjects.GetLinkedObject(GraphicalLinkConstants.ProviderLink,
                                                                   GetLinkedObjectsFlags.One |
                                                                   GetLinkedObjectsFlags.Sybords |
                                                                   GetLinkedObjectsFlags.Checkouted);
                    ICoreObject destination = linkObjects.GetLinkedObject(GraphicalLinkConstants.ConsumerLink,
                                                                    GetLinkedObjectsFlags.One |
                                                                    GetLinkedObjectsFlags.Sybords |
                                                                    GetLinkedObjectsFlags.Checkouted);
                    // Its Name becomes the text of the link's name box.
                    ICoreAttributes availableLink = linkObjects.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes;

                    // Both ends are matched case-insensitively to a block type; the dictionary
                    // indexers below need the resulting type to be a key.
                    ModelObjectTypes type;
                    Enum.TryParse(source.GetObjectType().Name, true, out type);
                    ProviderElement source_element = s_ProviderElements[type];
                    Enum.TryParse(destination.GetObjectType().Name, true, out type);
                    ConsumerElement dest_element = s_ConsumerElements[type];

                    // A block with no free attachment position cannot take another path: the
                    // block's own location goes to ResizeElement to grow it, and the whole pass
                    // stops, leaving the remaining paths null.
                    if (source_element.AvailablePositions.Count() == 0)
                    {
                        ResizeElement(source_element.Location);
                        return;
                    }
                    else if (dest_element.AvailablePositions.Count() == 0)
                    {
                        ResizeElement(dest_element.Location);
                        return;
                    }

                    // GetLinkPath fills this with the provider point, two bends and the consumer
                    // point, at the ConstantMembers indices.
                    Point[] pathPoints = new Point[4];
                    // Only links whose path is still null are routed, so a path placed earlier in
                    // the same pass is never routed again.
                    if (source_element != null && dest_element != null && availableLink != null && s_LinkPathPoints.Values.ElementAt(iteratorIndex) == null)
                    {
                        // When the grid finds no route the pass stops here, and this link and
                        // every later one stay without a path.
                        if (this.m_LinkTopologyGrid.GetLinkPath(source_element, dest_element, ref pathPoints))
                        {
                            // Marks both attachment points as taken, so the next link on the same
                            // block gets a different position.
                            source_element.PositionOccupied(pathPoints[ConstantMembers.ProviderPointIndex]);
                            dest_element.PositionOccupied(pathPoints[ConstantMembers.ConsumerPointIndex]);
                            // The box at the same index as the link in the project's collection.
                            TextBoxElement nameFormElement = s_LinkPathPoints.Keys.ElementAt<TextBoxElement>(iteratorIndex);
                            nameFormElement.Text = availableLink.Name;
                            nameFormElement.Size = new Size(ConstantMembers.LinkNameWidth, ConstantMembers.ElementYSpan - 2);
                            nameFormElement.TextAlign = HorizontalAlignment.Center;
                            nameFormElement.TextMaxLength = 128;
                            nameFormElement.BorderColor = Color.Black;
                            nameFormElement.BorderWidth = new Siemens.Automation.UI.Controls.NCPaintSupport.BorderWidth(1, 1, 1, 1);
                            // The box is added to the strip on each pass; ResetLinkPaths clears
                            // the strip first, so no box is added twice.
                            m_LinkNamesHostElement.ChildUIElements.Add(nameFormElement);
                            s_LinkPathPoints[nameFormElement] = pathPoints;
                            // Centres the box on the row of the provider point. A box height of
                            // ElementYSpan - 2 puts its top half that height above the point; with
                            // ElementYSpan 20 and Y 100 the top is at 91.
                            nameFormElement.Location = new Point(ConstantMembers.LinkNameHorizontalPosition, (pathPoints[ConstantMembers.ProviderPointIndex].Y - ((ConstantMembers.ElementYSpan - 2) / 2)));
                        }
                        else
                            return;
                    }
                    // Also advances for links skipped because their path was already set.
                    iteratorIndex++;
                }
            }
        }

        /// <summary>
        /// Optimize graphical design
        /// This method checks for unused heights in the block elements
        /// and optimize the same.
        /// </summary>
        private bool OptimizeDesign()
        {
            bool retVal = false;
            // One trimmed height per block, in dictionary order, so the second loop can pair
            // heights and blocks by index.
            List<int> blockHeight = new List<int>(s_ProviderElements.Count);
            foreach (ProviderElement element in s_ProviderElements.Values)
            {
                // Scans rows from the bottom of the block upward, one ElementYSpan at a time, and
                // stops at the lowest row whose position is not free, or at the first row; the
                // kept height is that row plus one span. For example, a block 100 high with a span
                // of 20, rows 80 and 60 free and row 40 taken, yields 60.
                for (int blocksHeight = element.Height - ConstantMembers.ElementYSpan; blocksHeight > 0; blocksHeight -= ConstantMembers.ElementYSpan)
                {
                    // Provider positions are looked up with X 0, the same X that ResizeElement
                    // uses to tell provider points from consumer points.
                    if (!element.AvailablePositions.Contains(new Point(0, (element.Location.Y + blocksHeight))) || blocksHeight == ConstantMembers.ElementYSpan)
                    {
                        blocksHeight += ConstantMembers.ElementYSpan;
                        blockHeight.Add(blocksHeight);
                        break;
                    }
                }
            }
            for (int index = 0;index < s_ProviderElements.Count;index++)
            {
                // A block is trimmed only to a height above OrgProviderElementYSize; a smaller
                // result leaves the block as it is.
                if (s_ProviderElements.Values.ElementAt(index).Height != blockHeight[index] && blockHeight[index] > ConstantMembers.OrgProviderElementYSize)
                {
                    s_ProviderElements.Values.ElementAt(index).Size = new Size(ConstantMembers.OrgProviderElementXSize,blockHeight[index]);
                    retVal = true;
                }
            }

            blockHeight = new List<int>(s_ConsumerElements.Count);
            foreach (ConsumerElement element in s_ConsumerElements.Values)
            {
                for (int blocksHeight = element.Height - ConstantMembers.ElementYSpan; blocksHeight > 0; blocksHeight -= ConstantMembers.ElementYSpan)
                {
                    // The consumer pass mirrors the provider pass, with the X of each position
                    // worked out from the block's location instead of 0.
                    if (!element.AvailablePositions.Contains(new Point(element.Location.X - ConstantMembers.OrgConsumerElementXSize - ConstantMembers.ProviderConsumerXSpan, (element.Location.Y + blocksHeight))) || blocksHeight == ConstantMembers.ElementYSpan)
                    {
                        blocksHeight += ConstantMembers.ElementYSpan;
                        blockHeight.Add(blocksHeight);
                        break;
                    }
                }
            }
            for (int index = 0; index < s_ConsumerElements.Count; index++)
            {
                // The same threshold as for the provider blocks decides whether a consumer block
                // is trimmed.
                if (s_ConsumerElements.Values.ElementAt(index).Height != blockHeight[index] && blockHeight[index] > ConstantMembers.OrgProviderElementYSize)
                {
                    s_ConsumerElements.Values.ElementAt(index).Size = new Size(ConstantMembers.OrgConsumerElementXSize, blockHeight[index]);
                    retVal = true;
                }
            }
            // True tells the caller that block heights changed and the paths must be routed again.
            return retVal;
        }

        /// <summary>
        /// Reset Link Paths
        /// Recalculate and Reset all link paths
        /// </summary>
        private void ResetLinkPaths()
        {
            // Clears every path but keeps the boxes, so the mapping of boxes to links survives and
            // LoadLinkPaths routes each null entry anew.
            for (int i = 0;i<s_LinkPathPoints.Keys.Count;i++)
                s_LinkPathPoints[s_LinkPathPoints.Keys.ElementAt(i)] = null;
            // Boxes are added to the strip again by LoadLinkPaths.
            m_LinkNamesHostElement.ChildUIElements.Clear();
            // Frees every attachment position and resets the grid's paths, so the new pass starts
            // with all positions available.
            ReleaseOccupiedPositions();
            this.m_LinkTopologyGrid.RestoreLinkPaths();
            LoadLinkPaths();
            // Runs after routing, because only then is it known which grid columns no path uses.
            AdjustGridColumns();
        }

        /// <summary>
        /// Removes the vacant grid columns and shifts the link paths accordingly.
        /// </summary>
        private void AdjustGridColumns()
        {
            // Vacant columns are turned into pixels, and each computed path is shifted left by
            // that amount except its provider point, which stays on the provider column. The path
            // surface narrows and the consumer column moves left by the same amount; for example,
            // 2 vacant columns with a band span of 10 move the bends and the consumer ends 20
            // pixels left.
            int decreaseColumnCount = this.m_LinkTopologyGrid.GetVacantColumnCount();
            if (decreaseColumnCount != 0)
            {
                decreaseColumnCount *= ConstantMembers.LinkBandSpan;
                for (int index = 0; index < s_LinkPathPoints.Keys.Count; index++)
                {
                    Point[] elementPoint = s_LinkPathPoints[s_LinkPathPoints.Keys.ElementAt(index)];
                    // Links that got no path in the last pass are left out.
                    if (elementPoint != null && elementPoint.Length == 4)
                    {
                        elementPoint[ConstantMembers.FirstBendIndex] = new Point(elementPoint[ConstantMembers.FirstBendIndex].X - decreaseColumnCount, elementPoint[ConstantMembers.FirstBendIndex].Y);
                        elementPoint[ConstantMembers.SecondBendIndex] = new Point(elementPoint[ConstantMembers.SecondBendIndex].X - decreaseColumnCount, elementPoint[ConstantMembers.SecondBendIndex].Y);
                        elementPoint[ConstantMembers.ConsumerPointIndex] = new Point(elementPoint[ConstantMembers.ConsumerPointIndex].X - decreaseColumnCount, elementPoint[ConstantMembers.ConsumerPointIndex].Y);
                        s_LinkPathPoints[s_LinkPathPoints.Keys.ElementAt(index)] = elementPoint;
                    }
                }
                m_LinkPathElement.Size = new Size(m_LinkPathElement.Width - decreaseColumnCount,m_LinkPathElement.Height);
                // Only the first consumer block is moved directly here.
                s_ConsumerElements.First().Value.Location = new Point(s_ConsumerElements.First().Value.Location.X - decreaseColumnCount, s_ConsumerElements.First().Value.Location.Y);
            }
        }

        /// <summary>
        /// Releases the occupied positions
        /// </summary>
        private void ReleaseOccupiedPositions()
        {
            // Both block columns are freed, so no position from an earlier pass stays taken.
            foreach (ProviderElement element in s_ProviderElements.Values)
            {
                element.FreePositions();
            }
            foreach (ConsumerElement element in s_ConsumerElements.Values)
            {
                element.FreePositions();
            }
        }

        #endregion

        #region METHODS: For Resetting Link Count

        /// <summary>
        /// Reset Link Count
        /// Resets the link count value of all the link elements
        /// </summary>
        private void ResetLinkCount()
        {
            // Zeroes every block's counter before a recount; without this each relayout would add
            // to the old counts.
            foreach (ProviderElement element in s_ProviderElements.Values)
            {
                element.LinkCount = 0;
            }
            foreach (ConsumerElement element in s_ConsumerElements.Values)
            {
                element.LinkCount = 0;
            }
        }

        #endregion      
      
        #region METHODS: For Dispose

        /// <summary>
        ///      Dispose all the managed objects
        /// </summary>
        private void DisposeFields()
        {
            //Removing Refresh link event
            if (m_RefreshGridAdapter != null)
            {
                // Unhooking stops later changes of this property from starting a relayout on a
                // disposed control.
                m_RefreshGridAdapter.PropertyChanged -= RefreshGridAdapter_PropertyChanged;
                m_RefreshGridAdapter = null;
            }
            //Clearing link name event
            if (m_LinkObjNameAdapPairs != null)
            {
                foreach (IPropertyAdapter propertyAdapter in m_LinkObjNameAdapPairs.Values)
                {
                    // Every name adapter registered in AddChangeEventForAllLinkNameAdapters is
                    // released.
                    propertyAdapter.PropertyChanged -= LinkName_PropertyChanged;
                }
                m_LinkObjNameAdapPairs = null;
            }
            //Clearing select/update/keydown event
            if (s_LinkPathPoints != null)
            {
                // Removing handlers built from new delegates works, because delegate equality
                // compares the target and the method.
                foreach (TextBoxElement linkName in s_LinkPathPoints.Keys)
                {
                    linkName.GotFocus -= new EventHandler(LinkName_Select);
                    linkName.LostFocus -= new EventHandler(LinkName_Update);
                    linkName.KeyDown -= new KeyEventHandler(LinkName_KeyDown);
                }
                // Drops the shared dictionary, so the LinkPathPoints accessor returns null
                // afterwards.
                s_LinkPathPoints = null;
            }
            // The blocks are static and outlive this instance, so every handler this control
            // attached to them is removed here.
            s_ProviderElements.Values.Last().SizeChanged -= GraphicalLinks_DimensionChanged;
            s_ProviderElements.Values.Last().LocationChanged -= GraphicalLinks_DimensionChanged;
            s_ConsumerElements.Values.Last().SizeChanged -= GraphicalLinks_DimensionChanged;
            s_ConsumerElements.Values.Last().LocationChanged -= GraphicalLinks_DimensionChanged;

            foreach (ProviderElement item in s_ProviderElements.Values)
                item.DragOver -= BlockContainer_DragOver;
            foreach (ConsumerElement item in s_ConsumerElements.Values)
                item.DragOver -= BlockContainer_DragOver;
            m_BlockContainer.DragOver -= BlockContainer_DragOver;
            m_LinkPathElement.DragOver -= BlockContainer_DragOver;
            m_LinkNamesHostElement.DragOver -= BlockContainer_DragOver;
            this.DragOver -= BlockContainer_DragOver;
            m_LinkNamesHostElement.Paint -= LinkNamesHostElement_Paint;
            m_LinkPathElement.Paint -= LinkPathElement_Paint;
            // Detaches the blocks and both surfaces from the container.
            m_BlockContainer.ChildUIElements.Clear();
        }

        /// <summary>
        ///      Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on a disposing call, while DisposeFields runs
            // in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            DisposeFields();
            base.Dispose(disposing);
        }

        #endregion

        #region METHODS: For Designer

        /// <summary>
        ///      Initializes the designer settings of the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.MinimumSize = new System.Drawing.Size(300, 400);
            this.Name = "GraphicalLinks";
            this.Size = new System.Drawing.Size(1000, 1482);
            this.ResumeLayout(false);
        }

        #endregion

        #region METHODS: For Updating Link Names

        /// <summary>
        ///      Registers change handlers for the name adapters of all links and removes those of deleted links.
        /// </summary>
        private void AddChangeEventForAllLinkNameAdapters()
        {
            // Reused for each link that is not yet tracked.
            IPropertyContainer selectedLinkContainer = null;
            ICoreObjectCollection coreObjects = m_ProjectCoreObject
                                                .GetLinkedObjects(
                                                                    GraphicalLinkConstants.ProjectLink,
                                                                    GetLinkedObjectsFlags.One |
                                                                    GetLinkedObjectsFlags.Sybords |
                                                                    GetLinkedObjectsFlags.Checkouted
                                                                );
            // With no link collection, nothing is added or removed.
            if (coreObjects != null)
            {
                foreach (var coreObject in coreObjects)
                {
                    // A link gets a handler only once. Its adapter is the CoreAttName property of
                    // its container, and a link without one is not tracked.
                    if (!(m_LinkObjNameAdapPairs.Keys.Contains(coreObject)))
                    {
                        selectedLinkContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
                        if (selectedLinkContainer != null
                            && selectedLinkContainer[ConstantMembers.CoreAttName] != null)
                        {
                            m_LinkObjNameAdapPairs.Add(coreObject, selectedLinkContainer[ConstantMembers.CoreAttName]);
                            m_LinkObjNameAdapPairs[coreObject].PropertyChanged += LinkName_PropertyChanged;
                        }
                    }
                }
                // The counts differ when links were deleted, or when some link has no name
                // adapter; the loop then unhooks and drops the entries whose link is no longer in
                // the project.
                if (m_LinkObjNameAdapPairs.Count != coreObjects.Count)
                {
                    // The index advances only when nothing is removed, because a removal shifts
                    // the later keys down by one.
                    for (int index = 0; index < m_LinkObjNameAdapPairs.Keys.Count; )
                    {
                        if (!coreObjects.Contains(m_LinkObjNameAdapPairs.Keys.ElementAt(index)))
                        {
                            m_LinkObjNameAdapPairs[m_LinkObjNameAdapPairs.Keys.ElementAt(index)].PropertyChanged -= LinkName_PropertyChanged;
                            m_LinkObjNameAdapPairs.Remove(m_LinkObjNameAdapPairs.Keys.ElementAt(index));
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Link Name Select
        /// Saves the current value of the link name
        /// </summary>
        private void LinkName_Select(System.Object sender, System.EventArgs e)
        {
            // Stores the text before editing, so LinkName_Update can tell whether it changed and
            // put it back on rejection; the refresh repaints this box's path as selected.
            s_SelectedLink = ((TextBoxElement)sender).Text.Trim();
            this.Refresh();
        }

        /// <summary>
        /// Link Name Keydown
        /// Copy the given name to the property adapter
        /// </summary>
        private void LinkName_KeyDown(System.Object sender, KeyEventArgs e)
        {
            // Enter commits the edit at once. The LostFocus that follows runs the update again,
            // finds the name unchanged and does nothing.
            if(e.KeyCode == Keys.Return)
                LinkName_Update(sender,e);
        }

        /// <summary>
        /// Link Name Update
        /// Copy the given name to the property adapter
        /// </summary>
        private void LinkName_Update(System.Object sender, System.EventArgs e)
        {
            TextBoxElement link_name = ((TextBoxElement)sender);
            // Leading and trailing blanks are dropped before any check.
            string newName = link_name.Text.Trim();
            // Empty or blank text is rejected by restoring the previous name.
            if (!string.IsNullOrEmpty(newName))
            {
                // Text that equals the stored name exactly changes nothing.
                if (!s_SelectedLink.Equals(newName))
                {
                     // The name is accepted when no link in the working context already has it, or
                     // when it differs from the current name only in letter case; renaming Link1
                     // to LINK1, for example, passes without the duplicate check blocking it.
                     if (!ApplicationHelper.DuplicateLinkCheck(this.m_WorkContext, newName) || s_SelectedLink.Equals(newName,StringComparison.CurrentCultureIgnoreCase))
                        {
                            // The box's position among the keys equals the link's position in the
                            // project's collection.
                            int linkIndex = s_LinkPathPoints.Keys.ToList().IndexOf(link_name);
                            ICoreObjectCollection projectToLinks = m_ProjectCoreObject
                                                           .GetLinkedObjects(
                                                                                GraphicalLinkConstants.ProjectLink,
                                                                                GetLinkedObjectsFlags.One |
                                                                                GetLinkedObjectsFlags.Sybords |
                                                                                GetLinkedObjectsFlags.Checkouted
                                                                            );
                            if (projectToLinks != null)
                            {
                                // The link at the same index as the edited box.
                                ICoreObject link = projectToLinks.GetAt(linkIndex);
                                IPropertyContainer pcHost = CommonHelper.SingletonInstance.RetrievePropertyContainer(
                                                                                                                    link
                                                                                                                    );
                                // s_SelectedLink is set to the new name before the property is
                                // written, so a later focus loss or Enter sees no change.
                                pcHost[ConstantMembers.CoreAttName].PropertyValue = s_SelectedLink = link_name.Text.Trim();
                                // The toolbar is refreshed after the model name changes.
                                CommonHelper.RefreshGlobalToolBar(this.m_WorkContext);
                            }
                        }
                    else
                    {
                        // A duplicate name puts the previous text back and shows an error.
                        link_name.Text = s_SelectedLink;
                        Siemens.Automation.UI.Controls.MessageBox.Show(Resources.Message_LinkNameErrorResX, string.Empty, Resources.DB_ErrorConfigurationResX,
                                                                       Siemens.Automation.UI.Controls.MessageBoxButtons.OK,
                                                                       Siemens.Automation.UI.Controls.MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // A blank entry puts the previous name back without a message.
                link_name.Text = s_SelectedLink;
            }
        }

        #endregion

        #region METHODS: For Host Control

        /// <summary>
        /// Scrolls the view to follow a drag. The cursor's client position is scaled by the ratio
        /// of container size to control size; for example, a cursor at x 500 in a control 1000
        /// wide, over a container 3000 wide, scrolls to x 1500. Drops are refused everywhere.
        /// </summary>
        private void BlockContainer_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            Point cursorPoint = PointToClient(new Point(e.X, e.Y));
            // Converting to double first keeps the fraction; integer division would give 0 for any
            // cursor inside the control.
            double xLocation = Convert.ToDouble(cursorPoint.X) / (this.Width) * m_BlockContainer.Width;
            double yLocation = Convert.ToDouble(cursorPoint.Y) / (this.Height) * m_BlockContainer.Height;

            try
            {
                // Convert.ToInt32 rounds to the nearest integer and throws OverflowException for
                // values outside the int range, for infinity and for NaN, for example when the
                // control width is 0; the scroll position then stays as it is.
                cursorPoint = new Point(Convert.ToInt32(xLocation), Convert.ToInt32(yLocation));
            }
            catch (OverflowException)
            {
                cursorPoint = this.AutoScrollPosition;
            }
            // Scrolling and repainting only on a change avoids a repaint for every DragOver while
            // the cursor rests.
            if(cursorPoint != this.AutoScrollPosition)
            {
                this.AutoScrollPosition = cursorPoint;
                this.Refresh();
            }
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Repeats the constructor's layout from the link count to the trim of the blocks, but
        /// keeps the existing blocks, surfaces and name boxes; it then clears the selection and
        /// attaches the adapters of new links.
        /// </summary>
        private void RefreshGridAdapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            ResetLinkCount();
            this.m_LinkTopologyGrid.ResetGrid();
            ResetBlocks();
            s_ProviderElements.Values.First().Location = new Point(ConstantMembers.ProviderConsumerXSpan, ConstantMembers.ProviderStartYPosition);
            s_ConsumerElements.Values.First().Location = new Point(ConstantMembers.ProviderConsumerXSpan + ConstantMembers.OrgProviderElementXSize + ((m_LinkTopologyGrid.GridColumnCount - 1) * ConstantMembers.LinkBandSpan), ConstantMembers.ConsumerStartYPosition);
            ResetLinkPaths();
            if (OptimizeDesign())
                ResetLinkPaths();
            s_SelectedLink = string.Empty;
            this.Refresh();
            // New links get name adapters, and adapters of deleted links are released.
            AddChangeEventForAllLinkNameAdapters();
        }

        /// <summary>
        /// Increase element height event to handle the event from provider/consumer element
        /// to compact the grid.
        /// </summary>
        /// <param name="position">Position in the element</param>
        private void ResizeElement(Point position)
        {
            // X of 0 selects the provider column and any other X the consumer column. The first
            // block whose vertical span holds Y grows by one ElementYSpan, and the search stops
            // there.
            int xposition = position.X;
            int yposition = position.Y;
            if (xposition == 0)
            {
                foreach (ProviderElement element in s_ProviderElements.Values)
                {
                    if (yposition >= element.Location.Y)
                    {
                        if (yposition <= element.Location.Y + element.Size.Height)
                        {
                            if (IncrementElementHeight(yposition, element))
                                return;
                        }
                    }
                }
            }
            else
            {
                foreach (ConsumerElement element in s_ConsumerElements.Values)
                {
                    if (yposition >= element.Location.Y)
                    {
                        if (yposition <= element.Location.Y + element.Size.Height)
                        {
                            if (IncrementElementHeight(yposition, element))
                                return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Increment block location to handle the event from provider/consumer element
        /// to shift the grid.
        /// </summary>
        private void IncrementBlockLocation()
        {
            // Moves the first consumer block one band right when the grid gains a column.
            s_ConsumerElements.Values.First().Location
                = new Point(s_ConsumerElements.Values.First().Location.X + ConstantMembers.LinkBandSpan, s_ConsumerElements.Values.First().Location.Y);
        }

        /// <summary>
        /// Resize the block container.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void GraphicalLinks_DimensionChanged(object sender, EventArgs e)
        {
            // containerHeight is the larger bottom of the two last blocks plus one band, and the
            // container gets one more band on top of that. For example, bottoms of 400 and 460
            // with a band of 10 give a containerHeight of 470 and a container height of 480.
            int leftBottom = s_ProviderElements.Values.Last().Bottom;
            int rightBottom = s_ConsumerElements.Values.Last().Bottom;
            // The width required is the right edge of the first consumer block plus one band.
            int widthRequired = s_ConsumerElements.Values.First().Right + ConstantMembers.LinkBandSpan;
            int containerHeight = (leftBottom > rightBottom ? leftBottom : rightBottom) + ConstantMembers.LinkBandSpan;
            if (m_BlockContainer.Height != (containerHeight + ConstantMembers.LinkBandSpan))
            {
                m_BlockContainer.Height = containerHeight + ConstantMembers.LinkBandSpan;
            }
            if (m_BlockContainer.Width != widthRequired)
            {
                m_BlockContainer.Width = widthRequired;
            }
            
            // The path surface width follows the grid's column count, as in
            // InitializeLinkComponents.
            int gridPixelColumn = (m_LinkTopologyGrid.GridColumnCount - 1) * ConstantMembers.LinkBandSpan;
            if(m_LinkPathElement.Width != gridPixelColumn)
            {
                m_LinkPathElement.Width = gridPixelColumn;
            }
            
            int gridPixelRow = (m_LinkTopologyGrid.GridRowCount - 1) * ConstantMembers.LinkBandSpan;
            // When the blocks reach below the grid, the grid gains rows: containerHeight /
            // LinkBandSpan minus the current row count, passed as the second argument. For
            // example, 470 / 10 = 47 with 40 rows adds 7.
            if(containerHeight > gridPixelRow)
            {
                m_LinkTopologyGrid.IncrementDimensions(0,(containerHeight/ConstantMembers.LinkBandSpan) - m_LinkTopologyGrid.GridRowCount);
            }
            // Both surfaces take the same height, so paths and lead lines can reach the lowest
            // block.
            if (m_LinkPathElement.Height != containerHeight)
            {
                m_LinkPathElement.Height = containerHeight;
            }
            if (m_LinkNamesHostElement.Height != containerHeight)
            {
                m_LinkNamesHostElement.Height = containerHeight;
            }
        }

        /// <summary>
        /// Link Path Element paint event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">PaintEventArgs</param>
        private void LinkPathElement_Paint(object sender, PaintEventArgs e)
        {
            // Unselected paths are drawn in the loop and the selected one after it, so the
            // selected path lies on top; when several boxes match, the last one in key order is
            // drawn as selected.
            Point[] selectedLinkPath = null;
            foreach (TextBoxElement linkName in s_LinkPathPoints.Keys)
            {
                Point[] linkpath = s_LinkPathPoints[linkName];
                if (linkpath != null && linkpath.Length == 4)
                {
                    using (SolidBrush brush = new SolidBrush(SystemColors.Control))
                    {
                        using (Pen linkPen = new Pen(brush))
                        {
                            // A box counts as selected when its text equals s_SelectedLink or when
                            // it has focus.
                            if (s_SelectedLink.Equals(linkName.Text) || linkName.Focused)
                            {
                                selectedLinkPath = linkpath;
                            }
                            else
                            {
                                linkPen.Color = ConstantMembers.LinkColor;
                                linkPen.Width = ConstantMembers.LinkLineWidth;

                                // The path is drawn as three segments through the four points.
                                e.Graphics.DrawLines(linkPen, linkpath);
                                // Arrowhead: a small triangle with its tip on the consumer point
                                // and its back edge 3 pixels to the left and 4 pixels tall.
                                e.Graphics.DrawPolygon(linkPen, new Point[]{
                                             new Point(linkpath[ConstantMembers.ConsumerPointIndex].X - 3, linkpath[ConstantMembers.ConsumerPointIndex].Y - 2),
                                             new Point(linkpath[ConstantMembers.ConsumerPointIndex].X - 3, linkpath[ConstantMembers.ConsumerPointIndex].Y + 2),
                                             linkpath[ConstantMembers.ConsumerPointIndex]});
                            }
                        }
                    }
                }
            }
            // Drawn with the selection colour and width, after every other path.
            if (selectedLinkPath != null)
            {
                using (SolidBrush brush = new SolidBrush(SystemColors.Control))
                {
                    using (Pen selectedLinkPen = new Pen(brush))
                    {
                        selectedLinkPen.Color = ConstantMembers.SelectedLinkColor;
                        selectedLinkPen.Width = ConstantMembers.SelectedLinkLineWidth;

                        e.Graphics.DrawLines(selectedLinkPen, selectedLinkPath);
                        e.Graphics.DrawPolygon(selectedLinkPen, new Point[]{
                                             new Point(selectedLinkPath[ConstantMembers.ConsumerPointIndex].X - 3, selectedLinkPath[ConstantMembers.ConsumerPointIndex].Y - 2),
                                             new Point(selectedLinkPath[ConstantMembers.ConsumerPointIndex].X - 3, selectedLinkPath[ConstantMembers.ConsumerPointIndex].Y + 2),
                                             selectedLinkPath[ConstantMembers.ConsumerPointIndex]});
                    }
                }
            }
        }

        /// <summary>
        /// Link Names Host Element paint event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">PaintEventArgs</param>
        private void LinkNamesHostElement_Paint(object sender, PaintEventArgs e)
        {
            Point[] selectedLinkPath = null;
            // Lead lines run at the Y of the provider point, from 12 pixels left of the strip's
            // right edge to that edge at ProviderConsumerXSpan.
            int linkNameLocation = ConstantMembers.ProviderConsumerXSpan - 12;
            foreach (TextBoxElement linkName in s_LinkPathPoints.Keys)
            {
                Point[] linkpath = s_LinkPathPoints[linkName];
                if (linkpath != null && linkpath.Length == 4)
                {
                    using (SolidBrush brush = new SolidBrush(SystemColors.Control))
                    {
                        using (Pen linkPen = new Pen(brush))
                        {
                            // The same selection rule as in LinkPathElement_Paint, so the path and
                            // its lead line are highlighted together.
                            if (s_SelectedLink.Equals(linkName.Text) || linkName.Focused)
                            {
                                selectedLinkPath = linkpath;
                            }
                            else
                            {
                                linkPen.Color = ConstantMembers.LinkColor;
                                linkPen.Width = ConstantMembers.LinkLineWidth;
                                e.Graphics.DrawLine(linkPen, new Point(linkNameLocation, linkpath[ConstantMembers.ProviderPointIndex].Y),
                                                             new Point(ConstantMembers.ProviderConsumerXSpan, linkpath[ConstantMembers.ProviderPointIndex].Y));
                            }
                        }
                    }
                }
            }
            // The selected lead line is drawn last, so it lies on top.
            if (selectedLinkPath != null)
            {
                using (SolidBrush brush = new SolidBrush(SystemColors.Control))
                {
                    using (Pen selectedLinkPen = new Pen(brush))
                    {
                        selectedLinkPen.Color = ConstantMembers.SelectedLinkColor;
                        selectedLinkPen.Width = ConstantMembers.SelectedLinkLineWidth;
                        e.Graphics.DrawLine(selectedLinkPen, new Point(linkNameLocation, selectedLinkPath[ConstantMembers.ProviderPointIndex].Y),
                                                             new Point(ConstantMembers.ProviderConsumerXSpan, selectedLinkPath[ConstantMembers.ProviderPointIndex].Y));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the link name when data model changes
        /// </summary>
        private void LinkName_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            IPropertyAdapter changedNameAdapter = sender as IPropertyAdapter;
            // Only adapters registered by AddChangeEventForAllLinkNameAdapters are handled.
            if (changedNameAdapter != null && m_LinkObjNameAdapPairs.Values.Contains(changedNameAdapter))
            {
                // The new value is turned into text with the culture of the current thread.
                string changedValue = Convert.ToString(changedNameAdapter.PropertyValue,Thread.CurrentThread.CurrentCulture);
                ICoreObjectCollection projectToLinks = m_ProjectCoreObject
                                                       .GetLinkedObjects(
                                                                            GraphicalLinkConstants.ProjectLink,
                                                                            GetLinkedObjectsFlags.One |
                                                                            GetLinkedObjectsFlags.Sybords |
                                                                            GetLinkedObjectsFlags.Checkouted
                                                                        );
                // Finds the link that owns this adapter from the adapter's position among the
                // dictionary values, then that link's position in the project's collection, which
                // is also the index of its box in s_LinkPathPoints. An index of -1, or one past
                // the last box, leaves the display unchanged.
                int index = projectToLinks.IndexOf(m_LinkObjNameAdapPairs.Keys.ElementAt(m_LinkObjNameAdapPairs.Values.ToList().IndexOf(changedNameAdapter)));
                if (index < s_LinkPathPoints.Count && index > -1)
                {
                    // When the renamed box is the selected one, the selection follows the new
                    // name, so its path stays highlighted.
                    if (s_SelectedLink.Equals(s_LinkPathPoints.Keys.ElementAt(index).Text.Trim()))
                        s_SelectedLink = changedValue;
                    s_LinkPathPoints.Keys.ElementAt(index).Text = changedValue;
                }
            }
        }

        #endregion

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls.WindowlessFramework;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    /// <summary>
    /// Base class for UI element
    /// </summary>
    class ElementBase : UIElement
    {
        /// <summary>
        /// Element the location of this element is based on
        /// </summary>
        private UIElement m_DependentElement;

        /// <summary>
        /// Resource id of the displayed text
        /// </summary>
        private string m_ResourceId;

        /// <summary>
        /// Icon displayed in the element
        /// </summary>
        private Icon m_Icon;

        /// <summary>
        /// Resource manager for the displayed text
        /// </summary>
        private ResourceManager m_Resources;

        /// <summary>
        /// Connection positions and their occupied state
        /// </summary>
        private Dictionary<Point, bool> m_Positions;

        /// <summary>
        /// Color of the element border
        /// </summary>
        private Color m_BorderColor;

        /// <summary>
        /// Flag to represent which model type the element should represent
        /// </summary>
        internal ModelObjectTypes m_ObjectType = ModelObjectTypes.LinkData;

        /// <summary>
        /// Sets the common display properties of the element and to set the resource string
        /// </summary>
        protected ElementBase(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.ModelObjectTypes objectType)
        {
            Size = new Size(ConstantMembers.BlockWidth, ConstantMembers.BlockHeight);
            BackColor = Color.Black;
            ForeColor = Color.Black;
            // Without this the drag-over and drop handlers do not fire.
            AllowDrop = true;

            m_ObjectType = objectType;
            m_ResourceId = ApplicationHelper.SingletonInstance.ResourceIdForModelType(objectType);
            m_Icon = ApplicationHelper.SingletonInstance.IconForModelType(objectType);
            m_Resources = new ResourceManager(typeof(Siemens.Welrator.Hmi.WinCCIDB.Common.Resources));
            m_BorderColor = ConstantMembers.LinkColor;
        }

        /// <summary>
        /// Keeps an track of available location of the element to support multiple connections
        /// </summary>
        protected Dictionary<Point, bool> Positions
        {
            get { return m_Positions; }
            set { m_Positions = value; }
        }

        /// <summary>
        /// List of available points where a connection can be made
        /// </summary>
        internal virtual IEnumerable<Point> AvailablePositions
        {
            get
            {
                List<Point> availablePoints = new List<Point>();
                // Positions must already be set, because a null map throws here. The derived
                // override fills it before calling this. False marks a free point.
                foreach (Point point in m_Positions.Keys)
                {
                    if (!m_Positions[point])
                    {
                        availablePoints.Add(point);
                    }
                }

                // Free points are returned in the reverse of the key order.
                return availablePoints.Reverse<Point>();
            }
        }

        /// <summary>
        /// To set the element the element's location is based on
        /// </summary>
        internal UIElement DependentElement
        {
            get
            {
                return m_DependentElement;
            }
            set
            {
                // Only the first assignment is kept and later ones are ignored. That first value
                // must not be null, since its events are subscribed at once.
                if (m_DependentElement == null)
                {
                    m_DependentElement = value;
                    m_DependentElement.LocationChanged += new EventHandler(DependentElement_DimensionChanged);
                    m_DependentElement.SizeChanged += new EventHandler(DependentElement_DimensionChanged);
                }
            }
        }

        /// <summary>
        /// Gets or sets the link count. 
        /// The link count increases with every connection that is formed. 
        /// This count is used to track the link name value.
        /// </summary>
        internal int LinkCount { get; set; }

        /// <summary>
        /// Gets or sets the WorkingContext
        /// </summary>
        internal IWorkingContext WorkingContext { get; set; }

        /// <summary>
        /// Contains the logic to draw the element icon and the text displayed.
        /// </summary>
        /// <param name="e">paint event</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush fillBrush = new SolidBrush(SystemColors.Control))
            using (Font font = new Font(FontFamily.GenericSerif, 12f))
            {
                fillBrush.Color = Color.FromArgb(174, 174, 174);
                e.Graphics.FillRectangle(fillBrush, ClientRectangle);

                e.Graphics.DrawString(m_Resources.GetString(m_ResourceId),
                    font,
                    Brushes.White,
                    DisplayRectangle);

                if (m_Icon != null)
                {
                    // The icon is drawn between two text passes so the label stays on top of it.
                    e.Graphics.DrawIcon(m_Icon, 35, 45);
                }

                // Draw text again to make the text visible
                e.Graphics.DrawString(m_Resources.GetString(m_ResourceId),
                    font,
                    Brushes.White,
                    DisplayRectangle);

                using (Pen pen = new Pen(fillBrush))
                {
                    // The brush only seeds the pen. The border color comes from m_BorderColor,
                    // which derived paints set through SetBorderColor.
                    pen.Color = m_BorderColor;
                    pen.Width = 2f;
                    e.Graphics.DrawRectangle(pen, ClientRectangle);
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// This event handler is used to monitor the location and size changed done to the elements
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event args</param>
        private void DependentElement_DimensionChanged(object sender, EventArgs e)
        {
            // Keeps this element below the dependent one, one grid step apart. A dependent Bottom
            // of 200 with spacing 20 puts Y at 220.
            Location = new Point(DependentElement.Location.X, DependentElement.Bottom + ConstantMembers.GridSpacing);
        }

        /// <summary>
        /// Sets the specified position
        /// </summary>
        /// <param name="occupiedPoint">Position where a connection is made</param>
        /// <returns>true if position exist false otherwise</returns>
        internal bool PositionOccupied(Point occupiedPoint)
        {
            // Returns false when positions are not built yet or the point is not one of them.
            // Marking an occupied point again changes nothing.
            if (m_Positions != null && m_Positions.ContainsKey(occupiedPoint))
            {
                m_Positions[occupiedPoint] = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Frees all the occupied points
        /// </summary>
        /// <returns>trur all occupied points are freed otherwise false</returns>
        internal bool FreePositions()
        {
            // Dropping the whole map makes the next AvailablePositions read rebuild every point as
            // free at the current location. Always returns true.
            m_Positions = null;
            return true;
        }

        /// <summary>
        /// To open the configuration editor for the model
        /// </summary>
        protected void LoadConfigEditor(string objType)
        {
            IProjectManager projectMgr = WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", true) as IProjectManager;

            // A missing link anywhere in this project chain makes the method do nothing.
            if (projectMgr != null && projectMgr.CurrentProject != null && projectMgr.CurrentProject.ProjectContext != null && projectMgr.CurrentProject.ProjectContext.EnvironmentRootObject != null)
            {
                ICoreObjectCollection coreObjCollection = projectMgr.CurrentProject.ProjectContext.EnvironmentRootObject.GetLinkedObjects("Siemens.Automation.ObjectFrame.CoreDataContainer.LinkToProject", GetLinkedObjectsFlags.LoadWriteable | GetLinkedObjectsFlags.ObjectFrameDataOnly);

                foreach (ICoreObject linkCoreObject in coreObjCollection)
                {
                    ICoreAttributes attr = linkCoreObject.GetAttributeSet(typeof(Siemens.Automation.ObjectFrame.ICoreAttributes), false) as ICoreAttributes;
                    ICoreObject configCoreObject = linkCoreObject.GetLinkedObject(objType, GetLinkedObjectsFlags.LoadWriteable | GetLinkedObjectsFlags.ObjectFrameDataOnly);

                    // Enum.Parse ignores case but throws if the type name is not a
                    // ModelObjectTypes member.
                    ModelObjectTypes configModelType = (ModelObjectTypes)Enum.Parse(typeof(ModelObjectTypes), configCoreObject.GetObjectType().Name, true);
                    // Opens only config objects under the selected link whose type matches this
                    // element's model type. Every match found opens an editor.
                    if (GraphicalLinks.SelectedLink.Equals(attr.Name) && m_ObjectType.Equals(configModelType))
                    {
                        List<ICoreObject> coreObjList = new List<ICoreObject>(1);
                        coreObjList.Add(configCoreObject);

                        ApplicationLogic.SingletonInstance.ExecuteCommand(WorkingContext, "Application.EditObject", null, coreObjList);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the color for the link [connection] when the element in this path is selected
        /// </summary>
        /// <param name="index">index of the link path point to check</param>
        protected void SetBorderColor(int index)
        {
            // Link clicked 
            TextBoxElement linkTextBox = GraphicalLinks.LinkPathPoints.Keys.FirstOrDefault(textbox => textbox.Text == GraphicalLinks.SelectedLink || textbox.Focused);

            // The first text box showing the selected link, or having focus, decides the
            // highlight.
            if (linkTextBox != null)
            {
                // Check the y coordinate to see if the specific item belongs to link clicked
                Point[] points = GraphicalLinks.LinkPathPoints[linkTextBox];

                // The index must lie within the array. The element is highlighted only if that
                // point's Y is strictly between its top and bottom.
                if (points != null && points[index].Y > Top && points[index].Y < Bottom)
                {
                    m_BorderColor = ConstantMembers.SelectedLinkColor;
                    return;
                }
            }

            m_BorderColor = ConstantMembers.LinkColor;
        }

        /// <summary>
        /// To set the cursor to hand, when mouse enters the element
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Contains the logic to refresh gloabl toolbar and invalidate the contorl once
        /// drop action has been performed.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            // True also invalidates child elements.
            Invalidate(true);
            Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CommonHelper.RefreshGlobalToolBar(this.WorkingContext);
        }

        /// <summary>
        /// To drag the element on mouse left button is pressed.
        /// </summary>
        /// <param name="e">Mouse event arg</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left)
            {
                // Passes this element as the drag data, which drop targets look up by its type.
                DoDragDrop(this, DragDropEffects.All);
            }
        }
    }
}

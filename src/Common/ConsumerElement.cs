using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    /// <summary>
    /// Element for consumer
    /// </summary>
    internal class ConsumerElement : ElementBase
    {
        /// <summary>
        /// Constructor to set the display style the consumer element
        /// </summary>
        /// <param name="objectType">Model type for the consumer</param>
        public ConsumerElement(Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.ModelObjectTypes objectType)
            : base(objectType)
        {
        }

        /// <summary>
        /// Available positions to make a connection with others
        /// </summary>
        internal override IEnumerable<Point> AvailablePositions
        {
            get
            {
                // Built once and cached. It is rebuilt only after FreePositions clears it, so
                // moving the element leaves existing points where they were.
                if (Positions == null)
                {
                    Positions = new Dictionary<Point, bool>();
                    int xStart = 140;
                    // X is shifted left of the element by the two constants but never falls to or
                    // below 140. With X 400 and the constants summing to 200, xStart is 200; with
                    // X 300 it stays 140.
                    if (Location.X - ConstantMembers.OrgConsumerElementXSize - ConstantMembers.ProviderConsumerXSpan > 140)
                    {
                        xStart = Location.X - ConstantMembers.OrgConsumerElementXSize - ConstantMembers.ProviderConsumerXSpan;
                    }
                    // One point per grid step, bottom-up, excluding the top edge. A height of 100
                    // with spacing 20 gives offsets 80, 60, 40 and 20. Each Y is distinct, so Add
                    // never meets a duplicate key.
                    for (int yOffset = Size.Height - ConstantMembers.GridSpacing; yOffset > 0; yOffset -= ConstantMembers.GridSpacing)
                    {
                        Positions.Add(new Point(xStart, Location.Y + yOffset), false);
                    }
                }

                return base.AvailablePositions;
            }
        }

        /// <summary>
        /// Returns the available space for new link
        /// </summary>
        /// <param name="e">Drag event</param>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // Only a dragged provider may be dropped here.
            if (e.Data.GetData(typeof(ProviderElement)) is ProviderElement)
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// To open the assigned configuration selection editor when double clicked
        /// </summary>
        /// <param name="e">Mouse event</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Hard coded value for Consumer
            LoadConfigEditor("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer");

            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Creates new link with provider if a provider is dropped in the link
        /// </summary>
        /// <param name="e">Drag event</param>
        protected override void OnDragDrop(DragEventArgs e)
        {
            if (e.Data.GetData(typeof(ProviderElement)) is ProviderElement)
            {
                // The element's index in the graphical dictionaries picks the matching NewLink
                // entry, so both pairs must keep the same order. If an element is not found,
                // IndexOf gives -1 and ElementAt throws.
                int providerPosition = GraphicalLinks.ProviderElements.Values.ToList().IndexOf(e.Data.GetData(typeof(ProviderElement)) as ProviderElement);
                int consumerPosition = GraphicalLinks.ConsumerElements.Values.ToList().IndexOf(this);

                List<string> provider = NewLink.ProviderList.Values.ElementAt(providerPosition);
                List<string> consumer = NewLink.ConsumerList.Values.ElementAt(consumerPosition);

                NewLinkLogic.CreateLink(NewLink.GetLinkName(WorkingContext), WorkingContext, provider, consumer);
            }

            // Runs after CreateLink so the base redraw and toolbar refresh include the new link.
            base.OnDragDrop(e);
        }

        /// <summary>
        /// Updates the border color
        /// </summary>
        /// <param name="e">Paint event args</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Must come before the base paint, which draws the border in this color.
            SetBorderColor(ConstantMembers.ConsumerPointIndex);

            base.OnPaint(e);
        }
    }
}

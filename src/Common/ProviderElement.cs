namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    #region Namespaces

    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.Views;

    #endregion

    /// <summary>
    /// The Provider Graphical Element.
    /// </summary>
    internal class ProviderElement : ElementBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderElement"/> class.
        /// </summary>
        /// <param name="objectType">Type of the model object.</param>
        internal ProviderElement(ModelObjectTypes objectType)
            : base(objectType)
        {
        }

        /// <summary>
        /// Gets the available positions on Grid.
        /// </summary>
        /// <value>The positions.</value>
        internal override IEnumerable<Point> AvailablePositions
        {
            get
            {
                // The points are built only while Positions is null, so later reads reuse the same
                // points.
                if (null == this.Positions)
                {
                    this.Positions = new Dictionary<Point, bool>();

                    // Points lie at X 0, one GridSpacing apart, added from the bottom up with the
                    // top and bottom edges left out. Example: a height of 60 with a spacing of 20
                    // gives Location.Y + 40, then Location.Y + 20.
                    for (int height = this.Size.Height - ConstantMembers.GridSpacing; height > 0; height -= ConstantMembers.GridSpacing)
                    {
                        this.Positions.Add(new Point(0, this.Location.Y + height), false);
                    }
                }

                return base.AvailablePositions;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.DragOver" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.DragEventArgs" /> that contains the event data.</param>
        protected override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragOver(e);

            // Only a consumer element may be dropped on a provider.
            ConsumerElement consumer = e.Data.GetData(typeof(ConsumerElement)) as ConsumerElement;

            if (null != consumer)
            {
                e.Effect = System.Windows.Forms.DragDropEffects.All;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDoubleClick" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            this.LoadConfigEditor(ConstantMembers.Provider);
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.DragDrop" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.DragEventArgs" /> that contains the event data.</param>
        protected override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            ConsumerElement consumer = e.Data.GetData(typeof(ConsumerElement)) as ConsumerElement;

            if (null != consumer)
            {
                // This element's position in the graphical collection picks the entry at the same
                // position in the NewLink lists, so both must keep the same order. An element
                // missing from its collection gives -1, and ElementAt then throws.
                int providerIndex = new List<ProviderElement>(GraphicalLinks.ProviderElements.Values).IndexOf(this);
                int consumerIndex = new List<ConsumerElement>(GraphicalLinks.ConsumerElements.Values).IndexOf(consumer);

                List<string> provider = Views.NewLink.ProviderList.Values.ElementAt(providerIndex);
                List<string> consumers = Views.NewLink.ConsumerList.Values.ElementAt(consumerIndex);

                NewLinkLogic.CreateLink(NewLink.GetLinkName(this.WorkingContext), this.WorkingContext, provider, consumers);
            }

            // The link is created before the base drop handler runs.
            base.OnDragDrop(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The border colour is set before base painting so that this paint already uses it.
            this.SetBorderColor(ConstantMembers.ProviderPointIndex);
            base.OnPaint(e);
        }
    }
}

// Stand-in for the host framework's windowless elements (Siemens.Automation.UI.Controls.WindowlessFramework*): elements
// drawn and hit-tested inside one host control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.UI.Controls.WindowlessFramework
{
    public class UIElementCollection : IEnumerable<UIElement>
    {
        private readonly UIElement m_Owner;
        private readonly List<UIElement> m_Items = new List<UIElement>();
        internal UIElementCollection(UIElement owner) { m_Owner = owner; }

        public void Add(UIElement element)
        {
            element.Parent = m_Owner;
            m_Items.Add(element);
            element.Attached();
            m_Owner.Invalidate(true);
        }

        public void Clear()
        {
            foreach (UIElement element in m_Items)
                element.Detached();
            m_Items.Clear();
            m_Owner.Invalidate(true);
        }

        public int Count { get { return m_Items.Count; } }
        public IEnumerator<UIElement> GetEnumerator() { return m_Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_Items.GetEnumerator(); }
    }

    /// <summary>An element without a window of its own, drawn by the host control it is in.</summary>
    public class UIElement
    {
        private Point m_Location;
        private Size m_Size;

        public UIElement() { ChildUIElements = new UIElementCollection(this); }

        public UIElement Parent { get; internal set; }
        public UIElementCollection ChildUIElements { get; private set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public bool AllowDrop { get; set; }
        public Cursor Cursor { get; set; }

        public Point Location
        {
            get { return m_Location; }
            set { if (m_Location == value) return; m_Location = value; OnLocationChanged(EventArgs.Empty); Invalidate(true); }
        }

        public Size Size
        {
            get { return m_Size; }
            set { if (m_Size == value) return; m_Size = value; OnSizeChanged(EventArgs.Empty); Invalidate(true); }
        }

        public int Width { get { return m_Size.Width; } set { Size = new Size(value, m_Size.Height); } }
        public int Height { get { return m_Size.Height; } set { Size = new Size(m_Size.Width, value); } }
        public int Top { get { return m_Location.Y; } }
        public int Bottom { get { return m_Location.Y + m_Size.Height; } }
        public int Right { get { return m_Location.X + m_Size.Width; } }
        public Rectangle ClientRectangle { get { return new Rectangle(Point.Empty, m_Size); } }
        public Rectangle DisplayRectangle { get { return ClientRectangle; } }

        public event EventHandler LocationChanged;
        public event EventHandler SizeChanged;
        public event PaintEventHandler Paint;
        public event DragEventHandler DragOver;

        /// <summary>The location of this element in the host control.</summary>
        public Point AbsoluteLocation
        {
            get { return Parent == null || Parent is ControlElement.HostElement ? m_Location : new Point(Parent.AbsoluteLocation.X + m_Location.X, Parent.AbsoluteLocation.Y + m_Location.Y); }
        }

        protected internal virtual Control HostControl { get { return Parent == null ? null : Parent.HostControl; } }

        internal virtual void Attached() { foreach (UIElement child in ChildUIElements) child.Attached(); }
        internal virtual void Detached() { foreach (UIElement child in ChildUIElements) child.Detached(); }

        public void Invalidate(bool invalidateChildren)
        {
            Control host = HostControl;
            if (host != null)
                host.Invalidate();
        }

        public DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            Control host = HostControl;
            return host == null ? DragDropEffects.None : host.DoDragDrop(data, allowedEffects);
        }

        /// <summary>The deepest element under a point given in this element's coordinates.</summary>
        internal UIElement HitTest(Point point)
        {
            foreach (UIElement child in ChildUIElements.Reverse())
                if (child.ClientRectangle.Contains(point.X - child.Location.X, point.Y - child.Location.Y))
                    return child.HitTest(new Point(point.X - child.Location.X, point.Y - child.Location.Y));
            return this;
        }

        internal void PaintTree(Graphics graphics, Rectangle clip)
        {
            Point origin = AbsoluteLocation;
            System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
            graphics.TranslateTransform(origin.X, origin.Y);
            graphics.SetClip(ClientRectangle);
            if (BackColor.A > 0 && !(this is ControlElement.HostElement))
                using (Brush brush = new SolidBrush(BackColor))
                    graphics.FillRectangle(brush, ClientRectangle);
            OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            graphics.Restore(state);
            foreach (UIElement child in ChildUIElements)
                child.PaintTree(graphics, clip);
        }

        protected virtual void OnLocationChanged(EventArgs e) { if (LocationChanged != null) LocationChanged(this, e); }
        protected virtual void OnSizeChanged(EventArgs e) { if (SizeChanged != null) SizeChanged(this, e); }
        protected virtual void OnPaint(PaintEventArgs e) { if (Paint != null) Paint(this, e); }
        protected internal virtual void OnMouseEnter(EventArgs e) { }
        protected internal virtual void OnMouseMove(MouseEventArgs e) { }
        protected internal virtual void OnMouseDown(MouseEventArgs e) { }
        protected internal virtual void OnMouseDoubleClick(MouseEventArgs e) { }
        protected internal virtual void OnDragDrop(DragEventArgs e) { }
        protected internal virtual void OnDragOver(DragEventArgs e) { if (DragOver != null) DragOver(this, e); }
    }

    /// <summary>A one-line text box placed over the host control at the element's place.</summary>
    public class TextBoxElement : UIElement
    {
        private readonly System.Windows.Forms.TextBox m_TextBox = new System.Windows.Forms.TextBox { BorderStyle = BorderStyle.FixedSingle };

        public TextBoxElement()
        {
            LocationChanged += (s, e) => Place();
            SizeChanged += (s, e) => Place();
            m_TextBox.GotFocus += (s, e) => { if (GotFocus != null) GotFocus(this, e); };
            m_TextBox.LostFocus += (s, e) => { if (LostFocus != null) LostFocus(this, e); };
            m_TextBox.KeyDown += (s, e) => { if (KeyDown != null) KeyDown(this, e); };
            m_TextBox.MouseClick += (s, e) => { if (MouseClick != null) MouseClick(this, e); };
        }

        public string Text { get { return m_TextBox.Text; } set { m_TextBox.Text = value; } }
        public HorizontalAlignment TextAlign { get { return m_TextBox.TextAlign; } set { m_TextBox.TextAlign = value; } }
        public int TextMaxLength { get { return m_TextBox.MaxLength; } set { m_TextBox.MaxLength = value; } }
        public Color BorderColor { get; set; }
        public NCPaintSupport.BorderWidth BorderWidth { get; set; }
        public bool Focused { get { return m_TextBox.Focused; } }

        /// <summary>The text box control shown for this element.</summary>
        public System.Windows.Forms.TextBox TextBox { get { return m_TextBox; } }

        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseClick;

        private void Place()
        {
            m_TextBox.Bounds = new Rectangle(AbsoluteLocation, Size);
        }

        internal override void Attached()
        {
            Control host = HostControl;
            if (host != null && m_TextBox.Parent != host)
                host.Controls.Add(m_TextBox);
            Place();
        }

        internal override void Detached()
        {
            if (m_TextBox.Parent != null)
                m_TextBox.Parent.Controls.Remove(m_TextBox);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(BorderColor, Math.Max(1, BorderWidth.Left)))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            Place();
        }
    }
}

namespace Siemens.Automation.UI.Controls.WindowlessFramework.ControlElement
{
    /// <summary>The root element: it owns the control that draws its elements and passes mouse and drag events to them.</summary>
    public class HostElement : UIElement
    {
        private readonly HostPanel m_Control;
        private UIElement m_MouseElement;

        public HostElement()
        {
            m_Control = new HostPanel(this);
            SizeChanged += (s, e) => m_Control.AutoScrollMinSize = Size;
        }

        public bool AutoScroll { get { return m_Control.AutoScroll; } set { m_Control.AutoScroll = value; } }

        protected internal override Control HostControl { get { return m_Control; } }

        public void AddToContainer(Control container)
        {
            m_Control.Dock = DockStyle.Fill;
            container.Controls.Add(m_Control);
            foreach (UIElement child in ChildUIElements)
                child.Attached();
        }

        private UIElement At(Point clientPoint)
        {
            Point p = new Point(clientPoint.X - m_Control.AutoScrollPosition.X, clientPoint.Y - m_Control.AutoScrollPosition.Y);
            return HitTest(p);
        }

        private static MouseEventArgs Local(MouseEventArgs e, UIElement element)
        {
            Point origin = element.AbsoluteLocation;
            return new MouseEventArgs(e.Button, e.Clicks, e.X - origin.X, e.Y - origin.Y, e.Delta);
        }

        private class HostPanel : System.Windows.Forms.Panel
        {
            private readonly HostElement m_Host;

            public HostPanel(HostElement host)
            {
                m_Host = host;
                DoubleBuffered = true;
                AllowDrop = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
                foreach (UIElement child in m_Host.ChildUIElements)
                    child.PaintTree(e.Graphics, e.ClipRectangle);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                UIElement element = m_Host.At(e.Location);
                if (element != m_Host.m_MouseElement)
                {
                    m_Host.m_MouseElement = element;
                    element.OnMouseEnter(EventArgs.Empty);
                }
                Cursor = element.Cursor ?? Cursors.Default;
                element.OnMouseMove(Local(e, element));
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                UIElement element = m_Host.At(e.Location);
                element.OnMouseDown(Local(e, element));
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                UIElement element = m_Host.At(e.Location);
                element.OnMouseDoubleClick(Local(e, element));
            }

            private UIElement DropTarget(DragEventArgs e)
            {
                UIElement element = m_Host.At(PointToClient(new Point(e.X, e.Y)));
                while (element != null && !element.AllowDrop && element != m_Host)
                    element = element.Parent;
                return element ?? m_Host;
            }

            protected override void OnDragOver(DragEventArgs e)
            {
                base.OnDragOver(e);
                DropTarget(e).OnDragOver(e);
            }

            protected override void OnDragDrop(DragEventArgs e)
            {
                base.OnDragDrop(e);
                DropTarget(e).OnDragDrop(e);
            }
        }
    }
}

// Stand-in for the host framework's grid (Siemens.Automation.UI.Controls.Grid): a DataGridView whose rows are objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.UI.Controls.Grid
{
    public enum SelectionMode { None, UniRow, MultiRow }

    public class ColumnWidthChangedEventArgs : EventArgs { }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(object[] selectedObjects) { SelectedObjects = selectedObjects; }
        /// <summary>The row objects selected now.</summary>
        public object[] SelectedObjects { get; private set; }
    }

    public delegate void SelectedEventHandler(object sender, SelectEventArgs e);

    public class Grid
    {
        private readonly GridBody m_Body = new GridBody();
        public Grid() { Bodies = new GridBodies(m_Body); }
        public GridBody Body { get { return m_Body; } }
        public GridBodies Bodies { get; private set; }
        public Control BaseControl { get { return m_Body.BaseControl; } }
    }

    public class GridBodies
    {
        private readonly GridBody[] m_Bodies;
        internal GridBodies(params GridBody[] bodies) { m_Bodies = bodies; }
        public int Count { get { return m_Bodies.Length; } }
        public GridBody this[int index] { get { return m_Bodies[index]; } }
    }

    /// <summary>The rows of a grid: one object per row, with one text per column.</summary>
    public class GridBody
    {
        private readonly DataGridView m_View = new DataGridView
        {
            ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = true, AutoGenerateColumns = false
        };
        private readonly List<object> m_Rows = new List<object>();

        public GridBody()
        {
            Columns = new GridColumns(m_View);
            SelectionManager = new SelectionManager(this);
        }

        public Control BaseControl { get { return m_View; } }
        public GridColumns Columns { get; private set; }
        public SelectionManager SelectionManager { get; private set; }
        internal DataGridView View { get { return m_View; } }
        internal IList<object> Rows { get { return m_Rows; } }

        /// <summary>Sets the columns (captions) once and the rows (each object with its cell texts).</summary>
        public void SetRows(string[] captions, IList<KeyValuePair<object, string[]>> rows)
        {
            if (m_View.Columns.Count != captions.Length)
            {
                m_View.Columns.Clear();
                foreach (string caption in captions)
                    m_View.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = caption, SortMode = DataGridViewColumnSortMode.NotSortable });
                Columns.Refresh();
            }
            SelectionManager.Silent(() =>
            {
                m_View.Rows.Clear();
                m_Rows.Clear();
                foreach (KeyValuePair<object, string[]> row in rows)
                {
                    m_Rows.Add(row.Key);
                    m_View.Rows.Add(row.Value.Cast<object>().ToArray());
                }
                m_View.ClearSelection();
            });
        }
    }

    public class GridColumns
    {
        private readonly DataGridView m_View;
        private List<GridColumn> m_Columns = new List<GridColumn>();
        internal GridColumns(DataGridView view) { m_View = view; }
        internal void Refresh() { m_Columns = m_View.Columns.Cast<DataGridViewColumn>().Select(c => new GridColumn(c)).ToList(); }
        public int Count { get { return m_Columns.Count; } }
        public GridColumn this[int index] { get { return m_Columns[index]; } }
    }

    public class GridColumn
    {
        private readonly DataGridViewColumn m_Column;

        internal GridColumn(DataGridViewColumn column)
        {
            m_Column = column;
            column.DataGridView.ColumnWidthChanged += (s, e) =>
            {
                if (e.Column == m_Column && WidthChangedEvent != null)
                    WidthChangedEvent(this, new ColumnWidthChangedEventArgs());
            };
        }

        public int Width { get { return m_Column.Width; } set { m_Column.Width = value; } }
        public event EventHandler<ColumnWidthChangedEventArgs> WidthChangedEvent;
    }

    public class SelectionManager
    {
        private readonly GridBody m_Body;
        private bool m_Silent;
        private SelectionMode m_SelectionMode = SelectionMode.MultiRow;
        private bool m_AllowSelection = true;

        internal SelectionManager(GridBody body)
        {
            m_Body = body;
            body.View.SelectionChanged += (s, e) =>
            {
                if (!m_AllowSelection || m_SelectionMode == SelectionMode.None)
                {
                    Silent(() => body.View.ClearSelection());
                    return;
                }
                if (!m_Silent && Select != null)
                    Select(this, new SelectEventArgs(Selected()));
            };
        }

        public SelectionMode SelectionMode
        {
            get { return m_SelectionMode; }
            set { m_SelectionMode = value; m_Body.View.MultiSelect = value == SelectionMode.MultiRow; }
        }

        public bool AllowSelection { get { return m_AllowSelection; } set { m_AllowSelection = value; } }

        public event SelectedEventHandler Select;

        internal void Silent(Action action)
        {
            bool old = m_Silent;
            m_Silent = true;
            try { action(); }
            finally { m_Silent = old; }
        }

        private object[] Selected()
        {
            return m_Body.View.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => m_Body.Rows[r.Index]).ToArray();
        }

        public void ClearSelection() { m_Body.View.ClearSelection(); }

        /// <summary>Selects the rows of the given objects.</summary>
        public void CreateSelection(string[] properties, object[] rows)
        {
            for (int i = 0; i < m_Body.Rows.Count; i++)
                if (rows.Contains(m_Body.Rows[i]))
                    m_Body.View.Rows[i].Selected = true;
        }
    }
}

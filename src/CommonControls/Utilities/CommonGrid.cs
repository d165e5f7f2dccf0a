/*
 * Builds and refreshes a grid from a DataTable. CreateGrid makes the grid and fills it; UpdateGrid
 * refills the same grid and rewires the selection handler; SelectedRows turns a selection back
 * into row property containers. Each fill builds one new RowBrowsable per row, so GridBrowsables
 * keeps the grid's row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Controls.Grid;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities
{
    /// <summary>
    /// Shows a data table in a grid; each row is a browsable whose properties are the table's columns
    /// </summary>
    public class CommonGrid
    {
        private readonly IWorkingContext m_WorkingContext;
        private readonly bool m_Editable;
        private readonly List<IBrowsable> m_GridBrowsables = new List<IBrowsable>();
        private Grid m_Grid;

        public CommonGrid(IWorkingContext workingContext, bool editable)
        {
            m_WorkingContext = workingContext;
            m_Editable = editable;
        }

        /// <summary>
        /// The browsables of the rows, in row order
        /// </summary>
        public IList<IBrowsable> GridBrowsables
        {
            get { return m_GridBrowsables; }
        }

        public Grid CreateGrid(DataTable data)
        {
            m_Grid = new Grid();
            ((System.Windows.Forms.DataGridView)m_Grid.BaseControl).ReadOnly = !m_Editable;
            Fill(data);
            return m_Grid;
        }

        public void UpdateGrid(DataTable data, SelectedEventHandler selectHandler)
        {
            if (m_Grid == null)
            {
                // Before CreateGrid there is no grid, so an update does nothing and does not
                // subscribe the handler either.
                return;
            }

            Fill(data);
            // Removing before adding keeps a single subscription of this handler however many
            // times the grid is updated.
            m_Grid.Body.SelectionManager.Select -= selectHandler;
            m_Grid.Body.SelectionManager.Select += selectHandler;
        }

        /// <summary>
        /// The property containers of the rows a selection holds
        /// </summary>
        public static IPropertyContainer[] SelectedRows(SelectEventArgs e)
        {
            // Selected objects that aren't IBrowsable are dropped, and rows whose browsable gives
            // no container yield null entries. A null argument gives an empty array.
            return e == null ? new IPropertyContainer[0] : e.SelectedObjects.OfType<IBrowsable>().Select(b => b.GetService(typeof(IPropertyContainer)) as IPropertyContainer).ToArray();
        }

        private void Fill(DataTable data)
        {
            m_GridBrowsables.Clear();
            List<KeyValuePair<object, string[]>> rows = new List<KeyValuePair<object, string[]>>();
            foreach (DataRow row in data.Rows)
            {
                RowBrowsable browsable = new RowBrowsable(row);
                m_GridBrowsables.Add(browsable);
                // Cells are text formatted with the table's locale: with an en-US locale a double
                // 1.5 shows "1.5", and a DBNull cell becomes an empty string.
                rows.Add(new KeyValuePair<object, string[]>(browsable, row.ItemArray.Select(v => Convert.ToString(v, data.Locale)).ToArray()));
            }

            // A column's header is the resource string keyed by its caption, or the caption itself
            // when no resource has that key.
            string[] captions = data.Columns.Cast<DataColumn>().Select(c => Resources.ResourceManager.GetString(c.Caption) ?? c.Caption).ToArray();
            m_Grid.Body.SetRows(captions, rows);
        }

        /// <summary>
        /// A row of the table; its properties are named as the columns
        /// </summary>
        private class RowBrowsable : IBrowsable, IServiceProvider, IPropertyContainer
        {
            private readonly DataRow m_Row;

            public RowBrowsable(DataRow row)
            {
                m_Row = row;
            }

            public IPropertyAdapter this[string name]
            {
                get
                {
                    // An unknown column name gives null rather than an exception.
                    if (!m_Row.Table.Columns.Contains(name))
                    {
                        return null;
                    }

                    DefaultAdapter adapter = new DefaultAdapter { PropertyName = name };
                    // Each read builds a new adapter holding the cell's current text. A null cell
                    // gives null here, while the grid shows it as an empty string.
                    adapter.PropertyValue = m_Row.IsNull(name) ? null : Convert.ToString(m_Row[name], m_Row.Table.Locale);
                    return adapter;
                }
            }

            public IEnumerable<string> Properties
            {
                get { return m_Row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName); }
            }

            public object GetService(Type serviceType)
            {
                // Answers only for types this row implements, so an IPropertyContainer request
                // returns the row itself.
                return serviceType.IsInstanceOfType(this) ? this : null;
            }
        }
    }
}

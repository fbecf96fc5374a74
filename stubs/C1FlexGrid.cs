// Stand-in for ComponentOne's C1FlexGrid grid control, which is not to be had here: a DataGridView with
// only the members this program calls. Rows are counted as the flex grid counts them, fixed rows first.
using System;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : DataGridView
    {
        private RowCollection rows;

        public C1FlexGrid()
        {
            this.AllowUserToAddRows = false;
            this.rows = new RowCollection(this);
        }

        public new RowCollection Rows
        {
            get { return this.rows; }
        }

        /// <summary>
        /// The current row counted with the fixed rows; Fixed - 1 when no data row is current.
        /// </summary>
        public int Row
        {
            get { return this.CurrentCell == null ? this.rows.Fixed - 1 : this.CurrentCell.RowIndex + this.rows.Fixed; }
        }

        /// <summary>
        /// The value in that row (counted with the fixed rows) and column; null when the cell is empty.
        /// </summary>
        public object this[int row, string column]
        {
            get
            {
                object value = base[column, row - this.rows.Fixed].Value;
                return value == DBNull.Value ? null : value;
            }
        }

        public class RowCollection
        {
            private DataGridView grid;

            public RowCollection(DataGridView grid)
            {
                this.grid = grid;
            }

            /// <summary>
            /// The header row.
            /// </summary>
            public int Fixed
            {
                get { return 1; }
            }

            /// <summary>
            /// Data rows and fixed rows. The rows come from DataSource, so the count the designer sets
            /// adds none.
            /// </summary>
            public int Count
            {
                get { return this.grid.Rows.Count + this.Fixed; }
                set { }
            }
        }
    }
}

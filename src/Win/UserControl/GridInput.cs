using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// The input grid: whole rows, several at a time, are selected.
    /// </summary>
    public class GridInput : DataGridView
    {
        private bool bDataFits;

        public GridInput()
        {
            this.AllowUserToAddRows = false;
            this.MultiSelect = true;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            this.bDataFits = false;
        }

        /// <summary>
        /// Commits the edit in progress; false, with a message, when its value does not fit the column.
        /// </summary>
        public bool DataValidity()
        {
            this.bDataFits = true;
            this.EndEdit();
            if (!this.bDataFits)
                MessageWindow.Show("输入的数据与该列的类型不符！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return this.bDataFits;
        }

        /// <summary>
        /// A new table, in no DataSet, holding the rows the user has selected.
        /// </summary>
        public DataTable GridDataSource
        {
            get
            {
                DataTable selected = this.DataSource == null ? new DataTable() : ((DataTable)this.DataSource).Clone();
                foreach (DataGridViewRow row in this.Rows)
                    if (row.Selected)
                        selected.ImportRow(((DataRowView)row.DataBoundItem).Row);
                return selected;
            }
        }
    }
}

using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Server;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// The base of the list forms: a toolbar, a title bar with the query condition and the style's
    /// inputs, and a read-only grid of the last query's result. F1 shows the toolbar's help.
    /// </summary>
    public class FrmList : Form
    {
        protected ToolBar toolBarBase;
        protected ImageList imageListBase;
        protected Panel TitleBar;
        protected C1FlexGrid gridQuery1;
        protected DataSet BrowseRowQueryCondition;

        private string sBrowseQueryConditionColmnsCode;
        /// <summary>
        /// The column whose value on the current row makes BrowseRowQueryCondition.
        /// </summary>
        public string BrowseQueryConditionColmnsCode
        {
            get { return this.sBrowseQueryConditionColmnsCode; }
            set { this.sBrowseQueryConditionColmnsCode = value; }
        }
        private string sInputControlsStylesCode;
        /// <summary>
        /// Setting it lays the style's inputs on the title bar.
        /// </summary>
        public string InputControlsStylesCode
        {
            get { return this.sInputControlsStylesCode; }
            set
            {
                this.sInputControlsStylesCode = value;
                this.TitleBar.Height = InputControls.Build(this.TitleBar, value, 8, 26, true).Count > 0 ? 56 : 26;
            }
        }
        private string sQueryReturnTableName;
        public string QueryReturnTableName
        {
            get { return this.sQueryReturnTableName; }
            set { this.sQueryReturnTableName = value; }
        }
        private string sServerQueryOperationObjectCode;
        public string ServerQueryOperationObjectCode
        {
            get { return this.sServerQueryOperationObjectCode; }
            set { this.sServerQueryOperationObjectCode = value; }
        }
        private DataSet dsQueryCondition;
        public DataSet QueryCondition
        {
            get { return this.dsQueryCondition; }
            set { this.dsQueryCondition = value; }
        }
        private DataTable dtQueryReturnTable;
        /// <summary>
        /// The last query's result.
        /// </summary>
        public DataTable QueryReturnTable
        {
            get { return this.dtQueryReturnTable; }
        }

        public FrmList()
        {
            this.imageListBase = new ImageList();
            this.toolBarBase = new ToolBar();
            this.toolBarBase.ImageList = this.imageListBase;
            this.toolBarBase.TextAlign = ToolBarTextAlign.Right;

            this.TitleBar = new Panel();
            this.TitleBar.Dock = DockStyle.Top;
            Label queryCondition = new Label();
            queryCondition.AutoSize = true;
            queryCondition.Location = new Point(8, 6);
            queryCondition.Name = "QueryCondition";
            this.TitleBar.Controls.Add(queryCondition);

            this.gridQuery1 = new C1FlexGrid();
            this.gridQuery1.Dock = DockStyle.Fill;
            this.gridQuery1.ReadOnly = true;
            this.gridQuery1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.BrowseRowQueryCondition = CommonFunction.NewQueryCondition();

            this.Controls.Add(this.gridQuery1);
            this.Controls.Add(this.TitleBar);
            this.Controls.Add(this.toolBarBase);
            this.KeyPreview = true;
        }

        /// <summary>
        /// Asks the server with the operation code and QueryCondition and shows the answer's table.
        /// </summary>
        protected void QueryOperation()
        {
            this.dtQueryReturnTable = AppServer.Query(this.ServerQueryOperationObjectCode, this.QueryCondition).Tables[this.QueryReturnTableName];
            this.gridQuery1.DataSource = this.dtQueryReturnTable;
        }

        /// <summary>
        /// BrowseRowQueryCondition names the current row by its BrowseQueryConditionColmnsCode value;
        /// it holds no row when no data row is current.
        /// </summary>
        protected void UpdateBrowseRowQueryCondition()
        {
            DataTable dtQueryCondition = this.BrowseRowQueryCondition.Tables["QueryCondition"];
            dtQueryCondition.Rows.Clear();
            if (this.gridQuery1.Rows.Count > this.gridQuery1.Rows.Fixed && this.gridQuery1.Row >= this.gridQuery1.Rows.Fixed)
                dtQueryCondition.Rows.Add(this.BrowseQueryConditionColmnsCode, this.gridQuery1[this.gridQuery1.Row, this.BrowseQueryConditionColmnsCode].ToString());
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string help = "";
                foreach (ToolBarButton button in this.toolBarBase.Buttons)
                    if (button.Visible && button.Style != ToolBarButtonStyle.Separator)
                        help += button.Text + "  " + button.ToolTipText + "\n";
                MessageWindow.Show(help, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            base.OnKeyDown(e);
        }
    }
}

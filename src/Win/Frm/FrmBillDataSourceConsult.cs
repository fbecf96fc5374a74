/*
 * Builds a pick-rows dialog with a top bar for text inputs and five buttons, and a grid filling
 * the rest. 查询 sends the non-blank inputs as Name/Value rows under ServerQueryOperationObjectCode
 * and shows the answer's QueryReturnTableName table. 全选 and 全清 select or clear every grid row, and
 * 取消 closes the dialog without setting SelectData. 确定 has no handler here. Both codes must be set
 * before 查询 is pressed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Server;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// The base of the pop-up dialogs a bill takes rows from: text inputs, 查询 into a grid, 全选,
    /// 全清 and 取消. The subclass handles 确定 and fills SelectData.
    /// </summary>
    public class FrmBillDataSourceConsult : Form
    {
        protected Button QueryButton;
        protected Button AllSelectButton;
        protected Button AllClearButton;
        protected Button OkButton;
        protected Button CancelOperationButton;
        private Panel InputBar;
        private GridInput gridInput1;
        private List<TextBox> inputs = new List<TextBox>();

        private string sInputTextStylesCode;
        /// <summary>
        /// Setting it lays the style's text inputs on the dialog.
        /// </summary>
        public string InputTextStylesCode
        {
            get { return this.sInputTextStylesCode; }
            // InputBar exists once the constructor has run, so this can be set any time
            // afterwards. The returned inputs are the ones 查询 reads.
            set
            {
                this.sInputTextStylesCode = value;
                this.inputs = InputControls.Build(this.InputBar, value, 8, 8, true);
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
        /// <summary>
        /// The Name of the dialog's grid.
        /// </summary>
        public string GridName
        {
            get { return this.gridInput1.Name; }
        }
        private DataSet dsSelectData;
        /// <summary>
        /// The rows taken; null while none are.
        /// </summary>
        public DataSet SelectData
        {
            get { return this.dsSelectData; }
            set { this.dsSelectData = value; }
        }

        /// <summary>
        /// The grid is added before the bar, so the bar docks first and takes the top 72 pixels.
        /// Fill then gets only the rest; added the other way, the grid would lie under the bar.
        /// </summary>
        public FrmBillDataSourceConsult()
        {
            this.InputBar = new Panel();
            this.InputBar.Dock = DockStyle.Top;
            this.InputBar.Height = 72;
            this.QueryButton = this.AddButton("查询", 0);
            this.AllSelectButton = this.AddButton("全选", 1);
            this.AllClearButton = this.AddButton("全清", 2);
            this.OkButton = this.AddButton("确定", 3);
            this.CancelOperationButton = this.AddButton("取消", 4);
            this.gridInput1 = new GridInput();
            this.gridInput1.Dock = DockStyle.Fill;
            this.gridInput1.Name = "gridInput1";
            this.Controls.Add(this.gridInput1);
            this.Controls.Add(this.InputBar);

            this.QueryButton.Click += new EventHandler(this.QueryButton_Click);
            this.AllSelectButton.Click += delegate { this.gridInput1.SelectAll(); };
            this.AllClearButton.Click += delegate { this.gridInput1.ClearSelection(); };
            this.CancelOperationButton.Click += delegate { this.Close(); };
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "参考查询";
        }

        /// <summary>
        /// Buttons sit in one row at y 40, 84 pixels apart. Places 0 to 4 give x 8, 92, 176, 260
        /// and 344, which leaves y 8 free for the inputs.
        /// </summary>
        private Button AddButton(string text, int place)
        {
            Button button = new Button();
            button.Location = new Point(8 + place * 84, 40);
            button.Text = text;
            this.InputBar.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Searches the whole dialog, nested controls included, and returns the first match or
        /// null.
        /// </summary>
        public Control FindControl(string name)
        {
            return CommonFunction.FindControl(this, name);
        }

        /// <summary>
        /// Each query replaces the grid's rows, so a selection made before it is lost.
        /// </summary>
        private void QueryButton_Click(object sender, EventArgs e)
        {
            this.gridInput1.DataSource = AppServer.Query(this.ServerQueryOperationObjectCode, InputControls.Condition(this.inputs)).Tables[this.QueryReturnTableName];
        }
    }
}

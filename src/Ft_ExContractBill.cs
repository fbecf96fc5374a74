/*
 * Shows one contract as header inputs over a grid of lines, either read-only or as a new contract
 * to save. On load the header inputs come from the Ft_ExContractBill style and the lines from the
 * server query named by QueryCondition. Browse and copy fill the header from the matching
 * QueryData row. In edit mode 参考报价 merges quote rows picked in a dialog into the lines, and 保存
 * checks both, sends them to the server and adds the returned header row to QueryData. The four
 * properties must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Server;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft
{
    /// <summary>
    /// The contract bill: its header and its lines. Browse (OperationState 2) shows a contract
    /// read-only. New and copy (OperationState 0) take lines from quotes and save a new contract.
    /// </summary>
    public class Ft_ExContractBill : Form
    {
        private System.Windows.Forms.Panel HeaderBar;
        private System.Windows.Forms.Button ReferButton;
        private System.Windows.Forms.Button SaveButton;
        private GridInput gridLines;
        private List<TextBox> headerInputs;
        private DataTable dtLines;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only 0 makes the form editable. 2 fills the header, and other values leave it at its
        /// defaults; both of these are read-only.
        /// </summary>
        private int iOperationState;
        /// <summary>
        /// 0 new (or copy), 2 browse.
        /// </summary>
        public int OperationState
        {
            get { return this.iOperationState; }
            set { this.iOperationState = value; }
        }
        /// <summary>
        /// With OperationState 0, Copy fills the header from a listed contract and keeps its
        /// queried lines, so saving stores them again under a new ContractMainID.
        /// </summary>
        private bool bCopy;
        public bool Copy
        {
            get { return this.bCopy; }
            set { this.bCopy = value; }
        }
        private DataSet dsQueryCondition;
        /// <summary>
        /// Names the list's row that the bill shows.
        /// </summary>
        public DataSet QueryCondition
        {
            get { return this.dsQueryCondition; }
            set { this.dsQueryCondition = value; }
        }
        private DataTable dtQueryData;
        /// <summary>
        /// The list's query result; null when no query has run.
        /// </summary>
        public DataTable QueryData
        {
            get { return this.dtQueryData; }
            set { this.dtQueryData = value; }
        }

        public Ft_ExContractBill()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.HeaderBar = new System.Windows.Forms.Panel();
            this.ReferButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.gridLines = new ZENLEREX.Win.UserControl.GridInput();
            this.HeaderBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeaderBar
            // 
            this.HeaderBar.Controls.Add(this.ReferButton);
            this.HeaderBar.Controls.Add(this.SaveButton);
            this.HeaderBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderBar.Name = "HeaderBar";
            this.HeaderBar.Size = new System.Drawing.Size(680, 72);
            // 
            // ReferButton
            // 
            this.ReferButton.Location = new System.Drawing.Point(8, 40);
            this.ReferButton.Name = "ReferButton";
            this.ReferButton.Text = "参考报价";
            this.ReferButton.Click += new System.EventHandler(this.ReferButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(92, 40);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // gridLines
            // 
            this.gridLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLines.Name = "gridLines";
            // 
            // Ft_ExContractBill
            // 
            this.ClientSize = new System.Drawing.Size(680, 360);
            this.Controls.Add(this.gridLines);
            this.Controls.Add(this.HeaderBar);
            this.Name = "Ft_ExContractBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "销售合同";
            this.Load += new System.EventHandler(this.Ft_ExContractBill_Load);
            this.HeaderBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void Ft_ExContractBill_Load(object sender, System.EventArgs e)
        {
            this.headerInputs = InputControls.Build(this.HeaderBar, "Ft_ExContractBill", 8, 8, true);
            this.dtLines = AppServer.Query("Ft_ExContractBill_LineQuery", this.dsQueryCondition).Tables["ReturnTable"];

            // Only the first condition row is read. Each QueryData row whose named column matches
            // it as text overwrites the header, so with several matches the last one shows. Dates
            // show as yyyy-MM-dd, without their time.
            if (this.iOperationState == 2 || this.bCopy)
            {
                // The header is the list's row that the condition names.
                DataRow condition = this.dsQueryCondition.Tables["QueryCondition"].Rows[0];
                CommonProcess commonProcess = new CommonProcess();
                foreach (DataRow row in this.dtQueryData.Rows)
                    if (row[condition["Name"].ToString()].ToString() == condition["Value"].ToString())
                        foreach (TextBox input in this.headerInputs)
                            commonProcess.BrowseRowData(this.HeaderBar, input.Name, row[input.Name] is DateTime ? ((DateTime)row[input.Name]).ToString("yyyy-MM-dd") : row[input.Name].ToString());
            }
            else
                this.dtLines = this.dtLines.Clone();
            // For a new bill, dtLines was cloned above, so the grid gets the line columns with no
            // rows.
            this.gridLines.DataSource = this.dtLines;

            // Browse is read-only; new and copy take quotes and save.
            bool edit = this.iOperationState == 0;
            this.ReferButton.Visible = edit;
            this.SaveButton.Visible = edit;
            this.gridLines.ReadOnly = !edit;
            foreach (TextBox input in this.headerInputs)
                input.ReadOnly = !edit;
        }

        /// <summary>
        /// The dialog is disposed here because a form shown with ShowDialog is not disposed when it
        /// closes. Picked rows are added to dtLines, or overwrite rows with the same primary key if
        /// the table has one, since preserveChanges is false.
        /// </summary>
        private void ReferButton_Click(object sender, System.EventArgs e)
        {
            Ft_ExContractBillReferExQuoteDsc referQuote = new Ft_ExContractBillReferExQuoteDsc();
            referQuote.ShowDialog();
            // The quote entries become lines; their columns that lines lack, such as CusName, are left.
            if (referQuote.SelectData != null)
                this.dtLines.Merge(referQuote.SelectData.Tables[0], false, MissingSchemaAction.Ignore);
            referQuote.Dispose();
        }

        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            // Check stops at the first header value that does not fit its Type. DataValidity
            // commits the cell being edited, so that value is saved too.
            if (!InputControls.Check(this.headerInputs) || !this.gridLines.DataValidity())
                return;

            // The header goes as Name/Value rows; the server gives the contract its ContractMainID.
            DataSet saved = AppServer.SaveBill(InputControls.Condition(this.headerInputs), this.dtLines);
            // QueryData is null when the list has not queried. Otherwise the new header row is
            // appended, so the list's table holds it without a new query.
            if (this.dtQueryData != null)
                this.dtQueryData.ImportRow(saved.Tables["ReturnTable"].Rows[0]);
            this.Close();
        }
    }
}

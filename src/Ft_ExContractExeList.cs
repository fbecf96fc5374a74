/*
 * Shows the execution records of one sales contract. The caller sets ConditionCode, ConditionName,
 * CusName and ContractCode before showing the form. On load, CusName and ContractCode are written
 * into two named input controls, and the code/name pair becomes a single-row query condition that
 * the base FrmList query runs against the server query object set in InitializeComponent. The
 * toolbar only reacts to help and exit, because the query and refresh buttons are hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.UserControl;


namespace ZENLEREX.Client.Ft
{
    public class Ft_ExContractExeList : FrmList
    {
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton QueryButton;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Column name used as the Name of the query condition row; Ft_ExContractList sets it to
        /// ContractMainID.
        /// </summary>
        private string sConditionCode;
        public string ConditionCode
        {
            get { return this.sConditionCode; }
            set { this.sConditionCode = value; }
        }
        /// <summary>
        /// Value matched against that column, such as the selected contract's ContractMainID.
        /// </summary>
        private string sConditionName;
        public string ConditionName
        {
            get { return this.sConditionName; }
            set { this.sConditionName = value; }
        }

        private string sCusName;

        public string CusName
        {
            get { return this.sCusName; }
            set { this.sCusName = value; }
        }
        private string sContractCode;

        public string ContractCode
        {
            get { return this.sContractCode; }
            set { this.sContractCode = value; }
        }

        private string sLabTitle;

        public string LabTitle
        {
            get { return this.sLabTitle; }
            set { this.sLabTitle = value; }
        }
        
        public Ft_ExContractExeList()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

        }

        #region Windows 窗体设计器生成的代码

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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_ExContractExeList));
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Size = new System.Drawing.Size(592, 233);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(592, 48);
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Visible = false;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton4.Visible = false;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "录入查询条件";
            this.QueryButton.Visible = false;
            // 
            // Ft_ExContractExeList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ContractMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Ft_ExContractList_ExeCuteThing";
            this.Name = "Ft_ExContractExeList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_ExContractExeList_Query";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Ft_ExContractExeList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
        #endregion

        /// <summary>
        /// Builds a QueryCondition table with Name and Value columns and one row, for example Name
        /// ContractMainID and Value 1024. It wraps the table in a DataSet, hands it to the base
        /// QueryCondition property and runs the query.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            System.Data.DataSet queryCondition = new System.Data.DataSet();
            System.Data.DataTable dtQueryCondition = new System.Data.DataTable("QueryCondition");
            dtQueryCondition.Columns.Add("Name");
            dtQueryCondition.Columns.Add("Value");
            System.Data.DataRow drQueryCondition = dtQueryCondition.NewRow();
            drQueryCondition["Name"] = this.sConditionCode;
            drQueryCondition["Value"] = this.sConditionName;
            dtQueryCondition.Rows.Add(drQueryCondition);

            queryCondition.Tables.Add(dtQueryCondition);
            QueryCondition = queryCondition;

            if (QueryCondition != null)
                this.QueryOperation();
        }

        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separators and buttons without a Tag are ignored.
            if (e.Button.Tag == null)
                return;

            switch (e.Button.Tag.ToString())
            {
                case "SysHelpButton":
                    SendKeys.Send("{F1}");//帮助弹出
                    break;
                case "ExitButton":
                    this.Close();
                    break;
            }
        }

        private void Ft_ExContractExeList_Load(object sender, System.EventArgs e)
        {
            // Fills the customer and contract number controls before the query so the header shows
            // which contract the records belong to.
            CommonFunction.FindControl(this,"CusName").Text = this.sCusName;
            CommonFunction.FindControl(this,"ConsignCode").Text = this.sContractCode;

            // Runs the query at once, so the list is filled when the form appears, without any
            // user input.
            QueryButtonOperation(false);
        }
	}
}

/*
 * Lists sales contracts and routes toolbar clicks, grid double-clicks and keyboard shortcuts to
 * add, copy, browse, query, refresh and job actions. Add and copy first pass through
 * SecurityOperation, which checks the Ft_ExContractBill_Edit right. Add, copy and browse each call
 * the base UpdateBrowseRowQueryCondition first, then open Ft_ExContractBill with that condition
 * and the whole result table. Querying goes through the Ft_ExContractQc dialog, and the job action
 * opens Ft_ExContractExeList for the selected contract.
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
    public class Ft_ExContractList : FrmList
    {
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ZyButton;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Ft_ExContractList()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_ExContractList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ZyButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.DoubleClick += new EventHandler(gridBaseSetQuery_DoubleClick);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton5,
            this.QueryButton,
            this.ZyButton,
            this.RefreshButton,
            this.toolBarButton2,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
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
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // ZyButton
            // 
            this.ZyButton.ImageIndex = 4;
            this.ZyButton.Tag = "ZyButton";
            this.ZyButton.Text = "作业";
            // 
            // Ft_ExContractList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ContractMainID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Ft_ExContractList";
            this.Name = "Ft_ExContractList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_ExContract_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Ft_ExContractList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
        #endregion

        /// <summary>
        /// Opens a contract bill in OperationState 0 with no row check, since a new bill needs no
        /// selected contract; the browse condition and result table are still passed along.
        /// </summary>
        private void AddRowOperation()
        {

            base.UpdateBrowseRowQueryCondition();

            Ft_ExContractBill frmContractBill = new Ft_ExContractBill();
            frmContractBill.QueryCondition = BrowseRowQueryCondition;
            frmContractBill.QueryData = QueryReturnTable;
            frmContractBill.OperationState = 0;

            // Inside an MDI parent the bill opens as a non-modal child and is left open; otherwise
            // it is shown modally and disposed once it closes.
            if (MdiParent != null)
            {
                frmContractBill.MdiParent = MdiParent;
                frmContractBill.Show();
            }
            else
            {
                frmContractBill.ShowDialog();
                frmContractBill.Dispose();
            }
        }

        /// <summary>
        /// OperationState 2 with Copy false browses the selected contract; OperationState 0 with
        /// Copy true starts a new bill copied from it.
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // Returns when the grid holds only fixed header rows or the cursor sits on the last
            // fixed row; with one fixed row, Rows.Count 1 or Row 0 means no contract is selected.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                return;
            // A null or "0" ContractMainID marks a row with no stored contract, so nothing is
            // opened.
            if (gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode].ToString().Trim() == "0")
                return;

            base.UpdateBrowseRowQueryCondition();

            Ft_ExContractBill frmContractBill = new Ft_ExContractBill();
            frmContractBill.Copy = Copy;
            frmContractBill.QueryCondition = BrowseRowQueryCondition;
            frmContractBill.OperationState = OperationState;
            frmContractBill.QueryData = QueryReturnTable;

            if (MdiParent != null)
            {
                frmContractBill.MdiParent = MdiParent;
                frmContractBill.Show();
            }
            else
            {
                frmContractBill.ShowDialog();
                frmContractBill.Dispose();
            }
        }

        /// <summary>
        /// With bShowDialog true, the condition dialog is shown and its result replaces
        /// QueryCondition. With false, as for refresh, the existing condition is rerun, which does
        /// nothing before the first query.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                Ft_ExContractQc frmContractQc = new Ft_ExContractQc();
                frmContractQc.ShowDialog();
                // A null condition from the dialog leaves the current list and condition
                // untouched.
                if (frmContractQc.QueryCondition != null)
                {
                    QueryCondition = frmContractQc.QueryCondition;
                    CommonProcess commonProcess = new CommonProcess();
                    // Passes the dialog's TitleCondition text to the title bar under the
                    // QueryCondition name.
                    commonProcess.BrowseRowData(TitleBar, "QueryCondition", frmContractQc.TitleCondition);

                    if (QueryCondition != null)
                        this.QueryOperation();
                }
                frmContractQc.Dispose();
            }
            else
            {
                if (QueryCondition != null)
                    this.QueryOperation();
            }
        }

        private void ZyButtonOperation()
        {
            // Needs a selected data row; the chosen row's ContractMainID becomes the execution
            // list's condition value.
            if (gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                return;

            Ft_ExContractExeList frmContractExeList = new Ft_ExContractExeList();
            frmContractExeList.ConditionCode = "ContractMainID";
            // Convert.ToString turns a null cell into an empty string and Trim drops padding, so
            // the values passed are never null.
            frmContractExeList.ConditionName = Convert.ToString(gridQuery1[gridQuery1.Row, "ContractMainID"]).Trim();
            frmContractExeList.ContractCode = Convert.ToString(gridQuery1[gridQuery1.Row, "ContractNo"]).Trim();
            frmContractExeList.CusName = Convert.ToString(gridQuery1[gridQuery1.Row, "CusName"]).Trim();

            frmContractExeList.ShowDialog();
            frmContractExeList.Dispose();
        }

        private void gridBaseSetQuery_DoubleClick(object sender, EventArgs e)
        {
            this.BrowseRowOperation(2, false);
        }
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag == null)
                return;

            // Permission is checked before dispatch, so a denied add or copy does nothing.
            if (!this.SecurityOperation(sender, e.Button.Tag.ToString()))
                return;

            switch (e.Button.Tag.ToString())
            {
                case "CopyButton":
                    BrowseRowOperation(0, true);
                    break;
                case "AddButton":
                    AddRowOperation();
                    break;
                case "BrowseButton":
                    BrowseRowOperation(2, false);
                    break;
                case "RefreshButton":
                    QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    SendKeys.Send("{F1}");//帮助弹出
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
                case "ZyButton":
                    ZyButtonOperation();
                    break;
            }
        }

        private void Ft_ExContractList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Shortcuts bypass the toolbar handler, so each one checks its button's Enabled
                // state and, for add and copy, repeats the permission check itself.
                case Keys.F5://新增
                    if (this.AddButton.Enabled)
                    {
                        if (!this.SecurityOperation(sender, this.AddButton.Tag.ToString()))
                            return;

                        this.AddRowOperation();
                    }
                    break;
                case Keys.F://查询
                    // True whenever Control is among the held modifiers, so Ctrl+Shift+F also
                    // matches.
                    if ((ModifierKeys | Keys.Control) == ModifierKeys)
                    {
                        if (this.BrowseButton.Enabled == true)
                            this.QueryButtonOperation(true);
                    }
                    break;
                case Keys.C://复制
                    if ((ModifierKeys | Keys.Control) == ModifierKeys)
                    {
                        if (this.CopyButton.Enabled)
                        {
                            if (!this.SecurityOperation(sender, this.CopyButton.Tag.ToString()))
                                return;

                            this.BrowseRowOperation(0, true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only CopyButton and AddButton need the Ft_ExContractBill_Edit right; an empty key or any
        /// other tag is allowed without a check.
        /// </summary>
        private bool SecurityOperation(object sender, string KeyString)
        {
            if (KeyString == "")
                return true;

            string SecurityCode = "Ft_ExContractBill_Edit";

            switch (KeyString)
            {
                case "CopyButton":
                    return CommonFunction.Security(SecurityCode);
                case "AddButton":
                    return CommonFunction.Security(SecurityCode);
                default:
                    return true;
            }
        }
	}
}

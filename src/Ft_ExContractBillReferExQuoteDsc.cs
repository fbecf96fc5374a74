/*
 * Lets the user pick quote entries for a sales contract. The base consult form runs the server
 * query named by ServerQueryOperationObjectCode and fills a grid, and the OK handler passes the
 * grid's table back to the caller through SelectData before closing.
 */
using System;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft
{
    /// <summary>
    /// 销售合同参考服务合同报价弹出式报价单查询
    /// </summary>
    public class Ft_ExContractBillReferExQuoteDsc : ZENLEREX.Win.Frm.FrmBillDataSourceConsult
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Ft_ExContractBillReferExQuoteDsc()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AllSelectButton.Name = "AllSelectButton";

            this.AllClearButton.Name = "AllClearButton";

            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);

            this.CancelOperationButton.Name = "CancelOperationButton";

            this.QueryButton.Name = "QueryButton";
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 325);
            this.InputTextStylesCode = "Ft_ExContractBillReferExQuoteDsc";
            this.Name = "Ft_ExContractBillReferExQuoteDsc";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_ExContract_QuoteQuery";
            this.ResumeLayout(false);

        }
        #endregion

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Stops without closing when the grid's own validation fails, so invalid rows never
            // reach the caller.
            if (!((GridInput)FindControl(this.GridName)).DataValidity())
                return;

            System.Data.DataTable dt = ((GridInput)FindControl(this.GridName)).GridDataSource;
            if (dt.Rows.Count == 0)
                MessageWindow.Show("请选定一条报价单分录！", StaticVariable.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            else
            {
                // The grid's table goes into a new DataSet so the caller can read the result from
                // SelectData after the form closes; an empty grid keeps the form open with an
                // error instead.
                SelectData = new System.Data.DataSet();
                SelectData.Tables.Add(dt);
                Close();
            }
        }
    }
}

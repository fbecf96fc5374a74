/*
 * Collects contract query conditions for Ft_ExContractList. The default button restores the inputs
 * through the base class, and OK closes the dialog only once the base class has built a query
 * condition from them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft
{
    public class Ft_ExContractQc : FrmQueryConditionInput
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Ft_ExContractQc()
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
            this.SuspendLayout();
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);

            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);

            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 229);
            this.InputControlsStylesCode = "Ft_ExContractQc";
            this.Name = "Ft_ExContractQc";
            this.StateExplain = false;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Hands the reset of the input controls to the base InputControlResume.
        /// </summary>
        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            base.InputControlResume();
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // A false result from CreateQueryConditionString keeps the dialog open so the user can
            // correct the inputs.
            if (base.CreateQueryConditionString() == true)
                this.Close();
        }
	}
}

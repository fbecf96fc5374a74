using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// The base of the query-condition dialogs: the style's inputs, 默认 and 确定. The subclass wires
    /// the buttons to InputControlResume and CreateQueryConditionString.
    /// </summary>
    public class FrmQueryConditionInput : Form
    {
        protected Button DefaultButton;
        protected Button OkButton;
        private List<TextBox> inputs = new List<TextBox>();

        private string sInputControlsStylesCode;
        /// <summary>
        /// Setting it lays the style's inputs on the dialog.
        /// </summary>
        public string InputControlsStylesCode
        {
            get { return this.sInputControlsStylesCode; }
            set
            {
                this.sInputControlsStylesCode = value;
                this.inputs = InputControls.Build(this, value, 16, 16, false);
            }
        }
        private bool bStateExplain;
        public bool StateExplain
        {
            get { return this.bStateExplain; }
            set { this.bStateExplain = value; }
        }
        private DataSet dsQueryCondition;
        /// <summary>
        /// Null until 确定 has built a condition.
        /// </summary>
        public DataSet QueryCondition
        {
            get { return this.dsQueryCondition; }
        }
        private string sTitleCondition;
        /// <summary>
        /// Caption:value of each condition, for the list's title bar.
        /// </summary>
        public string TitleCondition
        {
            get { return this.sTitleCondition; }
        }

        public FrmQueryConditionInput()
        {
            // The buttons stand at the bottom right, whatever size the subclass gives the dialog.
            FlowLayoutPanel buttonBar = new FlowLayoutPanel();
            buttonBar.Dock = DockStyle.Bottom;
            buttonBar.FlowDirection = FlowDirection.RightToLeft;
            buttonBar.Height = 36;
            this.OkButton = new Button();
            this.OkButton.Text = "确定";
            this.DefaultButton = new Button();
            this.DefaultButton.Text = "默认";
            buttonBar.Controls.Add(this.OkButton);
            buttonBar.Controls.Add(this.DefaultButton);
            this.Controls.Add(buttonBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "查询条件";
        }

        /// <summary>
        /// False, with a message, when a value does not fit its Type; else QueryCondition gets one row
        /// per non-blank input, and true.
        /// </summary>
        protected bool CreateQueryConditionString()
        {
            if (!InputControls.Check(this.inputs))
                return false;

            this.dsQueryCondition = InputControls.Condition(this.inputs);
            List<string> titles = new List<string>();
            foreach (TextBox input in this.inputs)
                if (input.Text.Trim() != "")
                    titles.Add(((DataRow)input.Tag)["Caption"] + ":" + input.Text.Trim());
            this.sTitleCondition = string.Join("  ", titles.ToArray());
            return true;
        }

        /// <summary>
        /// Every input back to its default.
        /// </summary>
        protected void InputControlResume()
        {
            foreach (TextBox input in this.inputs)
                input.Text = ((DataRow)input.Tag)["Default"].ToString();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// The labelled inputs of an input-control style in Styles.xml. Each input is a TextBox named after
    /// its row, with the row (Name, Caption, Type, Default) in its Tag.
    /// </summary>
    public class InputControls
    {
        private static DataTable styles;

        /// <summary>
        /// Lays the style's inputs onto container from left, top: across or down.
        /// </summary>
        public static List<TextBox> Build(Control container, string stylesCode, int left, int top, bool across)
        {
            if (styles == null)
            {
                DataSet dsStyles = new DataSet();
                dsStyles.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles.xml"));
                styles = dsStyles.Tables["Style"];
            }

            List<TextBox> inputs = new List<TextBox>();
            foreach (DataRow style in styles.Rows)
            {
                if (style["StylesCode"].ToString() != stylesCode)
                    continue;

                Label caption = new Label();
                caption.AutoSize = true;
                caption.Location = new Point(left, top + 4);
                caption.Text = style["Caption"].ToString();
                TextBox input = new TextBox();
                input.Location = new Point(left + 64, top);
                input.Name = style["Name"].ToString();
                input.Tag = style;
                input.Text = style["Default"].ToString();
                input.Width = 140;
                container.Controls.Add(caption);
                container.Controls.Add(input);
                inputs.Add(input);

                if (across)
                    left += 220;
                else
                    top += 30;
            }
            return inputs;
        }

        /// <summary>
        /// A non-blank value that does not fit its Type gets an error message and false.
        /// </summary>
        public static bool Check(List<TextBox> inputs)
        {
            foreach (TextBox input in inputs)
            {
                DataRow style = (DataRow)input.Tag;
                try
                {
                    if (input.Text.Trim() != "")
                        Convert.ChangeType(input.Text.Trim(), Type.GetType("System." + style["Type"]));
                }
                catch (FormatException)
                {
                    MessageWindow.Show(style["Caption"] + "的值“" + input.Text + "”无效！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    input.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The query condition of the inputs: one Name/Value row per non-blank input.
        /// </summary>
        public static DataSet Condition(List<TextBox> inputs)
        {
            DataSet queryCondition = CommonFunction.NewQueryCondition();
            foreach (TextBox input in inputs)
                if (input.Text.Trim() != "")
                    queryCondition.Tables["QueryCondition"].Rows.Add(input.Name, input.Text.Trim());
            return queryCondition;
        }
    }
}

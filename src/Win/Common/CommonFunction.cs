using System.Data;
using System.Windows.Forms;
using ZENLEREX.Server;

namespace ZENLEREX.Win.Common
{
    public class CommonFunction
    {
        /// <summary>
        /// The control of that Name anywhere inside parent, or null.
        /// </summary>
        public static Control FindControl(Control parent, string name)
        {
            Control[] found = parent.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A query condition with no row yet: table QueryCondition, one Name/Value row per condition.
        /// </summary>
        public static DataSet NewQueryCondition()
        {
            DataSet queryCondition = new DataSet();
            DataTable dtQueryCondition = queryCondition.Tables.Add("QueryCondition");
            dtQueryCondition.Columns.Add("Name");
            dtQueryCondition.Columns.Add("Value");
            return queryCondition;
        }

        /// <summary>
        /// Asks the server whether the signed-in user holds right code. If not, a message says so and
        /// the answer is false.
        /// </summary>
        public static bool Security(string code)
        {
            DataSet queryCondition = NewQueryCondition();
            queryCondition.Tables["QueryCondition"].Rows.Add("UserCode", StaticVariable.UserCode);
            queryCondition.Tables["QueryCondition"].Rows.Add("RightCode", code);
            if (AppServer.Query("UserRight_Query", queryCondition).Tables["ReturnTable"].Rows.Count > 0)
                return true;

            MessageWindow.Show("您没有此项操作的权限！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}

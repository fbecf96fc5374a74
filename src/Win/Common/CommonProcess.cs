using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    public class CommonProcess
    {
        /// <summary>
        /// Sets the Text of the control of that name inside container.
        /// </summary>
        public void BrowseRowData(Control container, string name, string value)
        {
            CommonFunction.FindControl(container, name).Text = value;
        }
    }
}

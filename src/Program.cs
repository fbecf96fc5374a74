using System;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ft
{
    static class Program
    {
        /// <summary>
        /// Starts the contract list for the user named on the command line, which stands in for the
        /// sign-in.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            StaticVariable.UserCode = args.Length > 0 ? args[0] : "";
            Application.Run(new Ft_ExContractList());
        }
    }
}

/*
 * Tests the contract list on its own: starting it from the command line, its query dialog,
 * refresh, the execution list it opens, rights checks and its F1 help. Each test opens a list for
 * a user, mostly through Ui.Query, which fills the query dialog and presses OK; results are then
 * read from QueryReturnTable or from the windows the toolbar opens.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Ft.Tests
{
    public class ContractListTests : IDisposable
    {
        public void Dispose()
        {
            Ui.CloseAll();
        }

        private static string[] Column(DataTable table, string column)
        {
            // ToString turns an empty cell into "", so a row with no value still takes a place in
            // the array.
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void StartOpensTheListForTheUserOnTheCommandLine()
        {
            Form opened = null;
            Ui.OnNextForm(form => opened = form);
            // Runs the program's entry point with the user code as its only argument; the timer
            // catches the first form that appears.
            typeof(Ft_ExContractList).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "admin" } });

            Assert.IsType<Ft_ExContractList>(opened);
            Assert.Equal("admin", StaticVariable.UserCode);
        }

        [Fact]
        public void QueryFillsTheListAndTheTitleBarShowsTheCondition()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Query(list, "CusName", "华东机械厂");

            Assert.Equal(new[] { "HT2026001", "HT2026003" }, Column(list.QueryReturnTable, "ContractNo"));
            // The label names the condition by its field caption and value.
            Assert.Equal("客户名称:华东机械厂", Ui.Find<Label>(list, "QueryCondition").Text);
        }

        [Fact]
        public void BadDateIsRefusedAndDefaultResetsTheInputs()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            string message = null, afterDefault = null;
            bool stayed = false;
            Ui.OnNextForm(qc =>
            {
                Ui.Find<TextBox>(qc, "SignDate").Text = "2026-13-45";
                Ui.OnNextForm(box => message = Ui.MessageText(box));
                // The invalid date must be refused with a message that names the sign-date field,
                // and the dialog must stay open.
                Ui.Find<Button>(qc, "OkButton").PerformClick();
                stayed = qc.Visible;
                Ui.Find<Button>(qc, "DefaultButton").PerformClick();
                afterDefault = Ui.Find<TextBox>(qc, "SignDate").Text;
            });
            // Ui.OnNextForm closes the dialog after the callback, so no query ever runs and the
            // table stays null.
            Ui.Click(list, "QueryButton");

            Assert.Contains("签订日期", message);
            Assert.True(stayed);
            Assert.Equal("", afterDefault);
            Assert.Null(list.QueryReturnTable);
        }

        [Fact]
        public void RefreshRunsTheLastConditionAgain()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Click(list, "RefreshButton");
            // Refresh with no earlier query does nothing.
            Assert.Null(list.QueryReturnTable);

            Ui.Query(list, "SignDate", "2026-9-20");
            DataTable first = list.QueryReturnTable;
            Ui.Click(list, "RefreshButton");

            // A new table shows that the query ran again rather than reusing the first result.
            Assert.NotSame(first, list.QueryReturnTable);
            Assert.Equal(new[] { "HT2026003" }, Column(list.QueryReturnTable, "ContractNo"));
        }

        [Fact]
        public void ExecutionListShowsTheCurrentContractsRecords()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Query(list, "ContractNo", "HT2026001");
            string[] records = null;
            string customer = null, contract = null, help = null;
            Ui.OnNextForm(exe =>
            {
                records = Column(((Ft_ExContractExeList)exe).QueryReturnTable, "ExeThing");
                customer = Ui.Find<TextBox>(exe, "CusName").Text;
                contract = Ui.Find<TextBox>(exe, "ConsignCode").Text;
                Ui.OnNextForm(box => help = Ui.MessageText(box));
                // The help box opens from inside the execution list's modal loop, so its callback
                // is registered there.
                Ui.Press(exe, Keys.F1);
            });
            Ui.Click(list, "ZyButton");

            Assert.Equal(new[] { "首批发货", "收到首笔货款" }, records);
            Assert.Equal("华东机械厂", customer);
            Assert.Equal("HT2026001", contract);
            // The hidden 查询 and 刷新 are left out of the help.
            Assert.Equal("帮助  系统帮助信息(F1)\n退出  \n", help);
        }

        [Fact]
        public void UserWithoutTheRightCannotAddOrCopy()
        {
            Ft_ExContractList list = Ui.OpenList("guest");
            // Querying first gives the list a current row, so the refusal below comes from the
            // missing right and not from the row guard.
            Ui.Query(list, null, null);
            foreach (string button in new[] { "AddButton", "CopyButton" })
            {
                string message = null;
                Ui.OnNextForm(box => message = Ui.MessageText(box));
                Ui.Click(list, button);

                Assert.Equal("您没有此项操作的权限！", message);
                Assert.Null(Ui.Bill(list));
            }
        }

        [Fact]
        public void RowGuardOpensNothingBeforeAnyQuery()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            // With no query there is no current row, so none of the three buttons may leave a new
            // form open.
            int open = Application.OpenForms.Count;
            foreach (string button in new[] { "BrowseButton", "CopyButton", "ZyButton" })
                Ui.Click(list, button);

            Assert.Equal(open, Application.OpenForms.Count);
        }

        [Fact]
        public void HelpListsTheButtonsAndExitCloses()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            string help = null;
            Ui.OnNextForm(box => help = Ui.MessageText(box));
            Ui.Press(list, Keys.F1);
            Assert.Contains("新增  新增一张单据(F5)", help);

            Ui.Click(list, "ExitButton");
            // Exit closes and disposes the list.
            Assert.True(list.IsDisposed);
        }
    }
}

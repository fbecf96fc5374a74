/*
 * Drives the contract bill through the list form, which every test opens fresh with a user, then
 * works with toolbar buttons, keys and modal dialogs. The callback for a modal window is always
 * registered with Ui.OnNextForm before the click that opens it, because that click does not return
 * until the window closes; the callback then runs inside the window's own message loop. After a
 * dialog closes, each test reads the bill's line table from its "gridLines" grid to see what the
 * bill received.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Ft.Tests
{
    public class ContractBillTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so every test ends
        /// with its leftover timers and open forms closed.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        private static DataTable Lines(Ft_ExContractBill bill)
        {
            // The grid's DataSource is the bill's line table, so assertions on its rows see what
            // the bill holds rather than what the grid shows.
            return (DataTable)Ui.Find<GridInput>(bill, "gridLines").DataSource;
        }

        [Fact]
        public void DoubleClickBrowsesTheCurrentContractReadOnly()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Query(list, null, null);
            DataGridView grid = Ui.Find<DataGridView>(list, "gridQuery1");
            // Makes the second row of the unfiltered query current, so the double-click opens that
            // contract and not the first.
            grid.CurrentCell = grid[0, 1];
            // OnDoubleClick is protected, so it is invoked through reflection in place of a real
            // mouse double-click.
            Ui.Raise(grid, "OnDoubleClick", EventArgs.Empty);

            Ft_ExContractBill bill = Ui.Bill(list);
            Assert.Equal("HT2026002", Ui.Find<TextBox>(bill, "ContractNo").Text);
            Assert.Equal("2026-05-12", Ui.Find<TextBox>(bill, "SignDate").Text);
            Assert.True(Ui.Find<TextBox>(bill, "CusName").ReadOnly);
            Assert.Equal(new object[] { "液压泵" }, Lines(bill).Rows.Cast<DataRow>().Select(r => r["ItemName"]));
            // Browsing is read-only: the customer box is locked and there is no save button.
            Assert.False(Ui.Find<Button>(bill, "SaveButton").Visible);
        }

        [Fact]
        public void AddTakesAQuoteLineAndSavesANewContract()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Press(list, Keys.F5);
            Ft_ExContractBill bill = Ui.Bill(list);
            // F5 opens a new bill, which starts with no lines.
            Assert.Equal(0, Lines(bill).Rows.Count);

            Ui.OnNextForm(quote =>
            {
                Ui.Find<TextBox>(quote, "QuoteNo").Text = "BJ2026001";
                Ui.Find<Button>(quote, "QueryButton").PerformClick();
                GridInput quotes = Ui.Find<GridInput>(quote, ((FrmBillDataSourceConsult)quote).GridName);
                quotes.ClearSelection();
                // Clearing first leaves only the second quote line selected, so exactly one line
                // goes to the bill.
                quotes.Rows[1].Selected = true;
                Ui.Find<Button>(quote, "OkButton").PerformClick();
            });
            Ui.Find<Button>(bill, "ReferButton").PerformClick();
            Assert.Equal(new object[] { "安装调试" }, Lines(bill).Rows.Cast<DataRow>().Select(r => r["ItemName"]));

            Ui.Find<TextBox>(bill, "ContractNo").Text = "HT2026100";
            Ui.Find<TextBox>(bill, "SignDate").Text = "2026-12-01";
            Ui.Find<Button>(bill, "SaveButton").PerformClick();
            // A successful save closes the bill.
            Assert.True(bill.IsDisposed);

            Ui.Query(list, "ContractNo", "HT2026100");
            // Single also asserts that the new contract number matches exactly one saved contract.
            DataRow saved = list.QueryReturnTable.Rows.Cast<DataRow>().Single();
            // The sign date typed as text is stored as a DateTime.
            Assert.Equal(new DateTime(2026, 12, 1), saved["SignDate"]);
            DataGridView grid = Ui.Find<DataGridView>(list, "gridQuery1");
            grid.CurrentCell = grid[0, 0];
            // The customer was left empty: 作业 still opens.
            string customer = null;
            Ui.OnNextForm(exe => customer = Ui.Find<TextBox>(exe, "CusName").Text);
            Ui.Click(list, "ZyButton");
            Assert.Equal("", customer);
            Ui.Click(list, "BrowseButton");
            Assert.Equal(new object[] { "安装调试" }, Lines(Ui.Bill(list)).Rows.Cast<DataRow>().Select(r => r["ItemName"]));
        }

        [Fact]
        public void CopySavesASecondContractWithTheSameContent()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Query(list, "ContractNo", "HT2026002");
            // The row count before the copy tells where the saved copy lands: it is appended at
            // that index.
            int before = list.QueryReturnTable.Rows.Count;
            Ui.Click(list, "CopyButton");
            Ft_ExContractBill bill = Ui.Bill(list);
            Assert.Equal("宏达贸易公司", Ui.Find<TextBox>(bill, "CusName").Text);

            Ui.Find<Button>(bill, "SaveButton").PerformClick();
            Assert.Equal(before + 1, list.QueryReturnTable.Rows.Count);
            DataRow copy = list.QueryReturnTable.Rows[before];
            // The copy gets its own key rather than the source contract's.
            Assert.NotEqual(2, copy["ContractMainID"]);
            Assert.Equal("HT2026002", copy["ContractNo"]);
        }

        [Fact]
        public void QuoteDialogSelectsClearsRefusesAndCancels()
        {
            Ft_ExContractList list = Ui.OpenList("admin");
            Ui.Press(list, Keys.F5);
            Ft_ExContractBill bill = Ui.Bill(list);
            // These start at values the dialog never produces, so each assertion below also proves
            // that its step actually ran.
            int allSelected = -1;
            string emptyMessage = null, typeMessage = null;
            bool stayed = false, cancelled = false;
            DataSet selectData = new DataSet();
            Ui.OnNextForm(quote =>
            {
                Ui.Find<Button>(quote, "QueryButton").PerformClick();
                GridInput grid = Ui.Find<GridInput>(quote, "gridInput1");
                Ui.Find<Button>(quote, "AllSelectButton").PerformClick();
                allSelected = grid.SelectedRows.Count;

                grid.CurrentCell = grid["Qty", 0];
                grid.BeginEdit(true);
                // Non-numeric text in the Qty cell must make OK show the type-mismatch message
                // instead of accepting the selection.
                grid.EditingControl.Text = "abc";
                Ui.OnNextForm(box => typeMessage = Ui.MessageText(box));
                Ui.Find<Button>(quote, "OkButton").PerformClick();
                // Drops the bad text so that the later clicks see a valid grid.
                grid.CancelEdit();

                Ui.Find<Button>(quote, "AllClearButton").PerformClick();
                Ui.OnNextForm(box => emptyMessage = Ui.MessageText(box));
                Ui.Find<Button>(quote, "OkButton").PerformClick();
                // With nothing selected, OK only warns and the dialog stays open.
                stayed = quote.Visible;
                Ui.Find<Button>(quote, "CancelOperationButton").PerformClick();
                cancelled = !quote.Visible;
                selectData = ((FrmBillDataSourceConsult)quote).SelectData;
            });
            Ui.Find<Button>(bill, "ReferButton").PerformClick();

            Assert.Equal(4, allSelected);
            Assert.Equal("输入的数据与该列的类型不符！", typeMessage);
            Assert.Equal("请选定一条报价单分录！", emptyMessage);
            Assert.True(stayed);
            Assert.True(cancelled);
            // Cancel leaves SelectData null; the starting DataSet proves it was read and
            // overwritten.
            Assert.Null(selectData);
            Assert.Equal(0, Lines(bill).Rows.Count);
        }
    }
}

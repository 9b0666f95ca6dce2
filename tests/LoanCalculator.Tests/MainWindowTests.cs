/*
 * Exercises the main loan window through its toolbar and menus: building a schedule, then
 * prepaying, paying off, switching method, changing the rate, adding remarks, importing and
 * exporting, saving and reopening a scheme, undo, locking, copying, and the messages shown when no
 * table or row exists. xUnit builds a fresh instance per test, so every test gets its own newly
 * shown window, which Dispose closes. Most tests build the same 120000 loan over 120 months at 6
 * %, a monthly rate of 0.005.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LoanCalculator.Forms;
using LoanCalculator.Model;
using Xunit;

namespace LoanCalculator.Tests
{
    /// <summary>
    /// The main window's jobs, driven through its toolbar under Xvfb.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        readonly FrmProfessionalLoan form = new FrmProfessionalLoan();
        readonly ListView lv;

        public MainWindowTests()
        {
            form.Show();
            // DoEvents lets the shown window finish creating its controls and handles before the
            // list is looked up.
            Application.DoEvents();
            lv = Ui.Get<ListView>(form, "lvMonths");
        }

        public void Dispose() => form.Dispose();

        /// <summary>120000 over 10 years at 6 %, from January 2024, by the given radio.</summary>
        void NewLoan(bool equalInstalment = true)
        {
            // Fills the parameters dialog that toolStripButton1 opens and presses its OK. cboTerm
            // index 10 gives the 10-year term, as the 120 rows asserted later show.
            Ui.Answer<FrmGeneralLoanParameters>(d =>
            {
                Ui.Get<TextBox>(d, "txtLoan").Text = "120000";
                Ui.Get<ComboBox>(d, "cboTerm").SelectedIndex = 10;
                Ui.Get<TextBox>(d, "txtRate").Text = "6";
                Ui.Get<TextBox>(d, "txtYear").Text = "2024";
                Ui.Get<TextBox>(d, "txtMonth").Text = "1";
                Ui.Get<RadioButton>(d, equalInstalment ? "rtbRepayMethod1" : "rtbRepayMethod2").Checked = true;
                Ui.Click(d, "btnOK");
            });
            Ui.Click(form, "toolStripButton1");
        }

        MonthlyPaymentInfo Row(int i) => (MonthlyPaymentInfo)lv.Items[i].Tag;
        /// <summary>
        /// Columns are found by header text, so the lookups survive a change in column order. An
        /// unknown header makes First throw.
        /// </summary>
        string Cell(int row, string column) => lv.Items[row].SubItems[lv.Columns.Cast<ColumnHeader>().First(c => c.Text == column).Index].Text;
        string Status(int n) => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel" + n).Text;

        void Select(int i)
        {
            // Clearing first makes the given row the only selection. DoEvents lets pending
            // selection messages run before the status bar is read.
            lv.SelectedItems.Clear();
            lv.Items[i].Selected = true;
            Application.DoEvents();
        }

        [Fact]
        public void ParametersFillTheScheduleAndTheSummaries()
        {
            NewLoan();

            Assert.Equal(120, lv.Items.Count);
            // First row worked: interest 120000 × 0.005 = 600.00 and payment 1332.25, so principal
            // is 1332.25 − 600.00 = 732.25. The balance becomes 120000 − 732.25 = 119267.75, with
            // 119 months left.
            Assert.Equal(new[] { "第1期", "2024-02-01", "等额本息", "6.00%", "1332.25", "732.25", "600.00", "119267.75", "119期" },
                Enumerable.Range(0, 9).Select(i => lv.Items[0].SubItems[i].Text));
            Assert.Equal("0.00", Cell(119, "剩余本金"));
            // Status 1 reads months, years and total interest with N2 grouping. The unrounded
            // payment ≈ 1332.246, so 1332.246 × 120 − 120000 = 39,869.52.
            Assert.Equal("120 10 " + lv.Items.Cast<ListViewItem>().Sum(i => ((MonthlyPaymentInfo)i.Tag).Interest).ToString("N2"), Status(1));
            Assert.Equal("120 10 39,869.52", Status(1));
            Assert.True(Ui.Get<MenuStrip>(form, "menuStrip1").Visible);
            Assert.Contains("120000", Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItem3").Text);
        }

        [Fact]
        public void SelectingARowSummarisesTheMonthsUpToIt()
        {
            NewLoan();
            // Index 13 is the 14th month, so the summary covers 14 months, written 1年零2月. Its sums
            // use the unrounded row values.
            Select(13);

            decimal paid = Enumerable.Range(0, 14).Sum(i => Row(i).Payment);
            decimal interest = Enumerable.Range(0, 14).Sum(i => Row(i).Interest);
            Assert.Equal("【贷款概况】期限：14个月(1年零2月)；本息和：" + paid + "元；利息和：" + interest + "元", Status(7));
        }

        /// <summary>
        /// Selects a row, enters the amount, and picks shortening or keeping the term. It then
        /// copies and closes the summary dialog, which lets tests read the summary from the
        /// clipboard. toolStripButton2 opens the prepayment dialog.
        /// </summary>
        void Prepay(int row, string amount, bool shorten)
        {
            Select(row);
            Ui.Answer<FrmSetPrepay>(d =>
            {
                Ui.Get<TextBox>(d, "txtPrepayAmount").Text = amount;
                Ui.Get<RadioButton>(d, shorten ? "rbShortenTerm" : "rbKeepTerm").Checked = true;
                Ui.Answer<FrmSetPrepaySummary>(s => { Ui.Click(s, "btnCopy"); Ui.Click(s, "btnClose"); });
                Ui.Click(d, "btnOK");
            });
            Ui.Click(form, "toolStripButton2");
        }

        [Fact]
        public void PrepayKeepingTheTermLowersThePayment()
        {
            NewLoan();
            // Row 11 is month 12. Keeping the term spreads the smaller balance over the same 108
            // months left, so from row 12 on the payment drops and stays level, and the last
            // balance still reaches zero.
            Prepay(11, "50000", false);

            Assert.Equal(120, lv.Items.Count);
            Assert.Equal(50000m, Row(11).PrepayAmount);
            Assert.Equal(13, Row(12).Index);
            Assert.Equal(new DateTime(2025, 2, 1), Row(12).Date);
            Assert.True(Row(12).Payment < Row(11).Payment);
            Assert.Equal(Row(13).Payment, Row(12).Payment);
            Assert.Equal(0m, Math.Round(Row(119).RemainCapital, 2));
            Assert.Contains("还款金额：50,000.00 元", Clipboard.GetText());
        }

        [Fact]
        public void PrepayShorteningTheTermKeepsThePayment()
        {
            NewLoan();
            Prepay(11, "50000", true);

            // Shortening keeps the payment and drops months instead. RemainMonthsAP on the prepaid
            // row counts the rows after it, that is the row count − 12.
            Assert.True(lv.Items.Count < 120);
            Assert.Equal("缩短年限", Cell(11, "提前还款方式"));
            Assert.Equal(Math.Round(Row(11).Payment, 2), Math.Round(Row(12).Payment, 2));
            Assert.Equal(lv.Items.Count - 12, Row(11).RemainMonthsAP);
            Assert.Equal(0m, Math.Round(Row(lv.Items.Count - 1).RemainCapital, 2));
        }

        [Fact]
        public void PrepayingMoreThanTheBalanceEndsTheLoan()
        {
            NewLoan();
            // 200000 exceeds the balance after 12 payments, so the schedule stops at row 11 with
            // no months left.
            Prepay(11, "200000", false);

            Assert.Equal(12, lv.Items.Count);
            Assert.Equal("200000.00", Cell(11, "提前还款额"));
            Assert.Equal("0期", Cell(11, "调整后剩余期数"));
            Assert.Equal("12 " + Enumerable.Range(0, 12).Sum(i => Row(i).Interest).ToString("N2"), Status(1));
        }

        [Fact]
        public void PayingOffEndsTheLoanAtTheSelectedMonth()
        {
            NewLoan();
            // Row 23 is the 24th month. Paying off there prepays exactly that row's remaining
            // balance and ends the schedule.
            Select(23);
            decimal remain = Row(23).RemainCapital;
            Ui.Answer<FrmSetPayOff>(d => Ui.Click(d, "btnOK"));
            Ui.Click(form, "toolStripButton3");

            Assert.Equal(24, lv.Items.Count);
            Assert.Equal(remain, Row(23).PrepayAmount);
            Assert.Equal("0.00", Cell(23, "调整后剩余本金"));
        }

        [Fact]
        public void SwitchingTheMethodRecomputesFromTheSelectedMonth()
        {
            NewLoan();
            Select(60);
            // RemainCapital is what is left after a row's principal, so adding that row's Capital
            // back gives the balance owed at the start of the month.
            decimal balance = Row(60).Capital + Row(60).RemainCapital;
            // Under 等额本金 the 60 months from row 60 to row 119 each repay balance ÷ 60. Row 59 and
            // earlier are locked and keep 等额本息.
            Ui.Answer<FrmSetRepayMethod>(d => Ui.Click(d, "btnOK"));
            Ui.Click(form, "toolStripButton5");

            Assert.True(Row(59).Locked);
            Assert.Equal("等额本息", Cell(59, "还款方式"));
            Assert.Equal("等额本金", Cell(60, "还款方式"));
            Assert.Equal(Math.Round(balance / 60, 2), Math.Round(Row(60).Capital, 2));
            Assert.Equal(Math.Round(Row(60).Capital, 2), Math.Round(Row(119).Capital, 2));
            Assert.Equal(0m, Math.Round(Row(119).RemainCapital, 2));
        }

        [Fact]
        public void ChangingTheRateRecomputesFromTheSelectedMonth()
        {
            NewLoan();
            Select(60);
            for (int i = 61; i < 90; i++)
                lv.Items[i].Selected = true;
            // 4.8 % a year is 4.8/1200 = 0.004 a month, the factor the interest check below uses.
            decimal balance = Row(60).Capital + Row(60).RemainCapital;
            Ui.Answer<FrmSetRate>(d => { Ui.Get<TextBox>(d, "txtRate").Text = "4.8"; Ui.Click(d, "btnOK"); });
            Ui.Click(form, "toolStripButton4");

            // The selected months take the new rate over the 60 months left, the next ones keep 6 %.
            Assert.Equal("4.80%", Cell(60, "利率"));
            Assert.Equal("4.80%", Cell(89, "利率"));
            Assert.Equal("6.00%", Cell(90, "利率"));
            Assert.Equal(Math.Round(balance * 0.004m, 2), Math.Round(Row(60).Interest, 2));
            Assert.Equal(Math.Round(FrmProfessionalLoan.GetPayment(balance, 60, 4.8m), 2), Math.Round(Row(60).Payment, 2));
            // The last month settles what is carried to it, so the principal paid adds up to the loan.
            Assert.Equal(120000m, Math.Round(lv.Items.Cast<ListViewItem>().Sum(i => ((MonthlyPaymentInfo)i.Tag).Capital), 2));

            // At a rate of 0 the balance is repaid in equal parts over the months left.
            Select(100);
            // Row 100 begins the last 20 months, so at 0 % each payment is balance ÷ 20. The
            // dialog must accept 0 as a rate.
            balance = Row(100).Capital + Row(100).RemainCapital;
            Ui.Answer<FrmSetRate>(d => { Ui.Get<TextBox>(d, "txtRate").Text = "0"; Ui.Click(d, "btnOK"); });
            Ui.Click(form, "toolStripButton4");
            Assert.Equal(Math.Round(balance / 20, 2), Math.Round(Row(100).Payment, 2));
        }

        [Fact]
        public void RemarksShowInTheirColumn()
        {
            NewLoan();
            Select(5);
            Ui.Answer<FrmSetRemarks>(d => { Ui.Get<TextBox>(d, "txtRemarks").Text = "年终奖"; Ui.Click(d, "btnOK"); });
            Ui.Click(form, "toolStripButton6");

            Assert.Equal("年终奖", Cell(5, "备注"));
        }

        static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        [Fact]
        public void ImportsPaymentsFromTextAndExcel()
        {
            NewLoan();
            string txt = TempFile(".txt");
            // Each text line gives a year and month, then a payment. The first payment falls one
            // month after the start, so March lands on row 1 and April on row 2, whose payment
            // cell is expected in red.
            File.WriteAllLines(txt, new[] { "2024年3月 5000", "2024年4月 6000" });
            Ui.File(txt);
            var message = Ui.Message();
            Ui.Click(form, "toolStripButton10");

            Assert.Equal("导入完成，共120条记录", message());
            Assert.Equal("5000.00", Cell(1, "月供"));
            Assert.Equal(System.Drawing.Color.Red, lv.Items[2].SubItems[4].ForeColor);

            var table = new System.Data.DataTable();
            table.Columns.Add("月份", typeof(string));
            table.Columns.Add("利率", typeof(decimal));
            // The sheet's second column is headed 利率, yet its 7000 is expected in the 月供 cell of
            // row 3, the row for that month.
            table.Rows.Add("2024-05", 7000m);
            string xls = TempFile(".xls");
            LoanCalculator.ExcelLord.DataTable2Excel.ExportToExcel(table, xls, "Sheet1", true);
            Ui.File(xls);
            message = Ui.Message();
            Ui.Click(form, "toolStripButton10");

            Assert.Equal("7000.00", Cell(3, "月供"));
        }

        [Fact]
        public void ExportsMonthlyPaymentsToExcelAndText()
        {
            NewLoan();
            // The prepayment on row 0 shows in the export: its 月供 is the payment plus 1000. The
            // text line for row 1 carries the bare payment after 年月 and a full-width colon.
            Prepay(0, "1000", false);
            string xls = TempFile(".xls"), txt = TempFile(".txt");
            Ui.File(xls);
            Ui.Click(form, "toolStripMenuItem4");
            Ui.File(txt);
            Ui.Click(form, "toolStripMenuItem5");

            var table = LoanCalculator.ExcelLord.Excel2DataTable.ImportFromExcel(xls, null, 0, 1);
            Assert.Equal(120, table.Rows.Count);
            Assert.Equal("202402", table.Rows[0]["年月"]);
            Assert.Equal(Math.Round(Row(0).Payment + 1000, 2), Math.Round(decimal.Parse((string)table.Rows[0]["月供"]), 2));
            var lines = File.ReadAllLines(txt);
            Assert.Equal(120, lines.Length);
            Assert.Equal("202403：" + Row(1).Payment, lines[1]);
        }

        [Fact]
        public void EnterOnARowExportsTheWholeTableWithTheLoan()
        {
            NewLoan();
            Select(0);
            string xlsx = TempFile(".xlsx");
            Ui.File(xlsx);
            // OnKeyUp is protected, so reflection raises the key event on the list as if Enter
            // were released over the selected row.
            typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(lv, new object[] { new KeyEventArgs(Keys.Return) });

            using (var stream = File.OpenRead(xlsx))
            {
                var sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal(120000d, sheet.GetRow(1).GetCell(1).NumericCellValue);
                // The loan figures sit at the top and the 120 schedule rows fill the bottom. The
                // header row is therefore 120 rows above the last row, and it has 14 columns.
                var header = sheet.GetRow(sheet.LastRowNum - 120);
                Assert.Equal("期数", header.GetCell(0).StringCellValue);
                Assert.Equal(14, header.LastCellNum);
                Assert.Equal("第120期", sheet.GetRow(sheet.LastRowNum).GetCell(0).StringCellValue);
            }
        }

        [Fact]
        public void SavedSchemeOpensAgainAndUndoStepsBack()
        {
            NewLoan();
            Prepay(11, "50000", true);
            int shortened = lv.Items.Count;
            string lc = TempFile(".lc");
            Ui.File(lc);
            Ui.Click(form, "toolStripMenuItem1");

            Ui.Click(form, "toolStripButton9");
            Assert.Equal(120, lv.Items.Count);
            Assert.Null(Row(11).PrepayAmount);
            var message = Ui.Message();
            Ui.Click(form, "toolStripButton9");
            Assert.Equal("没有可返回的记录", message());

            // A second window opens the saved file, showing that the file alone restores the
            // shortened schedule, the 提前还款额 column (SubItems[9]) and the menu strip.
            using (var other = new FrmProfessionalLoan())
            {
                other.Show();
                Ui.File(lc);
                Ui.Click(other, "toolStripMenuItem2");
                var otherList = Ui.Get<ListView>(other, "lvMonths");
                Assert.Equal(shortened, otherList.Items.Count);
                Assert.Equal("50000.00", otherList.Items[11].SubItems[9].Text);
                Assert.True(Ui.Get<MenuStrip>(other, "menuStrip1").Visible);
            }
        }

        [Fact]
        public void LockRefreshAndCopy()
        {
            NewLoan();
            // toolStripButton7 locks every row and greys its payment text. toolStripButton8
            // redraws the rows from their Tag objects, so a remark set in code appears.
            Ui.Click(form, "toolStripButton7");
            Assert.All(lv.Items.Cast<ListViewItem>(), i => Assert.True(((MonthlyPaymentInfo)i.Tag).Locked));
            Assert.Equal(System.Drawing.Color.FromArgb(128, 128, 128), lv.Items[0].SubItems[4].ForeColor);

            Row(0).Remarks = "改";
            Ui.Click(form, "toolStripButton8");
            Assert.Equal("改", Cell(0, "备注"));

            Select(3);
            // OnKeyDown is raised by reflection, and Ctrl+A selects all 120 rows. tsmiAction
            // copies them tab-separated, starting with the period text. tsmiColumns item 4 copies
            // the 月供 column, one value per line.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(lv, new object[] { new KeyEventArgs(Keys.Control | Keys.A) });
            Ui.Get<ToolStripMenuItem>(form, "tsmiAction").PerformClick();
            Assert.Equal(120, lv.SelectedItems.Count);
            Assert.StartsWith("第1期\t", Clipboard.GetText());
            Ui.Get<ToolStripMenuItem>(form, "tsmiColumns").DropDownItems[4].PerformClick();
            Assert.Equal(string.Join(Environment.NewLine, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text)), Clipboard.GetText());
        }

        [Fact]
        public void OpensTheLprWindowAndTheFeedbackDialog()
        {
            string opened = "";
            Ui.Answer<FrmLprPrices>(f => { opened += "LPR "; f.Close(); });
            Ui.Click(form, "toolStripButton12");
            Ui.Answer<FrmFeedBack>(f => { opened += "feedback " + (f.Icon != null); f.Close(); });
            Ui.Click(form, "toolStripButton13");

            Assert.Equal("LPR feedback True", opened);
        }

        [Fact]
        public void ActionsWithoutATableOrARowSayWhatIsMissing()
        {
            // Before any schedule exists, toolStripButton11 refuses with a message. Once a
            // schedule exists, prepaying with nothing selected also refuses, and the toolbar stays
            // enabled.
            var message = Ui.Message();
            Ui.Click(form, "toolStripButton11");
            Assert.Equal("请先生成表格", message());

            NewLoan();
            lv.SelectedItems.Clear();
            message = Ui.Message();
            Ui.Click(form, "toolStripButton2");
            Assert.Equal("请先选择一行", message());
            Assert.True(Ui.Get<ToolStrip>(form, "toolStrip1").Enabled);
        }
    }
}

/*
 * Drives the LPR window end to end: the year-grouped list and its sort buttons, saving the rates
 * to Excel and to text, and syncing from the local server under stubs/LprServer. Sync is tested
 * both when the server answers and when it is stopped. The shipped rate table holds 70 rates,
 * hence the 71-row exports (header plus rates) and the 70 read back after a failed sync. Each test
 * that changes shared state undoes it in a finally block, so test order does not matter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FDJSQ2026.Model;
using LoanCalculator.Forms;
using NPOI.XSSF.UserModel;
using Xunit;

namespace LoanCalculator.Tests
{
    public class LprTests
    {
        [Fact]
        public void ListIsGroupedByYearNewestOrOldestFirst()
        {
            using (var f = new FrmLprPrices())
            {
                f.Show();
                // The recursive Find locates the list wherever it is nested. Rows open newest
                // first, with the 5-year rate in the third column.
                var list = (ListView)f.Controls.Find("listView1", true)[0];

                Assert.Equal("2025-05-20", list.Items[0].Text);
                Assert.Equal("3.50%", list.Items[0].SubItems[2].Text);
                Assert.Equal("2025年", list.Items[0].Group.Header);
                Assert.Equal(7, list.Groups.Count);

                Item(f, "btnSortAsc").PerformClick();
                Assert.Equal("2019-08-20", list.Items[0].Text);
                Assert.Equal("2019年", list.Groups[0].Header);

                Item(f, "btnSortDesc").PerformClick();
                Assert.Equal("2025-05-20", list.Items[0].Text);
            }
        }

        [Fact]
        public void SaveToExcelWritesTheRowsAsShown()
        {
            // A fresh GUID name keeps a run from reading a file left by an earlier one.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var f = new FrmLprPrices())
            {
                f.Show();
                Ui.File(path);
                Item(f, "saveExcelMenuItem").PerformClick();
            }

            // The workbook is read only after the form is disposed. It must hold dates as date
            // cells and rates as plain percentages, 3.5 rather than 0.035.
            using (var stream = File.OpenRead(path))
            {
                var sheet = new XSSFWorkbook(stream).GetSheet("LPR");
                Assert.Equal("5年期以上", sheet.GetRow(0).GetCell(2).StringCellValue);
                Assert.Equal(new DateTime(2025, 5, 20), sheet.GetRow(1).GetCell(0).DateCellValue);
                Assert.Equal(3.5, sheet.GetRow(1).GetCell(2).NumericCellValue);
                Assert.Equal(71, sheet.PhysicalNumberOfRows);
            }
            File.Delete(path);
        }

        [Fact]
        public void SaveToTextWritesRatesAsFractions()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            using (var f = new FrmLprPrices())
            {
                f.Show();
                Ui.File(path);
                Item(f, "saveTextMenuItem").PerformClick();
            }

            // The text file instead divides by 100 and keeps four places, so 3.50 % becomes
            // 0.0350, with tab-separated columns.
            var lines = File.ReadAllLines(path);
            Assert.Equal("日期\t1年期\t5年期以上", lines[0]);
            Assert.Equal("2025-05-20\t0.0300\t0.0350", lines[1]);
            Assert.Equal(71, lines.Length);
            File.Delete(path);
        }

        /// <summary>
        /// Needs the stand-in of stubs/LprServer running (README: bash stubs/LprServer/start.sh).
        /// </summary>
        [Fact]
        public void SyncSavesTheStandInsTableInTheFormGetReads()
        {
            // Under the test runner StartupPath is the test output folder, so this is the copy of
            // the rate table the form reads. Its bytes are kept for the finally block.
            string file = Path.Combine(Application.StartupPath, LprsConfigMgr.FileName);
            byte[] shipped = File.ReadAllBytes(file);
            try
            {
                using (var f = new FrmLprPrices())
                {
                    f.Show();
                    var message = Ui.Message();
                    Item(f, "btnSynData").PerformClick();

                    // After a sync the list shows the new table newest first. The file keeps it
                    // oldest first, one space-separated line per date, with no header.
                    Assert.Equal("更新成功！", message());
                    var list = (ListView)f.Controls.Find("listView1", true)[0];
                    Assert.Equal("2025-12-22", list.Items[0].Text);
                }

                var lines = File.ReadAllLines(file);
                Assert.Equal(77, lines.Length);
                Assert.Equal("2019-08-20 4.25 4.85", lines[0]);
                Assert.Equal(77, LprsConfigMgr.Get().Count);
            }
            finally
            {
                // Restores the shipped table even when an assertion fails, so later tests still
                // see 70 rates.
                File.WriteAllBytes(file, shipped);
            }
        }

        [Fact]
        public void SyncWithTheSourcesDownShowsTheFailureMessage()
        {
            StandIn("stop");
            try
            {
                using (var f = new FrmLprPrices())
                {
                    f.Show();
                    var message = Ui.Message();
                    Item(f, "btnSynData").PerformClick();

                    Assert.StartsWith("更新失败", message());
                    Assert.Equal(70, LprsConfigMgr.Get().Count);
                }
            }
            finally
            {
                StandIn("");
            }
        }

        // Toolbar buttons are not controls, so they are looked up in the tool strip; the save menu
        // items sit under 保存数据到.
        static ToolStripItem Item(Form f, string name)
        {
            var items = ((ToolStrip)f.Controls.Find("toolStrip1", true)[0]).Items;
            // ToolStripItemCollection's string indexer returns null for an unknown key, which
            // sends the lookup into the btnSaveTo drop-down.
            return items[name] ?? ((ToolStripDropDownItem)items["btnSaveTo"]).DropDownItems[name];
        }

        static void StandIn(string argument)
        {
            // The tests run in tests/LoanCalculator.Tests/bin/Debug/net48.
            string script = Path.GetFullPath(Path.Combine(Application.StartupPath,
                "../../../../../stubs/LprServer/start.sh"));
            // The script path is quoted so a folder name with spaces stays one argument. An empty
            // argument leaves only the script name. A nonzero exit code fails the test before it
            // goes on.
            var start = new ProcessStartInfo("bash", "\"" + script + "\" " + argument) { UseShellExecute = false };
            using (var p = Process.Start(start))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}

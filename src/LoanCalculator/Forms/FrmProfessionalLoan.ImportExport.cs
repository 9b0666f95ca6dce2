/*
 * Moves a loan's monthly schedule in and out of files through user-chosen dialogs. Payment imports
 * read a month-to-amount map from a text or Excel file and write it into the list view's
 * MonthlyPaymentInfo tags. Exports write each row's year-month and total payment. Configs are JSON
 * holding the form's Tag plus every monthly row. After any change to the list, SaveScheme(null)
 * runs before UpdateInterestSummary so the saved state and status bar match the edited rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LoanCalculator.ExcelLord;
using LoanCalculator.Model;
using Newtonsoft.Json;

namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {
        private void ImportPayments()
        {
            CheckGenerated();

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "数据文档(*.xls;*.txt)|*.xls;*.txt";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Refresh();

            string fileName = openFileDialog.FileName;
            // Lower-casing lets ".TXT" match the text branch. Every other extension, including
            // ".XLS", goes to the Excel reader.
            string extension = Path.GetExtension(fileName).ToLower();
            Dictionary<DateTime, decimal> payments;

            if (extension == ".txt")
                payments = ReadRateChangesFromText(fileName);
            else
                payments = ReadRateChangesFromExcel(fileName);

            var items = new List<ListViewItem>();
            ListViewItem firstItem = null;

            foreach (ListViewItem item in lvMonths.Items)
            {
                var info = item.Tag as MonthlyPaymentInfo;

                // Rows that carry a prepayment are left untouched. They are not counted, not
                // highlighted, and not eligible to be the row scrolled into view.
                if (info.PrepayAmount.HasValue)
                    continue;

                if (firstItem == null)
                    firstItem = item;

                // The lookup key is the row's month at day 1. A row dated on the 15th looks up day
                // 1 of its month, so map keys set to any other day never match.
                DateTime month = new DateTime(info.Date.Year, info.Date.Month, 1);

                if (payments.ContainsKey(month))
                    info.Payment = payments[month];

                // Every non-prepayment row is redrawn and counted even when the file has no amount
                // for its month. The final message therefore reports rows visited, not rows
                // changed.
                SetLVItem(item, info);
                items.Add(item);
            }

            if (firstItem != null)
                firstItem.EnsureVisible();

            foreach (ListViewItem item in items)
            {
                for (int i = 0; i < item.SubItems.Count; i++)
                {
                    // The column is found by its header text, so renaming that header silently
                    // stops the highlighting.
                    if (lvMonths.Columns[i].Text == "月供")
                    {
                        // Without turning off UseItemStyleForSubItems, WinForms ignores the
                        // sub-item's own ForeColor.
                        item.UseItemStyleForSubItems = false;
                        item.SubItems[i].ForeColor = Color.Red;
                    }
                }
            }

            SaveScheme(null);
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);

            MessageBox.Show(string.Format("导入完成，共{0}条记录", items.Count), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void SaveConfigAs()
        {
            CheckGenerated();

            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "配置文档(*.lc)|*.lc";
            saveFileDialog.DefaultExt = ".lc";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Refresh();

            SaveScheme(saveFileDialog.FileName);
        }

        private void LoadConfig()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "配置文档(*.lc)|*.lc";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            string json = File.ReadAllText(openFileDialog.FileName, System.Text.Encoding.UTF8);
            var info = JsonConvert.DeserializeObject<CustomParameters>(json);

            // The loaded configuration replaces the form's Tag before the menu is refreshed and
            // the rows are rebuilt in file order.
            Tag = info.Configinfo;
            UpdateConfigNameMenu();
            lvMonths.Items.Clear();
            Refresh();

            foreach (MonthlyPaymentInfo mpi in info.MonthlyPayments)
            {
                AddLVItem(mpi, lvMonths);
            }

            SaveScheme(null);
            // Indexes are recomputed only after all rows exist, since rows are added one at a time
            // without them.
            updateLoanIndexes(lvMonths);
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);
        }

        private void ExportToExcel()
        {
            CheckGenerated();

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = ".xls";
            saveFileDialog.Filter = "数据文档(*.xls)|*.xls";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Refresh();

            var table = new DataTable();
            table.Columns.Add(new DataColumn { ColumnName = "年月", Caption = "年月", DataType = typeof(string) });
            table.Columns.Add(new DataColumn { ColumnName = "月供", Caption = "月供", DataType = typeof(decimal) });

            // Unlike the import, this includes prepayment rows and writes each row's
            // GetTotalPayment rather than its Payment field.
            foreach (ListViewItem item in lvMonths.Items)
            {
                var info = item.Tag as MonthlyPaymentInfo;
                var dataRow = table.NewRow();
                // Months are written as six digits, year then month, matching the month-only
                // precision the import uses.
                dataRow["年月"] = info.Date.ToString("yyyyMM");
                dataRow["月供"] = info.GetTotalPayment();

                table.Rows.Add(dataRow);
            }

            DataTable2Excel.ExportToExcel(table, saveFileDialog.FileName, "月供", true);
        }

        private void ExportToText()
        {
            CheckGenerated();

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = ".txt";
            saveFileDialog.Filter = "数据文档(*.txt)|*.txt";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Refresh();

            var list = new List<string>();

            foreach (ListViewItem item in lvMonths.Items)
            {
                var info = item.Tag as MonthlyPaymentInfo;
                string key = info.Date.ToString("yyyyMM");
                string value = info.GetTotalPayment().ToString();

                // The separator is a full-width colon. The amount comes from decimal.ToString,
                // which follows the current culture.
                string s = $"{key}：{value}";
                list.Add(s);
            }

            File.WriteAllLines(saveFileDialog.FileName, list, System.Text.Encoding.UTF8);
        }
    }
}

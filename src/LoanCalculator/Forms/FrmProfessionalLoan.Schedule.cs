/*
 * Builds a month-by-month repayment schedule, shows it in the lvMonths list view, reads
 * rate-change tables from text or Excel files, and saves the shown schedule as JSON. DoCalculate
 * gets the monthly rows from LoanLord, wraps each in a MonthlyPaymentInfo and adds it through
 * AddLVItem, which keeps the info in the item's Tag and fills its cells with SetLVItem. SaveScheme
 * later reads those Tags back, together with the form's own Tag, to write the file. Most button
 * handlers pass their work to Common.ExecuteAction, and CheckGenerated and CheckSelected throw a
 * message when the list is empty or no row is selected.
 */
using LoanCalculator.Core.Calculates;
using LoanCalculator.Core.Model;
using LoanCalculator.ExcelLord;
using LoanCalculator.Model;
using LoanCalculator.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {
        #region 计算

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="loanConfiginfo"></param>
        private void DoCalculate(LoanConfiginfo loanConfiginfo)
        {
            #region 计算结果

            // LoanLord builds the whole schedule from the amount, month count, rate, repayment
            // method and start date held in the config.
            var lr1 = LoanLord.GetLoanMonthlyDetails(
                loanConfiginfo.Loan,
                loanConfiginfo.MonthCount,
                loanConfiginfo.Rate,
                loanConfiginfo.RepayMethod,
                loanConfiginfo.Date);

            #endregion

            #region list view处理

            List<MonthlyPaymentInfo> infos = new List<MonthlyPaymentInfo>();
            foreach (var item in lr1)
            {
                MonthlyPaymentInfo monthlyPaymentInfo = new MonthlyPaymentInfo();
                monthlyPaymentInfo.Index = item.Index;
                monthlyPaymentInfo.Date = item.Date;
                monthlyPaymentInfo.Capital = item.Capital;
                monthlyPaymentInfo.Interest = item.Interest;
                monthlyPaymentInfo.RemainCapital = item.RemainCapital;
                monthlyPaymentInfo.Payment = item.Payment;
                monthlyPaymentInfo.RemainMonths = item.RemainMonths;
                // Method and rate come from the config, not from the computed row, so every row of
                // a fresh schedule gets the same method and rate.
                monthlyPaymentInfo.RepayMethod = loanConfiginfo.RepayMethod;
                monthlyPaymentInfo.Rate = loanConfiginfo.Rate;
                // New rows start unlocked, so SetLVItem draws them in the normal, darker colours.
                monthlyPaymentInfo.Locked = false;
                infos.Add(monthlyPaymentInfo);
            }
            // Clearing first makes a rerun replace the table instead of adding to it.
            lvMonths.Items.Clear();
            foreach (var it_m in infos)
                AddLVItem(it_m, lvMonths);

            #endregion
        }

        #endregion

        #region 利率调整读取

        /// <summary>
        /// Each non-blank line needs at least two whitespace-separated tokens: a year-month token
        /// and a rate that may end in %. For example, "2020-05 4.9%" becomes key 2020-05-01 with
        /// rate 4.9. A repeated month throws.
        /// </summary>
        private static Dictionary<DateTime, decimal> ReadRateChangesFromText(string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            Dictionary<DateTime, decimal> rates = new Dictionary<DateTime, decimal>();
            foreach (string line in lines)
            {
                if (line.Trim() == "")
                    continue;

                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // The year is the first four digits at the start of the token. If they are
                // missing, the empty group value makes int.Parse throw.
                int year = int.Parse(Regex.Match(parts[0].Trim(), @"^(?<value>\d{4})").Groups["value"].Value.Trim());
                // The month is the one or two digits that follow the year and any run of
                // non-digits, so "2020/5" and "2020年05" both give 5.
                int month = int.Parse(Regex.Match(parts[0].Trim(), @"^\d{4}\D+(?<value>\d{1,2})").Groups["value"].Value.Trim());
                // The day is pinned to 1, so keys are month starts, as in the Excel reader.
                DateTime date = new DateTime(year, month, 1);
                decimal rate = decimal.Parse(parts[1].Replace("%", ""));
                if (rates.ContainsKey(date))
                    throw new Exception(string.Format("{0}年{1}月的利率重复", year, month.ToString("00")));
                rates.Add(date, rate);
            }
            return rates;
        }

        /// <summary>
        /// Reads the "月份" and "利率" columns. The month text gets "-01" appended, so "2020-05" parses
        /// to 2020-05-01. Duplicate months throw.
        /// </summary>
        private static Dictionary<DateTime, decimal> ReadRateChangesFromExcel(string path)
        {
            DataTable table = Excel2DataTable.ImportFromExcel(path, null, 0, 1);
            Dictionary<DateTime, decimal> rates = new Dictionary<DateTime, decimal>();
            foreach (DataRow row in table.Rows)
            {
                // This cast fails when the month cell does not hold a string.
                string month = (string)row["月份"];
                DateTime date = DateTime.Parse(month + "-01");
                decimal rate = decimal.Parse(row["利率"].ToString());
                if (rates.ContainsKey(date))
                    throw new Exception(date.ToString("yyyy-MM-dd") + " 的利率重复");
                rates.Add(date, rate);
            }
            return rates;
        }

        #endregion

        #region 处理函数调用

        private void SaveScheme(string path = null)
        {
            // Picks the lowest N whose N.json is absent. With 1 and 3 present, 2 is chosen, so
            // gaps are reused.
            if (path == null)
            {
                int serialNum = 1;
                path = Path.Combine(_schemePath, serialNum + ".json");
                while (File.Exists(path))
                {
                    serialNum++;
                    path = Path.Combine(_schemePath, serialNum + ".json");
                }
            }

            // If the form's Tag is not a LoanConfiginfo, `as` gives null and a null config is
            // saved.
            CustomParameters customParameters = new CustomParameters();
            customParameters.Configinfo = this.Tag as LoanConfiginfo;

            // Rows are saved in list-view order, each one the MonthlyPaymentInfo that AddLVItem
            // stored in the item's Tag.
            foreach (ListViewItem it_m in lvMonths.Items)
            {
                var paymentInfo = it_m.Tag as MonthlyPaymentInfo;
                customParameters.MonthlyPayments.Add(paymentInfo);
            }

            string customParameterstr = JsonConvert.SerializeObject(customParameters);
            // An explicit path is overwritten if the file already exists.
            File.WriteAllText(path, customParameterstr, Encoding.UTF8);
        }

        #endregion

        #region 函数调用

        /// <summary>
        /// Each handler hands a lambda and the form to Common.ExecuteAction instead of calling the
        /// work directly.
        /// </summary>
        private void BtnImport_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => ImportPayments()); }

        private void BtnExportPaymentsExcel_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => ExportToExcel()); }

        private void BtnParameters_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => SetLoanParameters()); }

        private void BtnExportPaymentsText_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => ExportToText()); }

        private void BtnSaveAs_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => SaveConfigAs()); }

        private void BtnLoadConfig_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => LoadConfig()); }

        private void BtnLock_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => LockListViewItems(lvMonths)); }

        private void BtnUndo_Click(object sender, EventArgs e) { Common.ExecuteAction(this, () => LoadPreviousScheme()); }

        /// <summary>
        /// The feedback dialog is the one action opened directly, without Common.ExecuteAction.
        /// </summary>
        private void BtnFeedBack_Click(object sender, EventArgs e) { new FrmFeedBack().ShowDialog(); }

        #endregion

        #region list view

        /// <summary>
        /// Empty subitems are added up to the column count so every column has a cell to fill.
        /// UseItemStyleForSubItems is turned off so the per-cell ForeColor set in SetLVItem takes
        /// effect.
        /// </summary>
        private static ListViewItem AddLVItem(MonthlyPaymentInfo info, ListView listView)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.UseItemStyleForSubItems = false;
            listViewItem.Tag = info;
            for (int i = 1; i < listView.Columns.Count; i++)
                listViewItem.SubItems.Add("");
            listView.Items.Add(listViewItem);
            SetLVItem(listViewItem, info);
            return listViewItem;
        }

        private static void SetLVItem(ListViewItem listViewItem, MonthlyPaymentInfo info)
        {
            SetSubItemText(listViewItem, "期数", "第" + info.Index.ToString("0") + "期");
            SetSubItemText(listViewItem, "月份", info.Date.ToString("yyyy-MM-dd"));
            // A RepayMethod of 1 shows as 等额本金, and any other value shows as 等额本息.
            SetSubItemText(listViewItem, "还款方式", info.RepayMethod == 1 ? "等额本金" : "等额本息");
            SetSubItemText(listViewItem, "利率", info.RateStr);
            SetSubItemText(listViewItem, "月供", info.Payment.ToString("0.00"));
            SetSubItemText(listViewItem, "本金", info.Capital.ToString("0.00"));
            SetSubItemText(listViewItem, "利息", info.Interest.ToString("0.00"));
            SetSubItemText(listViewItem, "剩余本金", info.RemainCapital.ToString("0.00"));
            SetSubItemText(listViewItem, "剩余期数", info.RemainMonths.ToString() + "期");
            // Nullable prepayment and adjusted fields show an empty cell when they have no value.
            SetSubItemText(listViewItem, "提前还款额", info.PrepayAmount.HasValue ? info.PrepayAmount.Value.ToString("0.00") : "");
            SetSubItemText(listViewItem, "提前还款方式", info.PrepayPlan);
            SetSubItemText(listViewItem, "调整后剩余本金", info.RemainCapitalAP.HasValue ? info.RemainCapitalAP.Value.ToString("0.00") : "");
            SetSubItemText(listViewItem, "调整后剩余期数", info.RemainMonthsAP.HasValue ? info.RemainMonthsAP.Value.ToString() + "期" : "");
            SetSubItemText(listViewItem, "备注", info.Remarks);

            // Cells are coloured by the row's Locked flag. Each repayment-method label keeps its
            // own hue, and all other cells are grey when locked and black when not. Locked hues
            // are paler; for example, 等额本息 turns from (0,128,0) into (51,153,102).
            foreach (ListViewItem.ListViewSubItem subItem in listViewItem.SubItems)
            {
                if (info.Locked)
                {
                    if (subItem.Text == "等额本金")
                        subItem.ForeColor = Color.FromArgb(255, 204, 153);
                    else if (subItem.Text == "等额本息")
                        subItem.ForeColor = Color.FromArgb(51, 153, 102);
                    else
                        subItem.ForeColor = Color.FromArgb(128, 128, 128);
                }
                else
                {
                    if (subItem.Text == "等额本金")
                        subItem.ForeColor = Color.FromArgb(255, 102, 0);
                    else if (subItem.Text == "等额本息")
                        subItem.ForeColor = Color.FromArgb(0, 128, 0);
                    else
                        subItem.ForeColor = Color.FromArgb(0, 0, 0);
                }
            }
        }

        #endregion

        /// <summary>
        /// 检查是否已生成表格
        /// </summary>
        private void CheckGenerated()
        {
            // Throws the "generate the table first" message when the list view has no rows.
            if (lvMonths.Items.Count == 0)
            {
                throw new Exception("请先生成表格");
            }
        }

        /// <summary>
        /// 检查是否已选中行
        /// </summary>
        private void CheckSelected()
        {
            // Checking for a table first means an empty list reports the "generate first" message
            // rather than the selection message.
            CheckGenerated();
            if (lvMonths.SelectedItems.Count == 0)
            {
                throw new Exception("请先选择一行");
            }
        }
    }
}

/*
 * Maintains a repayment schedule shown in a ListView, where each row's Tag holds a
 * MonthlyPaymentInfo. The helpers read that object, change it, and write it back to the row
 * through SetLVItem. Two routines rebuild amounts from a chosen row onward: one for equal
 * installments and one for equal principal. Other helpers renumber rows, lock them, total the
 * interest, and map rates and remarks by payment month so remarks can be written back onto
 * matching rows. The button handlers run SetPrepay, PayOff, ResetLoanRate and EditRemarks through
 * Utils.Common.ExecuteAction, and a menu item shows a summary of the form's loan config.
 */
using LoanCalculator.Core;
using LoanCalculator.Core.Model;
using LoanCalculator.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Linq;
using System.Runtime;

namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {
        // 从指定行开始按等额本息重新计算后续各期，最后一期单独结算
        private static void RecalculateEqualInstallmentFrom(ListViewItem startItem, MonthlyPaymentInfo startInfo)
        {
            ListView listView = startItem.ListView;
            ListViewItem lastItem = listView.Items[listView.Items.Count - 1];
            MonthlyPaymentInfo lastInfo = lastItem.Tag as MonthlyPaymentInfo;
            decimal? balance = null;
            // The loop stops before the last row, so it does not run when the start row is the
            // last row, and balance then stays null.
            for (int i = startItem.Index; i < lastItem.Index; i++)
            {
                ListViewItem item = listView.Items[i];
                MonthlyPaymentInfo info = item.Tag as MonthlyPaymentInfo;
                if (!balance.HasValue)
                {
                    // The opening balance is startInfo's principal plus its remaining capital,
                    // which is the amount owed before that row's payment. Later rows carry the
                    // balance forward.
                    balance = startInfo.Capital + startInfo.RemainCapital;
                }
                // The row's own month counts too, as in the method switch.
                int months = info.RemainMonths + 1;
                decimal rate = info.Rate;
                decimal monthlyRate = rate / 100 / 12;
                // For example, a balance of 10000 at rate 6 gives a monthly rate of 0.005 and
                // interest of 50. If the payment were 1000, the principal would be 950 and the
                // carried balance 9050.
                decimal payment = GetPayment(balance.Value, months, rate);
                decimal interest = balance.Value * monthlyRate;
                decimal principal = payment - interest;
                balance = balance - principal;
                info.Payment = payment;
                info.Capital = principal;
                info.Interest = interest;
                info.RemainCapital = balance.Value;
                SetLVItem(item, info);
            }
            // The last row settles the balance carried to it (its stored principal when the loop
            // did not run) with one month's interest, instead of using the formula payment.
            if (balance.HasValue)
                lastInfo.Capital = balance.Value;
            // Interest is one month on the settled principal. For example, a capital of 500 at
            // rate 6 gives interest of 2.5 and a payment of 502.5.
            lastInfo.Interest = lastInfo.Capital * (lastInfo.Rate / 100 / 12);
            lastInfo.Payment = lastInfo.Capital + lastInfo.Interest;
            SetLVItem(lastItem, lastInfo);
        }

        // 从指定行开始按等额本金重新计算后续各期的利息和月供
        private static void RecalculateEqualPrincipalFrom(ListViewItem startItem)
        {
            // Each row keeps its stored Capital and RemainCapital, and only interest and payment
            // are recomputed. For example, a capital of 1000 with 9000 remaining at rate 4.8 gives
            // interest of 40 and a payment of 1040.
            for (int i = startItem.Index; i < startItem.ListView.Items.Count; i++)
            {
                ListViewItem item = startItem.ListView.Items[i];
                MonthlyPaymentInfo info = item.Tag as MonthlyPaymentInfo;
                decimal balance = info.Capital + info.RemainCapital;
                decimal rate = info.Rate;
                decimal monthlyRate = rate / 100 / 12;
                decimal interest = balance * monthlyRate;
                decimal payment = info.Capital + interest;
                info.Payment = payment;
                info.Interest = interest;
                SetLVItem(item, info);
            }
        }

        private void BtnPrepay_Click(object sender, EventArgs e)
        {
            // Invoke runs the action synchronously on the form's UI thread before the handler
            // returns.
            Invoke(new Action(() => Utils.Common.ExecuteAction(this, SetPrepay)));
        }

        private void BtnPayOff_Click(object sender, EventArgs e)
        {
            Invoke(new Action(() => Utils.Common.ExecuteAction(this, PayOff)));
        }

        // 按行号重新编号各期序号
        public static void updateLoanIndexes(ListView listView)
        {
            foreach (ListViewItem item in listView.Items)
            {
                MonthlyPaymentInfo paymentInfo = item.Tag as MonthlyPaymentInfo;

                // Numbering is one-based and follows the row's current position, so it stays
                // correct after rows are inserted or removed.
                paymentInfo.Index = item.Index + 1;

                SetLVItem(item, paymentInfo);
            }
        }

        // 锁定 ListView 中所有行
        public static void LockListViewItems(ListView listView)
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {
                ListViewItem item = listView.Items[i];
                MonthlyPaymentInfo paymentInfo = item.Tag as MonthlyPaymentInfo;

                // Every row is locked, including rows that were already locked, and each row is
                // redrawn.
                paymentInfo.Locked = true;

                SetLVItem(item, paymentInfo);
            }
        }

        private void BtnRate_Click(object sender, EventArgs e)
        {
            Invoke(new Action(() => Utils.Common.ExecuteAction(this, ResetLoanRate)));
        }

        // 计算整个支付期间的总利息
        public static decimal calculateTotalInterest(ListView listView)
        {
            // The total covers every row, so it includes rows before any recalculation start
            // point.
            decimal totalInterest = 0;
            foreach (ListViewItem item in listView.Items)
            {
                MonthlyPaymentInfo paymentInfo = item.Tag as MonthlyPaymentInfo;
                totalInterest += paymentInfo.Interest;
            }
            return totalInterest;
        }

        /// <summary>
        /// 将利率、备注从ListView提取成字典
        /// </summary>
        private static Dictionary<DateTime, decimal> ExtractRatesFromListView(ListView listView)
        {
            var rates = new Dictionary<DateTime, decimal>();
            foreach (ListViewItem item in listView.Items)
            {
                var paymentInfo = item.Tag as MonthlyPaymentInfo;
                // The key drops the day, so two rows in the same year and month share one key.
                var paymentDate = new DateTime(paymentInfo.Date.Year, paymentInfo.Date.Month, 1); // 使用年月作为键
                // Dictionary.Add throws ArgumentException if two rows fall in the same month.
                rates.Add(paymentDate, paymentInfo.Rate);
            }
            return rates;
        }
        private static Dictionary<DateTime, string> ExtractRemarksFromListView(ListView listView)
        {
            var remarks = new Dictionary<DateTime, string>();
            foreach (ListViewItem item in listView.Items)
            {
                var paymentInfo = item.Tag as MonthlyPaymentInfo;
                var paymentDate = new DateTime(paymentInfo.Date.Year, paymentInfo.Date.Month, 1); // 使用年月作为键
                // The same month key is used as for rates, and Add throws the same way on
                // duplicate months.
                remarks.Add(paymentDate, paymentInfo.Remarks);
            }
            return remarks;
        }
        private static void ApplyRemarksForListView(ListView listView, Dictionary<DateTime, string> remarks)
        {
            foreach (ListViewItem item in listView.Items)
            {
                var paymentInfo = item.Tag as MonthlyPaymentInfo;
                var paymentDate = new DateTime(paymentInfo.Date.Year, paymentInfo.Date.Month, 1); // 使用年月作为键
                // Rows whose month has no entry keep their current remarks and are not redrawn.
                if (remarks.ContainsKey(paymentDate))
                {
                    paymentInfo.Remarks = remarks[paymentDate];
                    SetLVItem(item, paymentInfo);
                }
            }
        }

        private void BtnRemarks_Click(object sender, EventArgs e)
        {
            Invoke(new Action(() => Utils.Common.ExecuteAction(this, EditRemarks)));
        }

        // 在菜单中显示当前贷款配置的摘要
        private void UpdateConfigNameMenu()
        {
            // The loan config is read from the form's own Tag. When it is absent, the menu is
            // hidden and the summary text is cleared.
            LoanConfiginfo config = Tag as LoanConfiginfo;
            if (config == null)
            {
                menuStrip1.Visible = false;
                toolStripMenuItem3.Text = "";
                return;
            }

            // The detail figures are recalculated from the config's amount, term, rate and method
            // on every call, not taken from the schedule rows.
            LoanDetail detail = LoanCalculator.Core.Calculates.LoanLord.GetLoanDetail(config.Loan, config.MonthCount, config.Rate, config.RepayMethod);
            menuStrip1.Visible = true;
            // Repay method 1 also shows the first month's amount and the reduction. Any other
            // method value shows only the total and the interest.
            if (config.RepayMethod == 1)
            {
                toolStripMenuItem3.Text = string.Concat(new string[]
                {
                    "",
                    config.Loan.ToString("").Trim(),
                    "",
                    Convert.ToString(config.MonthCount),
                    "",
                    Convert.ToString(config.RepayMethod),
                    "",
                    Convert.ToString(detail.Total),
                    "",
                    Convert.ToString(detail.FirstMonth),
                    "",
                    Convert.ToString(detail.Reduce),
                    "",
                    Convert.ToString(detail.Interest),
                    ""
                });
            }
            else
            {
                toolStripMenuItem3.Text = string.Concat(new string[]
                {
                    "",
                    config.Loan.ToString("").Trim(),
                    "",
                    Convert.ToString(config.MonthCount),
                    "",
                    Convert.ToString(config.RepayMethod),
                    "",
                    Convert.ToString(detail.Total),
                    "",
                    Convert.ToString(detail.Interest),
                    ""
                });
            }
        }
    }
}

/*
 * Lets the user change the monthly schedule shown in lvMonths. A prepayment on the selected month
 * deletes every later row and rebuilds them from the reduced balance, using the equal-payment or
 * the equal-principal calculator. A change of loan parameters recalculates the whole schedule
 * instead. Both paths end by saving the scheme and refreshing the interest summary in the status
 * label. The prepayment path also compares row count and total interest before and after, and
 * reports the months and interest saved.
 */
using LoanCalculator.Model;
using LoanCalculator.Utils;
using LoanCalculator.Core.DuoCi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {
        /// <summary>
        /// 对选中月份设置提前还款，并重新生成之后的还款计划
        /// </summary>
        private void SetPrepay()
        {
            CheckSelected();
            ListViewItem item = lvMonths.SelectedItems[0];
            MonthlyPaymentInfo mpi = item.Tag as MonthlyPaymentInfo;

            // The dialog is offered the balance rounded to cents, and the remainder after
            // prepayment is taken from this same rounded figure.
            decimal reAmount = Common.LoanRound(mpi.RemainCapital, 2);
            FrmSetPrepay setPrepay = new FrmSetPrepay(reAmount, mpi.RemainMonths);
            if (setPrepay.ShowDialog() != DialogResult.OK) return;

            // Row count and total interest are recorded before any row changes, and the summary
            // reports the differences; e.g. 240 rows before and 200 after gives 40 months saved.
            int countBefore = lvMonths.Items.Count;
            decimal interestBefore = calculateTotalInterest(lvMonths);
            Refresh();
            // Rates and remarks are read while all later rows still exist, because the loop below
            // deletes them; the rebuilt rows take their rates and remarks from this capture.
            var rates = ExtractRatesFromListView(lvMonths);
            var remarks = ExtractRemarksFromListView(lvMonths);

            // Removes every row after the selected one, counting down so the indexes of rows not
            // yet visited stay valid.
            for (int j = lvMonths.Items.Count - 1; j > item.Index; j--)
            {
                lvMonths.Items.RemoveAt(j);
            }

            decimal remain = reAmount - setPrepay.PrepayAmount;
            // A prepayment that covers the whole balance ends the loan at this month. No schedule
            // is rebuilt, the remaining month count becomes zero, and the zero or negative
            // remainder is stored as it is.
            if (remain <= 0)
            {
                mpi.PrepayAmount = setPrepay.PrepayAmount;
                mpi.PrepayPlan = "";
                mpi.RemainCapitalAP = remain;
                mpi.RemainMonthsAP = 0;
                lvMonths.BeginUpdate();
                item.Tag = mpi;
                SetLVItem(item, mpi);
                lvMonths.EndUpdate();
                SaveScheme(null);
                UpdateInterestSummary(lvMonths, toolStripStatusLabel1);

                int countAfter = lvMonths.Items.Count;
                decimal interestAfter = calculateTotalInterest(lvMonths);
                decimal monthsSaved = countBefore - countAfter;
                decimal interestSaved = interestBefore - interestAfter;

                FrmSetPrepaySummary fs = new FrmSetPrepaySummary(mpi.Date, setPrepay.PrepayAmount, "", interestSaved, monthsSaved);
                fs.ShowDialog();
                return;
            }

            mpi.PrepayAmount = setPrepay.PrepayAmount;
            // Only the shorten-term choice gets a plan label; keeping the term leaves the label
            // empty.
            mpi.PrepayPlan = setPrepay.IsShortenTerm ? "缩短年限" : "";
            mpi.RemainCapitalAP = remain;
            item.Tag = mpi;
            lvMonths.BeginUpdate();

            List<MonthlyDetail> list;
            // Shortening the term keeps the payment (BenXi) or the monthly principal (BenJin) and
            // lets the month count follow. Otherwise the remaining count is kept and the monthly
            // payment falls.
            if (mpi.RepayMethod == 0)
            {
                if (setPrepay.IsShortenTerm)
                {
                    list = BenXiCalc.GetMonthlyDetails(remain, mpi.Payment, mpi.Rate, mpi.Date);
                }
                else
                {
                    list = BenXiCalc.GetMonthlyDetails(remain, mpi.RemainMonths, mpi.Rate, mpi.Date);
                }
            }
            else
            {
                if (setPrepay.IsShortenTerm)
                {
                    list = BenJinCalc.GetMonthlyDetails(remain, mpi.Capital, mpi.Rate, mpi.Date);
                }
                else
                {
                    list = BenJinCalc.GetMonthlyDetails(remain, mpi.RemainMonths, mpi.Rate, mpi.Date);
                }
            }

            // The month count after prepayment is the length of the rebuilt schedule.
            mpi.RemainMonthsAP = list.Count;
            item.Tag = mpi;

            ListViewItem sameRateItem = null;
            foreach (var m in list)
            {
                MonthlyPaymentInfo info = new MonthlyPaymentInfo();
                // Numbered on from the selected month.
                info.Index = mpi.Index + m.Index;
                info.RemainMonths = m.MonthsLeft;
                info.RepayMethod = m.RepayMethod;
                info.Date = m.Date;
                // Each rebuilt month needs a rate captured from the old rows, keyed by the first
                // day of that month.
                info.Rate = rates[new DateTime(m.Date.Year, m.Date.Month, 1)];
                info.Payment = m.Payment;
                info.Capital = m.Capital;
                info.Interest = m.Interest;
                info.RemainCapital = m.CapitalLeft;

                ListViewItem newItem = AddLVItem(info, lvMonths);
                // The first rebuilt row that still has the selected month's rate is scrolled into
                // view after the loop.
                if (sameRateItem == null && info.Rate == mpi.Rate)
                {
                    sameRateItem = newItem;
                }
            }

            if (sameRateItem != null)
            {
                sameRateItem.EnsureVisible();
            }

            // Remarks captured before the rebuild are put back onto the new rows.
            ApplyRemarksForListView(lvMonths, remarks);
            lvMonths.EndUpdate();
            SaveScheme(null);

            DateTime prepayDate = mpi.Date;
            decimal prepayAmount = setPrepay.PrepayAmount;
            string prepayType = mpi.PrepayPlan;
            int count = lvMonths.Items.Count;
            decimal interest = calculateTotalInterest(lvMonths);
            // Count and interest are measured after the rebuilt list is finished and saved, so the
            // differences reflect the final schedule.
            decimal monthsShortened = countBefore - count;
            decimal interestLess = interestBefore - interest;
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);

            FrmSetPrepaySummary summary = new FrmSetPrepaySummary(prepayDate, prepayAmount, prepayType, interestLess, monthsShortened);
            summary.ShowDialog();
        }

        /// <summary>
        /// 设置贷款参数并重新计算
        /// </summary>
        private void SetLoanParameters()
        {
            FrmGeneralLoanParameters parameters = new FrmGeneralLoanParameters(null);
            if (parameters.ShowDialog() != DialogResult.OK) return;
            Refresh();
            LoanConfiginfo config = parameters.NewConfigInfo;
            // The new configuration is stored in the form's Tag before the menu is updated and the
            // schedule is recalculated from it.
            Tag = config;
            UpdateConfigNameMenu();
            DoCalculate(config);
            SaveScheme(null);
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);
        }
    }
}

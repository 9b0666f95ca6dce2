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
            PrepareEdit();
            ListViewItem item = iwaiq8YLbD.SelectedItems[0];
            MonthlyPaymentInfo mpi = item.Tag as MonthlyPaymentInfo;

            decimal reAmount = Common.LoanRound(mpi.ReAmount, 2);
            FrmSetPrepay setPrepay = new FrmSetPrepay(reAmount, Common.GetRemainMonths(mpi));
            if (setPrepay.ShowDialog() != DialogResult.OK) return;

            // Row count and total interest before the change. The summary reports the difference
            // from these.
            int countBefore = iwaiq8YLbD.Items.Count;
            decimal interestBefore = Common.GetTotalInterest(iwaiq8YLbD);
            Refresh();
            // Captured before any rows are removed. Each rebuilt row looks up its month here by
            // first-of-month key, so that month must already exist in the old schedule or the
            // lookup throws.
            var dicIntegerDate = GetListViewDicIntegerDate(iwaiq8YLbD);
            var dicRemark = GetListViewDicRemark(iwaiq8YLbD);

            // Deletes from the end so lower indexes stay valid. The selected month itself is kept.
            for (int j = iwaiq8YLbD.Items.Count - 1; j > item.Index; j--)
            {
                iwaiq8YLbD.Items.RemoveAt(j);
            }

            decimal remain = reAmount - setPrepay.PrepayAmount;
            // Zero or negative means the loan is paid off, so nothing is regenerated.
            // RemainCapitalAP may then hold a negative overpayment.
            if (remain <= 0)
            {
                mpi.PrepayAmount = setPrepay.PrepayAmount;
                mpi.PrepayType = "";
                mpi.RemainCapitalAP = remain;
                mpi.RemainMonthsAP = 0;
                iwaiq8YLbD.BeginUpdate();
                item.Tag = mpi;
                RefreshTotal(null);

                int countAfter = iwaiq8YLbD.Items.Count;
                decimal interestAfter = Common.GetTotalInterest(iwaiq8YLbD);
                // Months saved is the drop in row count. For example, 240 rows cut to 60 gives
                // 180.
                decimal monthsSaved = countBefore - countAfter;
                decimal interestSaved = interestBefore - interestAfter;

                FrmSetPrepaySummary fs = new FrmSetPrepaySummary(mpi.Date, setPrepay.PrepayAmount, "", interestSaved, monthsSaved);
                fs.ShowDialog();
                RefreshTotal(null);
                return;
            }

            mpi.PrepayAmount = setPrepay.PrepayAmount;
            mpi.PrepayType = setPrepay.IsShortenTerm ? "缩短年限" : "";
            mpi.RemainCapitalAP = remain;
            item.Tag = mpi;
            iwaiq8YLbD.BeginUpdate();

            List<MonthlyDetail> list;
            // Shortening the term recomputes a smaller month count. Otherwise the remaining count
            // is kept and the monthly payment falls.
            if (mpi.RepaySchedule == DuoCiRepaymentScheduleEnum.等额本息还款法)
            {
                if (setPrepay.IsShortenTerm)
                {
                    list = BenXiCalc.GetMonthlyDetails(remain, Common.GetShortenMonthsByBenXi(mpi), mpi.MonthReate, mpi.Date);
                }
                else
                {
                    list = BenXiCalc.GetMonthlyDetails(remain, Common.GetRemainMonths(mpi), mpi.MonthReate, mpi.Date);
                }
            }
            else
            {
                if (setPrepay.IsShortenTerm)
                {
                    list = BenJinCalc.GetMonthlyDetails(remain, Common.GetShortenMonthsByBenJin(mpi), mpi.MonthReate, mpi.Date);
                }
                else
                {
                    list = BenJinCalc.GetMonthlyDetails(remain, Common.GetRemainMonths(mpi), mpi.MonthReate, mpi.Date);
                }
            }

            mpi.RemainMonthsAP = list.Count;
            item.Tag = mpi;

            ListViewItem isFixItem = null;
            foreach (var m in list)
            {
                MonthlyPaymentInfo i = new MonthlyPaymentInfo();
                i.Sequence = m.Sequence;
                i.LoanMonth = m.LoanMonth;
                i.Date = m.Date;
                // The key is built from year and month only, so the day of m.Date does not affect
                // the lookup.
                i.TotalInterestAP = dicIntegerDate[new DateTime(m.Date.Year, m.Date.Month, 1)];
                i.TotalMoney = m.Total;
                i.BenJin = m.Capital;
                i.BenXi = m.Interest;
                i.ReAmount = m.Remain;
                i.LoanMoney = m.LoanMoney;
                i.MonthReate = m.MonthRate;
                i.IsPrepay = false;

                ListViewItem item1 = Common.AddToListView(i, iwaiq8YLbD);
                // Scrolls to the first new row whose monthly rate matches the selected row's rate.
                if (isFixItem == null && i.MonthReate == mpi.MonthReate)
                {
                    isFixItem = item1;
                }
            }

            if (isFixItem != null)
            {
                isFixItem.EnsureVisible();
            }

            // Remarks are reapplied from the saved copy because the rebuilt rows are new items.
            SetListViewDicRemark(iwaiq8YLbD, dicRemark);
            iwaiq8YLbD.EndUpdate();
            RefreshTotal(null);

            DateTime prepayDate = mpi.Date;
            decimal prepayAmount = setPrepay.PrepayAmount;
            string prepayType = mpi.PrepayType;
            int count = iwaiq8YLbD.Items.Count;
            decimal interest = Common.GetTotalInterest(iwaiq8YLbD);
            decimal v = countBefore - count;
            decimal m1 = interestBefore - interest;
            Common.ShowStatus(iwaiq8YLbD, Fxpiv5t0fJ);

            FrmSetPrepaySummary fs1 = new FrmSetPrepaySummary(prepayDate, prepayAmount, prepayType, m1, v);
            fs1.ShowDialog();
        }

        /// <summary>
        /// 设置贷款参数并重新计算
        /// </summary>
        private void SetLoanParameters()
        {
            FrmGeneralLoanParameters parameters = new FrmGeneralLoanParameters(null);
            if (parameters.ShowDialog() != DialogResult.OK) return;
            Refresh();
            LoanConfiginfo config = (LoanConfiginfo)parameters.Tag;
            // The config is stored in Tag before loading, and the schedule is then recalculated
            // from it.
            Tag = config;
            LoadLoanConfig(config);
            RefreshTotal(null);
            Calculate();
            Common.ShowStatus(iwaiq8YLbD, Fxpiv5t0fJ);
        }
    }
}

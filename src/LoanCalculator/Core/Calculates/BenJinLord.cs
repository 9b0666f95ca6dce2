/*
 * Builds an equal-principal loan schedule: every month repays loan / month of principal plus
 * interest on the principal still owed, so payments shrink over time. Calc produces the summary
 * figures, and GetLoanMonthlyDetails reuses Calc's total interest to fill per-month running
 * totals. GetLoan, GetRate and GetMonth invert the first-month payment formula to find one unknown
 * from the others. Rate is an annual percentage, turned into a monthly fraction by dividing by 100
 * and 12.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Core.Model;
using LoanCalculator.Utils;

namespace LoanCalculator.Core.Calculates
{
    /// <summary>
    /// 本金还款
    /// </summary>
    public class BenJinLord : ILoanCalc
    {
        public List<LoanMonthlyDetail> GetLoanMonthlyDetails(decimal loan,int month,decimal rate, DateTime? date = null)
        {
            // Without a date the schedule starts today; each entry is dated i months after the
            // start, so the first payment falls one month later.
            DateTime datetime = DateTime.Now.Date;
            if (date.HasValue)
                datetime = date.Value;

            List<LoanMonthlyDetail> list = new List<LoanMonthlyDetail>();
            decimal monthlyRate = rate / 100 / 12;

            // Calc rounds this total to two places; it is the base for PaidInterestPercent and
            // RemainInterest.
            decimal totalInterest = this.Calc(loan, month, rate).Interest;

            // A month of zero throws DivideByZeroException here, because this is decimal division.
            decimal monthCaptail = loan / month;
            decimal remainCaptial = loan;
            decimal totalCaptial = 0;
            decimal paidInterest = 0;
            for(int i=1;i<=month;i++)
            {
                LoanMonthlyDetail detail = new LoanMonthlyDetail();
                detail.Index = i;
                detail.Date = datetime.AddMonths(i);
                // Year is 1-based: Index 12 gives 12 / 12 = 1 with no remainder, so Year 1; Index
                // 13 gives 1 + 1 = 2.
                detail.Year = detail.Index / 12;
                if (detail.Index % 12 != 0)
                    detail.Year = detail.Year + 1;
                // Interest is charged on the balance before this month's principal is deducted.
                // Example: 120000 over 12 months at rate 6 gives a monthly rate of 0.005, first
                // interest 600 and payment 10600, then 110000 * 0.005 = 550.
                decimal monthlyInterest = remainCaptial * monthlyRate;
                decimal monthlyProperCaptial = monthCaptail;
                decimal monthlyTotalPayment = monthlyProperCaptial + monthlyInterest;
                detail.Payment = monthlyTotalPayment;
                detail.Capital = monthlyProperCaptial;
                detail.Interest = monthlyInterest;
                totalCaptial += monthlyProperCaptial;
                paidInterest += monthlyInterest;
                remainCaptial -= monthlyProperCaptial;
                detail.PaidCapital = totalCaptial;
                detail.PaidInterest = paidInterest;
                detail.PaidInterestPercent = totalInterest == 0 ? 0 : paidInterest / totalInterest;
                detail.RemainCapital = remainCaptial;
                detail.RemainInterest = totalInterest - paidInterest;
                detail.RemainMonths = month - i;
                list.Add(detail);
            }

            return list;
        }

        public LoanDetail Calc(decimal loan, int month, decimal rate)
        {
            decimal monthlyRate = rate / 100 / 12;
            LoanDetail loanDetail = new LoanDetail() { RepayMethod = 1};
            loanDetail.Loan = loan;
            loanDetail.Month = month;
            loanDetail.Rate = rate;
            loanDetail.Reduce = 0M;
            decimal monthCaptail = loan / month;
            //偿还总利息
            decimal totalInterest = 0;

            for(int i=1;i<=month;i++)
            {
                //剩余本金的当月利息
                decimal monthlyInterest = (loan - monthCaptail * (i - 1)) * monthlyRate;
                decimal monthlyTotalPayment = monthCaptail + monthlyInterest;
                if (i == 1)
                    loanDetail.FirstMonth = monthlyTotalPayment;
                if (i == 2)
                    loanDetail.Reduce = Common.Round(loanDetail.FirstMonth - monthlyTotalPayment, 2);
                if (i == month)
                    loanDetail.LastMonth = Common.Round(monthlyTotalPayment, 2);
                totalInterest += monthlyInterest;
            }

            loanDetail.Interest = Common.Round(totalInterest, 2);
            loanDetail.Total = Common.Round((loan + totalInterest),2);
            // Saving compares BenXiLord's interest with this method's unrounded total interest.
            decimal saving = new BenXiLord().Calc(loan, month, rate).Interest - totalInterest;
            loanDetail.Saving = Common.Round(saving, 2);

            return loanDetail;
        }

        public int GetNewMonth(decimal monthlyCapital,decimal loan)
        {
            // Rounds up so that a partial final month counts, e.g. 100000 / 30000 = 3.33 gives 4.
            int month = (int)Math.Ceiling(loan / monthlyCapital);
            return month;
        }

        public decimal GetLoan(decimal payment, int month,decimal rate)
        {
            if (month <= 0)
                throw new ArgumentException("分期不能小于0");
            if (rate < 0)
                throw new ArgumentException("利率不能小于0");
            decimal monthlyRate = rate / 100 / 12;
            if(monthlyRate == 0)
                return payment * month;
            // From payment = loan / month + loan * monthlyRate: 10600 / (1/12 + 0.005) = 120000.
            decimal rawLoan = payment / (1M / month + monthlyRate);
            decimal loan = Math.Round(rawLoan,2,MidpointRounding.AwayFromZero);
            return loan;
        }

        public decimal GetRate(decimal loan,decimal payment, int month)
        {
            // Uses the first-month payment: 10600 - 10000 = 600, and 600 / 120000 * 1200 = 6.
            decimal monthlyInterest = payment - (loan / month);
            return Math.Round((monthlyInterest / loan * 12 * 100), 5, MidpointRounding.AwayFromZero);
        }

        public int GetMonth(decimal loan, decimal payment, decimal rate)
        {
            decimal monthlyRate = rate / 100 / 12;
            // Solves the first-month formula for month: 120000 / (10600 - 600) = 12. A payment
            // equal to the first month's interest throws on division by zero, and a smaller one
            // gives a negative count.
            decimal rawMonth = loan / (payment - loan * monthlyRate);
            int month = (int)Math.Ceiling(rawMonth);
            return month;
        }
    }
}

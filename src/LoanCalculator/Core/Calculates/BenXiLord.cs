using System;
using System.Collections.Generic;
using LoanCalculator.Utils;

namespace LoanCalculator.Core.Calculates
{
    /// <summary>
    /// Equal-installment repayment: every month pays the same amount, and rates passed in are
    /// annual percentages.
    /// </summary>
    public class BenXiLord : ILoanCalc
    {
        public List<Model.LoanMonthlyDetail> GetLoanMonthlyDetails(decimal loan, int month, decimal rate, DateTime? date = null)
        {
            // Without a date the schedule starts today, and row i is dated i months after the
            // start.
            DateTime d = DateTime.Now.Date;
            DateTime? nullable;
            bool flag = date != null;
            if (flag)
            {
                nullable = date;
                d = nullable.Value;
            }
            List<Model.LoanMonthlyDetail> list = new List<Model.LoanMonthlyDetail>();
            // This converts an annual percent to a monthly fraction, e.g. 6 gives 0.005.
            decimal num = rate / 100.0M / 12.0M;
            decimal num2 = GetPayment(loan, month, num);
            // This total is rounded to cents while the running sums below are not, so the last
            // RemainInterest can be a rounding remainder rather than zero.
            decimal num3 = Calc(loan, month, rate).Interest;
            decimal num4 = loan;
            decimal num5 = 0M;
            decimal num6 = 0M;
            for (int i = 1; i <= month; i++)
            {
                Model.LoanMonthlyDetail item = new Model.LoanMonthlyDetail();
                item.Index = i;
                item.Date = d.AddMonths(i);
                // Year is 1-based: months 1–12 give year 1, and month 13 gives year 2.
                item.Year = item.Index / 12;
                bool flag2 = item.Index % 12 > 0;
                bool flag3 = flag2;
                if (flag3)
                {
                    item.Year++;
                }
                decimal num7 = num4 * num;
                decimal num8 = num2 - num7;
                item.Payment = num2;
                item.Capital = num8;
                item.Interest = num7;
                num5 += num8;
                num6 += num7;
                num4 -= num8;
                item.PaidCapital = num5;
                item.PaidInterest = num6;
                item.PaidInterestPercent = num3 == 0M ? 0M : num6 / num3;
                item.RemainCapital = num4;
                item.RemainMonths = month - i;
                item.RemainInterest = num3 - item.PaidInterest;
                list.Add(item);
            }
            return list;
        }
        public Model.LoanDetail Calc(decimal loan, int month, decimal rate)
        {
            decimal value = rate / 100.0M / 12.0M;
            Model.LoanDetail loanDetail = new Model.LoanDetail();
            loanDetail.RepayMethod = 0;
            loanDetail.Loan = loan;
            loanDetail.Month = month;
            loanDetail.Rate = rate;
            decimal loan2 = GetPayment(loan, month, value);
            loanDetail.FirstMonth = Common.Round(loan2, 2);
            loanDetail.LastMonth = Common.Round(loan2, 2);
            loanDetail.Reduce = 0M;
            decimal num = CalcInterest(month, value, loan, loan2);
            loanDetail.Interest = Common.Round(num, 2);
            loanDetail.Total = Common.Round(loanDetail.Loan + loanDetail.Interest, 2);
            return loanDetail;
        }
        private decimal CalcInterest(int month, decimal monthlyRate, decimal loan, decimal payment)
        {
            decimal num = loan;
            decimal num2 = 0M;
            int num3 = 1;
            while (num3 <= month)
            {
                decimal d = num * monthlyRate;
                num -= payment - d;
                num2 += d;
                num3++;
            }
            return num2;
        }
        /// <summary>
        /// Annuity payment loan*r*(1+r)^n/((1+r)^n-1), e.g. 120000 over 12 months at r 0.01 gives
        /// about 10661.85. A zero rate repays the loan in equal parts.
        /// </summary>
        public static decimal GetPayment(decimal loan, int month, decimal monthlyRate)
        {
            if (monthlyRate == 0M)
                return loan / month;
            decimal num2 = 1M;
            int i = 0;
            while (i < month)
            {
                num2 *= 1M + monthlyRate;
                i++;
            }
            decimal num3 = loan * monthlyRate * num2;
            return num3 / (num2 - 1M);
        }
        public decimal GetLoan(decimal payment, int months, decimal rate)
        {
            bool flag = months <= 0;
            if (flag)
            {
                throw new ArgumentException("年限必须大于0");
            }
            bool flag2 = rate < 0M;
            if (flag2)
            {
                throw new ArgumentException("参数错误");
            }
            decimal d = rate / 100M / 12M;
            bool flag3 = d == 0M;
            if (flag3)
            {
                // With no interest the loan is just the sum of the payments.
                return payment * months;
            }
            double pow = Math.Pow((double)(1M + d), months);
            decimal num = payment * ((decimal)pow - 1M) / (d * (decimal)pow);
            return Math.Round(num, 2, MidpointRounding.AwayFromZero);
        }
        public decimal GetRate(decimal loan, decimal payment, int month)
        {
            decimal num = (Model.LoanRate.Calc(month, payment, loan) * 12M) * 100M;
            return Math.Round(num, 5, MidpointRounding.AwayFromZero);
        }
        public int GetMonth(decimal loan, decimal payment, decimal rate)
        {
            decimal num = rate / 100M / 12M;
            if (num == 0M)
                return (int)Math.Ceiling(loan / payment);
            // The payment must exceed the first month's interest loan*num, or the ratio has no
            // positive log. Math.Ceiling counts a final partial month as a whole one.
            decimal d = payment / (payment - loan * num);
            decimal newBase = 1.0M + num;
            return (int)Math.Ceiling(DecimalMath.Log(d, newBase));
        }
    }
}

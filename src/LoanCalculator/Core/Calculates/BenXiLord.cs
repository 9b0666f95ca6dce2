/*
 * Computes an equal-payment loan, in which every month pays the same annuity amount. GetPayment
 * derives that amount for both Calc, which builds the rounded summary, and GetLoanMonthlyDetails,
 * which splits each payment into interest on the remaining capital and capital repaid. GetLoan,
 * GetRate and GetMonth solve the same relation for the loan, the rate or the term. Rates arrive as
 * annual percentages and become monthly fractions by dividing by 100 and 12.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Utils;

namespace LoanCalculator.Core.Calculates
{
    public class BenXiLord : ILoanCalc
    {
        public List<Model.LoanMonthlyDetail> GetLoanMonthlyDetails(decimal loan, int month, decimal rate, DateTime? date = null)
        {
            // The schedule starts from today's date unless a start date is given, and the first
            // row falls one month after that start.
            DateTime d = DateTime.Now.Date;
            if (date != null)
            {
                d = date.Value;
            }
            List<Model.LoanMonthlyDetail> list = new List<Model.LoanMonthlyDetail>();
            // An annual rate of 12 becomes 12/100/12 = 0.01 per month.
            decimal monthlyRate = rate / 100.0M / 12.0M;
            decimal payment = GetPayment(loan, month, monthlyRate);
            // This total comes from Calc, so it is rounded to cents while the paid interest below
            // is not. The last RemainInterest can therefore be a small residue rather than exactly
            // zero.
            decimal totalInterest = Calc(loan, month, rate).Interest;
            decimal remainCapital = loan;
            decimal paidCapital = 0M;
            decimal paidInterest = 0M;
            for (int i = 1; i <= month; i++)
            {
                Model.LoanMonthlyDetail item = new Model.LoanMonthlyDetail();
                item.Index = i;
                item.Date = d.AddMonths(i);
                // Year counts from 1. Index 12 gives 12/12 = 1 with no remainder, so year 1. Index
                // 13 gives 1 plus 1 for the remainder, so year 2.
                item.Year = item.Index / 12;
                if (item.Index % 12 > 0)
                {
                    item.Year++;
                }
                // Interest is charged on the capital still owed, so with a fixed payment the
                // interest share falls and the capital share grows month by month.
                decimal interest = remainCapital * monthlyRate;
                decimal capital = payment - interest;
                item.Payment = payment;
                item.Capital = capital;
                item.Interest = interest;
                paidCapital += capital;
                paidInterest += interest;
                remainCapital -= capital;
                item.PaidCapital = paidCapital;
                item.PaidInterest = paidInterest;
                // A zero total interest, as with a zero rate, would divide by zero, so the percent
                // is set to 0 instead.
                item.PaidInterestPercent = totalInterest == 0M ? 0M : paidInterest / totalInterest;
                item.RemainCapital = remainCapital;
                item.RemainMonths = month - i;
                item.RemainInterest = totalInterest - item.PaidInterest;
                list.Add(item);
            }
            return list;
        }
        public Model.LoanDetail Calc(decimal loan, int month, decimal rate)
        {
            decimal monthlyRate = rate / 100.0M / 12.0M;
            Model.LoanDetail loanDetail = new Model.LoanDetail();
            loanDetail.RepayMethod = 0;
            loanDetail.Loan = loan;
            loanDetail.Month = month;
            loanDetail.Rate = rate;
            decimal payment = GetPayment(loan, month, monthlyRate);
            loanDetail.FirstMonth = Common.Round(payment, 2);
            loanDetail.LastMonth = Common.Round(payment, 2);
            loanDetail.Reduce = 0M;
            // Interest is summed from the unrounded payment and rounded only once.
            decimal interest = CalcInterest(month, monthlyRate, loan, payment);
            loanDetail.Interest = Common.Round(interest, 2);
            loanDetail.Total = Common.Round(loanDetail.Loan + loanDetail.Interest, 2);
            return loanDetail;
        }
        private decimal CalcInterest(int month, decimal monthlyRate, decimal loan, decimal payment)
        {
            decimal remainCapital = loan;
            decimal totalInterest = 0M;
            int i = 1;
            while (i <= month)
            {
                decimal interest = remainCapital * monthlyRate;
                remainCapital -= payment - interest;
                totalInterest += interest;
                i++;
            }
            return totalInterest;
        }
        /// <summary>
        /// Annuity payment loan*r*(1+r)^n/((1+r)^n-1), e.g. 120000 over 12 months at r 0.01 gives
        /// about 10661.85. A zero rate repays the loan in equal parts.
        /// </summary>
        public static decimal GetPayment(decimal loan, int month, decimal monthlyRate)
        {
            if (monthlyRate == 0M)
                return loan / month;
            decimal growth = 1M;
            int i = 0;
            while (i < month)
            {
                growth *= 1M + monthlyRate;
                i++;
            }
            return loan * monthlyRate * growth / (growth - 1M);
        }
        public decimal GetLoan(decimal payment, int months, decimal rate)
        {
            if (months <= 0)
            {
                throw new ArgumentException("年限必须大于0");
            }
            if (rate < 0M)
            {
                throw new ArgumentException("参数错误");
            }
            decimal monthlyRate = rate / 100M / 12M;
            if (monthlyRate == 0M)
            {
                return payment * months;
            }
            // The present value of the annuity is loan = payment*((1+r)^n-1)/(r*(1+r)^n). With a
            // payment of 10661.85, 12 months and a rate of 12, this gives about 120000. The power
            // is computed in double and cast back to decimal.
            double pow = Math.Pow((double)(1M + monthlyRate), months);
            decimal loan = payment * ((decimal)pow - 1M) / (monthlyRate * (decimal)pow);
            return Math.Round(loan, 2, MidpointRounding.AwayFromZero);
        }
        public decimal GetRate(decimal loan, decimal payment, int month)
        {
            // The monthly result is multiplied by 12 and 100, which reverses the
            // percent-to-monthly conversion, and is kept to five decimals.
            decimal annualRate = Model.LoanRate.Calc(month, payment, loan) * 12M * 100M;
            return Math.Round(annualRate, 5, MidpointRounding.AwayFromZero);
        }
        public int GetMonth(decimal loan, decimal payment, decimal rate)
        {
            decimal monthlyRate = rate / 100M / 12M;
            if (monthlyRate == 0M)
                return (int)Math.Ceiling(loan / payment);
            // The payment must exceed the first month's interest loan*monthlyRate, or the ratio has
            // no positive log. Math.Ceiling counts a final partial month as a whole one.
            decimal ratio = payment / (payment - loan * monthlyRate);
            decimal newBase = 1.0M + monthlyRate;
            // This solves (1+r)^n = ratio for n with a logarithm in base 1+r.
            return (int)Math.Ceiling(DecimalMath.Log(ratio, newBase));
        }
    }
}

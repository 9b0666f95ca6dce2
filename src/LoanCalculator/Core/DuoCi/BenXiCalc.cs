/*
 * Builds equal-instalment schedules, where the payment stays fixed and the split between interest
 * and capital shifts as the balance falls. One overload takes the term and gets the payment from
 * BenXiLord.GetPayment; the other takes the payment and derives the term. Rows carry RepayMethod
 * 0, and BenJinCalc.Calculate fills their running totals.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Core.Model;

namespace LoanCalculator.Core.DuoCi
{
    public class BenXiCalc
    {
        public static List<MonthlyDetail> GetMonthlyDetails(decimal loan, int months, decimal rate, DateTime date)
        {
            var list = new List<MonthlyDetail>();
            if (loan == 0m) return list;
            decimal monthlyRate = rate / 100 / 12;
            decimal a = Core.Calculates.BenXiLord.GetPayment(loan, months, monthlyRate);
            decimal b = loan;
            for (int i = 1; i <= months; i++)
            {
                // Interest is on the opening balance and the rest of the fixed payment repays
                // capital, so the capital share grows each month.
                decimal d = b * monthlyRate;
                decimal c = a - d;
                b -= c;
                var detail = new MonthlyDetail()
                {
                    Index = i,
                    Date = date.AddMonths(i),
                    Capital = c, Interest = d, CapitalLeft = b,
                    MonthsLeft = months - i,
                    Payment = a,
                    RepayMethod = 0
                };
                list.Add(detail);
            }
            BenJinCalc.Calculate(list);
            return list;
        }
        /// <summary>
        /// payment must exceed the first month's interest (loan × monthly rate), or the logarithm
        /// has no finite value. With no interest the term is loan / payment, rounded up.
        /// </summary>
        public static List<MonthlyDetail> GetMonthlyDetails(decimal loan, decimal payment, decimal rate, DateTime date)
        {
            var list = new List<MonthlyDetail>();
            if (loan == 0m) return list;
            decimal monthlyRate = rate / 100 / 12;
            // Solves the annuity formula for the term, n = ln(P / (P - L·r)) / ln(1 + r), in
            // double: loan 10000, payment 2000 and monthly rate 0.01 give about 5.16, so 6 months.
            double temp = Math.Log((double)payment / ((double)payment - (double)loan * (double)monthlyRate)) / Math.Log(1 + (double)monthlyRate);
            // At zero rate the formula is ln(1) / ln(1), so temp is ignored and the plain loan /
            // payment count is used.
            int months1 = monthlyRate == 0m ? (int)Math.Ceiling(loan / payment) : (int)Math.Ceiling(temp);
            decimal b = loan;
            for (int i = 1; i < months1; i++)
            {
                decimal d = b * monthlyRate;
                decimal c = payment - d;
                b -= c;
                var detail = new MonthlyDetail()
                {
                    Index = i,
                    Date = date.AddMonths(i),
                    Capital = c, Interest = d, CapitalLeft = b,
                    MonthsLeft = months1 - i,
                    Payment = payment,
                    RepayMethod = 0
                };
                list.Add(detail);
            }
            // The final row pays the remaining balance plus its interest, so its payment can be
            // smaller than the fixed one; in the example five rows of 2000 come before it.
            decimal capital = b;
            decimal interest = b * monthlyRate;
            decimal payment1 = b + interest;
            var detail1 = new MonthlyDetail()
            {
                Index = months1,
                Date = date.AddMonths(months1),
                Capital = capital, Interest = interest, CapitalLeft = 0m,
                MonthsLeft = 0,
                Payment = payment1,
                RepayMethod = 0
            };
            list.Add(detail1);
            BenJinCalc.Calculate(list);
            return list;
        }
    }
}

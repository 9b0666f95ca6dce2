/*
 * Builds equal-principal loan schedules, where each month repays the same capital plus interest on
 * the balance still owed. One overload fixes the term and the other fixes the monthly capital and
 * derives the term. Both tag rows RepayMethod 1 and pass the list to Calculate, which BenXiCalc
 * also reuses. The first instalment is dated one month after the given date.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Core.Model;

namespace LoanCalculator.Core.DuoCi
{
    public class BenJinCalc
    {
        public static List<MonthlyDetail> GetMonthlyDetails(decimal loan, int months, decimal rate, DateTime date)
        {
            var list = new List<MonthlyDetail>();
            if (loan == 0m) return list;
            // Annual percentage to monthly fraction: a rate of 6 gives 6 / 100 / 12 = 0.005.
            decimal monthlyRate = rate / 100 / 12;
            decimal c = loan / months;
            decimal b = loan;
            for (int i = 1; i <= months; i++)
            {
                // Interest is on the balance before this month's capital comes off: loan 12000
                // over 12 months at rate 6 gives month 1 as 1000 capital plus 60 interest, leaving
                // 11000, and month 2 interest of 55.
                decimal d = b * monthlyRate;
                decimal p = c + d;
                b -= c;
                var detail = new MonthlyDetail()
                {
                    Index = i,
                    Date = date.AddMonths(i),
                    Capital = c, Interest = d, CapitalLeft = b,
                    MonthsLeft = months - i,
                    Payment = p,
                    RepayMethod = 1
                };
                list.Add(detail);
            }
            Calculate(list);
            return list;
        }
        public static List<MonthlyDetail> GetMonthlyDetails(decimal loan, decimal payment, decimal rate, DateTime date)
        {
            var list = new List<MonthlyDetail>();
            if (loan == 0m) return list;
            decimal monthlyRate = rate / 100 / 12;
            // The term is the number of capital payments needed, rounded up: loan 10000 with
            // payment 3000 gives Ceiling(3.33) = 4 months.
            int months1 = (int)Math.Ceiling(loan / payment);
            decimal c = payment;
            decimal b = loan;
            // Only the first months1 - 1 rows repay the full amount; the row built after the loop
            // takes the leftover balance, 1000 in the example above, plus interest on it, and so
            // closes at 0.
            for (int i = 1; i < months1; i++)
            {
                decimal d = b * monthlyRate;
                decimal p = c + d;
                b -= c;
                var detail = new MonthlyDetail()
                {
                    Index = i,
                    Date = date.AddMonths(i),
                    Capital = c, Interest = d, CapitalLeft = b,
                    MonthsLeft = months1 - i,
                    Payment = p,
                    RepayMethod = 1
                };
                list.Add(detail);
            }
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
                RepayMethod = 1
            };
            list.Add(detail1);
            Calculate(list);
            return list;
        }
        /// <summary>
        /// Fills the running totals in place. Two passes are needed because each row's share of
        /// interest needs the overall total first; with no interest at all the share is 0.
        /// </summary>
        public static void Calculate(List<MonthlyDetail> list)
        {
            decimal interest = 0m;
            foreach (var item in list)
            {
                interest += item.Interest;
            }
            decimal interestPaid = 0m;
            decimal capitalPaid = 0m;
            foreach (var item in list)
            {
                interestPaid += item.Interest;
                capitalPaid += item.Capital;
                item.InterestPaid = interestPaid;
                // The share reaches 1 on the last row; 60 paid out of 390 total interest gives
                // about 0.154.
                item.InterestPaidP = interest == 0m ? 0m : interestPaid / interest;
                item.InterestLeft = interest - interestPaid;
                item.CapitalPaid = capitalPaid;
            }
        }
    }
}

/*
 * Works out how one or more prepayments change a loan's interest. Calc reads the loan terms and
 * the prepayment list from one argument string, records the interest of the untouched loan and
 * builds the baseline schedule. It then passes the schedule through ApplyPrepay once per
 * prepayment, each working on the previous result, and stores the remaining interest and the
 * difference in a DuoCiResult.
 */
using System;
using System.Collections.Generic;

using LoanCalculator.Core.Model;
namespace LoanCalculator.Core.DuoCi
{
    public class DuoCiCalc
    {
        public static DuoCiResult Calc(string args)
        {
            var result = new DuoCiResult();
            decimal loan = PrepayArgsParser.GetLoan(args);
            int months = PrepayArgsParser.GetMonth(args);
            decimal rate = PrepayArgsParser.GetRate(args);
            int repayMethod = PrepayArgsParser.GetRepayMethod(args);
            DateTime date = PrepayArgsParser.GetContractDate(args);
            List<MonthlyDetail> detailsUntilPrepay = null;
            // Method 0 is equal instalments; any other value takes the equal-principal branch.
            if (repayMethod == 0)
            {
                result.OriginalInterest = new LoanCalculator.Core.Calculates.BenXiLord().Calc(loan, months, rate).Interest;
                detailsUntilPrepay = TiQianCalc.GetMonthlyDetailsByMonths(0, loan, months, rate, date);
            }
            else
            {
                result.OriginalInterest = new LoanCalculator.Core.Calculates.BenJinLord().Calc(loan, months, rate).Interest;
                detailsUntilPrepay = TiQianCalc.GetMonthlyDetailsByMonths(1, loan, months, rate, date);
            }

            List<PrepayInfo> prepayList = PrepayArgsParser.GetPrepayInfos(args);
            // Prepayments apply in the order the parser returns them; a later one only finds its
            // month if an earlier one did not end the schedule before it.
            foreach (var item in prepayList)
            {
                detailsUntilPrepay = ApplyPrepay(rate, repayMethod, detailsUntilPrepay, item);
            }
            result.MonthlyDetails = detailsUntilPrepay;
            // Summed over the rebuilt rows, so interest paid before each prepayment is counted
            // too.
            decimal interest = 0m;
            foreach (var item in detailsUntilPrepay)
            {
                interest += item.Interest;
            }
            result.CurrentInterest = interest;
            result.InterestSaved = result.OriginalInterest - result.CurrentInterest;
            return result;
        }

        /// <summary>
        /// Rebuilds the schedule for one prepayment. Rows up to and including its month are kept,
        /// and everything after is replaced by the recomputed remainder. A prepayment in no
        /// instalment's month leaves the schedule as it is.
        /// </summary>
        private static List<MonthlyDetail> ApplyPrepay(decimal rate, int repayMethod, List<MonthlyDetail> detailsUntilPrepay, PrepayInfo item)
        {
            List<MonthlyDetail> list = new List<MonthlyDetail>();
            for (int i = 0; i < detailsUntilPrepay.Count; i++)
            {
                var detail = detailsUntilPrepay[i];
                list.Add(detail);
                // Rows match on year and month only, so the day of the prepayment date does not
                // matter.
                if (item.PrepayDate.ToString("yyyy-MM") == detail.Date.ToString("yyyy-MM"))
                {
                    // The cap is written back into the PrepayInfo, so the caller's object ends up
                    // holding the clipped amount.
                    if (item.PrepayAmount > detail.CapitalLeft)
                        item.PrepayAmount = detail.CapitalLeft;
                    detail.TiQian = new TiQianInfo() { Date = detail.Date, PrepayMethod = item.PrepayMethod, PrepayPlan = item.PrepayPlan };
                    // Method 0 settles the whole remaining balance; with no rows added, the break
                    // below ends the schedule at this row.
                    if (item.PrepayMethod == 0)
                    {
                        detail.TiQian.Amount = detail.CapitalLeft;
                        detail.TiQian.CapitalLeft = 0m;
                        detail.TiQian.MonthsLeft = 0;
                    }
                    else
                    {
                        // Plan 0 keeps the remaining number of months and recomputes smaller
                        // payments on the reduced balance, starting from this row's date.
                        if (item.PrepayPlan == 0)
                        {
                            detail.TiQian.Amount = item.PrepayAmount;
                            detail.TiQian.CapitalLeft = detail.CapitalLeft - detail.TiQian.Amount;
                            detail.TiQian.MonthsLeft = detail.MonthsLeft;
                            List<MonthlyDetail> listRest = TiQianCalc.GetMonthlyDetailsByMonths(repayMethod, detail.TiQian.CapitalLeft, detail.TiQian.MonthsLeft, rate, detail.Date);
                            detail.TiQian.NewMonths = listRest.Count;
                            list.AddRange(listRest);
                        }
                        else
                        {
                            detail.TiQian.Amount = item.PrepayAmount;
                            detail.TiQian.CapitalLeft = detail.CapitalLeft - detail.TiQian.Amount;
                            detail.TiQian.MonthsLeft = detail.MonthsLeft;
                            // The other plan keeps the monthly amount and lets the term shrink:
                            // the whole payment for equal instalments, but only the capital share
                            // for equal principal, since that is the part held constant there.
                            decimal payment = repayMethod == 0 ? detail.Payment : detail.Capital;
                            List<MonthlyDetail> listRest = TiQianCalc.GetMonthlyDetailsByPayment(repayMethod, detail.TiQian.CapitalLeft, payment, rate, detail.Date);
                            detail.TiQian.NewMonths = listRest.Count;
                            list.AddRange(listRest);
                        }
                    }
                    break;
                }
            }
            return list;
        }
    }
    /// <summary>
    /// Calc fills the interest figures and the schedule; it does not set Success or Message.
    /// </summary>
    public class DuoCiResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public decimal OriginalInterest { get; set; }
        public decimal CurrentInterest { get; set; }
        public decimal InterestSaved { get; set; }
        public List<MonthlyDetail> MonthlyDetails { get; set; }
    }
}

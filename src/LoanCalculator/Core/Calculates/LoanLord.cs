/*
 * Routes loan calculations by repayment method. Method 0 goes to BenXiLord and any other value to
 * BenJinLord, both for the LoanDetail summary and for the monthly schedule.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Core.Model;

namespace LoanCalculator.Core.Calculates
{
    /// <summary>
    /// LoanLord
    /// </summary>
    public class LoanLord
    {
        /// <param name="loan">贷款额</param>
        /// <param name="month">期限(月)</param>
        /// <param name="rate">利率</param>
        /// <param name="repaymethod">0:本息,1:本金</param>
        public static LoanDetail GetLoanDetail(decimal loan, int month, decimal rate, int repaymethod)
        {
            LoanDetail loanDetail = null;

            // Any nonzero repaymethod, not only 1, selects BenJinLord.
            if (repaymethod == 0)
            {
                loanDetail = new BenXiLord().Calc(loan, month, rate);//本息
            }
            else
            {
                loanDetail = new BenJinLord().Calc(loan, month, rate);//本金
            }

            return loanDetail;
        }

        /// <summary>
        /// date is passed unchanged, possibly null, to the chosen calculator's schedule method.
        /// </summary>
        public static List<LoanMonthlyDetail> GetLoanMonthlyDetails(decimal loan, int month, decimal rate, int repaymethod, DateTime? date = null)
        {
            if (repaymethod == 0)
                return new BenXiLord().GetLoanMonthlyDetails(loan, month, rate, date);//本息
            else
                return new BenJinLord().GetLoanMonthlyDetails(loan, month, rate, date);//本金
        }
    }
}

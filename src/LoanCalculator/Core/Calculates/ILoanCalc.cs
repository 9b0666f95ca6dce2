/*
 * Declares a loan calculator contract that builds a monthly schedule or summary from principal,
 * term and rate, and solves for principal, rate or month count given a payment.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Model;
using LoanCalculator.Core.Model;

namespace LoanCalculator.Core.Calculates
{
    /// <summary>
    /// 利息计算接口
    /// </summary>
    public interface ILoanCalc
    {
        /// <summary>
        /// The start date is optional, and its default is left to each implementation.
        /// </summary>
        List<LoanMonthlyDetail> GetLoanMonthlyDetails(decimal loan, int month, decimal rate, DateTime? date = null);

        //抽象方法不能有方法体
        LoanDetail Calc(decimal loan, int month, decimal rate);

        decimal GetLoan(decimal payment, int months, decimal rate);
        decimal GetRate(decimal loan, decimal payment, int month);
        int GetMonth(decimal loan, decimal payment, decimal rate);
    }
}

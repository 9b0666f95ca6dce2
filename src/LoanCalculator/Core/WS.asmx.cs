/*
 * Exposes web methods that compute loan and fee figures by handing their inputs to two calculator
 * instances and to static calculators. GetLoans, GetRates and GetMonths run the same question
 * through both calculators and return a two-element array. GetPrepayResult builds the full
 * schedule for the chosen repayment method and finds the installment in the prepay month. It then
 * compares the interest still owed with the interest of a new loan on the capital left after the
 * prepayment. GetNewLoan builds a schedule from the DuoCi calculators and sums it into totals.
 */
using LoanCalculator.Core.Calculates;
using LoanCalculator.Core.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.Services;

namespace LoanCalculator.Core
{
    [System.ComponentModel.ToolboxItem(false)]
    public partial class WS
    {
        /// <summary>
        /// Shared by the comparison methods, and used by GetPrepayResult whenever repayMethod is
        /// not 0.
        /// </summary>
        public BenJinLord _benJinLord;
        public BenXiLord _benxiLord;
        /// <summary>
        /// Both calculators are assigned here, so every web method on this instance reuses the same
        /// two objects.
        /// </summary>
        public WS()
        {
            _benJinLord = new BenJinLord();
            _benxiLord = new BenXiLord();
            InitializeComponent();
        }

        [WebMethod]
        public string Hello(string msg = "hello")
        {
            // ToUpper uses the current culture's casing rules.
            return msg.ToUpper();
        }

        [WebMethod]
        public decimal[] GetLoans(decimal payment, int month, decimal rate)
        {
            // Element 0 always comes from BenJinLord and element 1 from BenXiLord, the same order
            // used by GetRates and GetMonths.
            decimal loan = _benJinLord.GetLoan(payment, month, rate);
            decimal loanX = _benxiLord.GetLoan(payment, month, rate);
            return new decimal[] { loan, loanX };
        }

        [WebMethod]
        public decimal[] GetRates(decimal loan, decimal payment, int month)
        {
            decimal rate = _benJinLord.GetRate(loan, payment, month);
            decimal rateX = _benxiLord.GetRate(loan, payment, month);
            return new decimal[] { rate, rateX };
        }

        [WebMethod]
        public int[] GetMonths(decimal loan, decimal payment, decimal rate)
        {
            int month = _benJinLord.GetMonth(loan, payment, rate);
            int monthX = _benxiLord.GetMonth(loan, payment, rate);
            return new int[] { month, monthX };
        }

        [WebMethod]
        public LoanDetail GetBenJin(decimal loan, int month, decimal rate)
        {
            return _benJinLord.Calc(loan, month, rate);
        }
        [WebMethod]
        public LoanDetail GetBenXi(decimal loan, int month, decimal rate)
        {
            return _benxiLord.Calc(loan, month, rate);
        }

        [WebMethod]
        public FeeDetailOfNewH GetFeeDetailOfNewH(int kind, int count, double area, double price)
        {
            return Calculates.FeeCalcOfNewH.Calc(kind, count, area, price);
        }
        [WebMethod]
        public FeeDetailOfSecH GetFeeDetailOfSecH(bool house, int count, bool only, int years, double houseArea, double newPrice, double oldPrice)
        {
            return Calculates.FeeCalcOfSecH.Calc(house, count, only, years, houseArea, newPrice, oldPrice);
        }
        [WebMethod]
        public PrepayResult GetPrepayResult(decimal loan, int month, decimal rate, int repayMethod, int prepayMethod, decimal partAmount, int prepayPlan, string contractDate, string prepayDate)
        {
            // Success stays false on the early return and becomes true only once a matching
            // installment has been found.
            var result = new PrepayResult();
            result.Success = false;

            // DateTime.Parse reads both strings with the current culture and throws
            // FormatException if a string cannot be parsed.
            var contract = DateTime.Parse(contractDate);
            var prepay = DateTime.Parse(prepayDate);


            ILoanCalc cal;

            // A repayMethod of 0 selects BenXiLord and any other value selects BenJinLord, the
            // same split that GetNewLoan uses.
            if (repayMethod == 0)
            {
                cal = this._benxiLord;
            }
            else
            {
                cal = this._benJinLord;
            }
            LoanDetail detail = cal.Calc(loan, month, rate);
            List<LoanMonthlyDetail> details = cal.GetLoanMonthlyDetails(loan, month, rate, contract);


            bool isFound = false;
            LoanMonthlyDetail md = null;
            // Matching compares only year and month and ignores the day. The loop stops at the
            // first installment in the prepay month.
            foreach (var item in details)
            {
                DateTime pd = item.Date;
                if (pd.Year != prepay.Year)
                {
                    continue;
                }

                if (pd.Month == prepay.Month)
                {
                    isFound = true;
                    md = item;
                    break;
                }
            }
            // When no installment falls in the prepay month, the method returns with Success false
            // and a message built from the last installment's date.
            if (!isFound)
            {
                var last = details[details.Count - 1];
                result.Message = "" + last.Date.ToString("") + "";
                return result;
            }

            result.MonthPaid = md.Index;
            result.MonthLeft = md.RemainMonths;
            result.CapitalPaid = md.PaidCapital;
            // This is a percentage of the original loan, so 30000 paid on a 100000 loan gives 30.
            result.CapitalPaidP = md.PaidCapital / detail.Loan * 100;
            result.CapitalLeft = md.RemainCapital;
            result.InterestPaid = md.PaidInterest;
            // When the loan has no interest at all, the percentage is 0.
            result.InterestPaidP = detail.Interest == 0 ? 0 : md.PaidInterest / detail.Interest * 100;
            result.InterestLeft = md.RemainInterest;

            // A prepayMethod of 0 pays off all the remaining capital. No new loan is created, and
            // all remaining months and interest count as saved.
            if (prepayMethod == 0)
            {
                result.PrepayAmount = md.RemainCapital;
                result.NewLoan = 0;
                result.NewMonth = 0;
                result.MonthReduced = md.RemainMonths;
                result.InterestSaved = md.RemainInterest;
                result.OldLoanDetail = detail;
                result.NewLoanDetail = null;
                result.Success = true;
                return result;
            }

            decimal interest = 0;
            // The partial amount is capped at the remaining capital. For example, with 50000
            // remaining and a partAmount of 60000, the prepayment becomes 50000 and loanX becomes
            // 0.
            if (partAmount > md.RemainCapital)
            {
                partAmount = md.RemainCapital;
            }
            decimal loanX = md.RemainCapital - partAmount;
            int monthX;

            // Plan 0 keeps the remaining number of months and recomputes the interest on the
            // smaller loan with a fresh calculator. Any other plan keeps the old installment and
            // lets the term change: md.Payment is kept for BenXi and md.Capital for BenJin.
            if (prepayPlan == 0)
            {
                monthX = md.RemainMonths;
                if (repayMethod == 0)
                {
                    interest = new BenXiLord().Calc(loanX, monthX, rate).Interest;
                }
                else
                {
                    interest = new BenJinLord().Calc(loanX, monthX, rate).Interest;
                }
                result.NewLoanDetail = new NewLoanDetail(repayMethod, loanX, rate, prepay, monthX, 0);
            }
            else
            {
                List<DuoCi.MonthlyDetail> newDetails;
                if (repayMethod == 0)
                {
                    newDetails = DuoCi.BenXiCalc.GetMonthlyDetails(loanX, md.Payment, rate, prepay);
                    result.NewLoanDetail = new NewLoanDetail(repayMethod, loanX, rate, prepay, 0, md.Payment);
                }
                else
                {
                    newDetails = DuoCi.BenJinCalc.GetMonthlyDetails(loanX, md.Capital, rate, prepay);
                    result.NewLoanDetail = new NewLoanDetail(repayMethod, loanX, rate, prepay, 0, md.Capital);
                }
                // The new term is the number of installments in the rebuilt schedule, and its
                // interest is the sum of their interest.
                monthX = newDetails.Count;
                foreach (var item in newDetails)
                {
                    interest += item.Interest;
                }
            }

            result.NewMonth = monthX;
            result.NewLoan = loanX;
            result.PrepayAmount = partAmount;
            // With 120 months remaining and a new schedule of 90, this gives 30. Under plan 0 it
            // is always 0.
            result.MonthReduced = md.RemainMonths - monthX;
            result.InterestSaved = md.RemainInterest - interest;
            result.OldLoanDetail = detail;
            result.Success = true;
            return result;
        }

        [WebMethod]
        public DuoCi.DuoCiResult GetDuoCi(string args)
        {
            // The raw args string is passed through unchanged, and DuoCiCalc does all of the
            // parsing.
            return DuoCi.DuoCiCalc.Calc(args);
        }

        [WebMethod]
        public NewLoanDetail GetNewLoan(int repayMethod, decimal loan, decimal rate, DateTime date, int month = 0, decimal payment = 0)
        {
            List<DuoCi.MonthlyDetail> details;

            // The result starts from the inputs and is then filled in with figures from the
            // schedule.
            NewLoanDetail result = new NewLoanDetail(repayMethod, loan, rate, date, month, payment);
            if (repayMethod == 0)
            {
                // A positive month selects the overload that takes a term. Otherwise the decimal
                // payment is passed, and the schedule length follows from it.
                if (month > 0)
                {
                    details = DuoCi.BenXiCalc.GetMonthlyDetails(loan, month, rate, date);
                }
                else
                {
                    details = DuoCi.BenXiCalc.GetMonthlyDetails(loan, payment, rate, date);
                }
            }
            else
            {
                if (month > 0)
                {
                    details = DuoCi.BenJinCalc.GetMonthlyDetails(loan, month, rate, date);
                }
                else
                {
                    details = DuoCi.BenJinCalc.GetMonthlyDetails(loan, payment, rate, date);
                }

                // Reduce is set only for the BenJin branch, as the drop between the first two
                // installments. It keeps its default value when there are fewer than two
                // installments.
                if (details.Count >= 2)
                {
                    result.Reduce = details[0].Payment - details[1].Payment;
                }
            }

            result.Months = details.Count;
            result.FirstMonth = details[0].Payment;
            result.LastMonth = details[details.Count - 1].Payment;

            decimal interest = 0;
            foreach (var d in details)
            {
                interest += d.Interest;
            }

            result.Interest = interest;
            // The total is the principal plus the summed interest, so 100000 with 20000 of
            // interest gives 120000.
            result.Total = loan + interest;

            return result;
        }

        [WebMethod]
        public decimal Estimate(int repayMethod, decimal payment, int month, decimal rate)
        {
            // The call is handed unchanged to Ablity.Calc.
            return Ablity.Calc(repayMethod, payment, month, rate);
        }
    }
}

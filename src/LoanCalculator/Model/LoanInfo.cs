/*
 * Holds a loan calculation's input values as plain settable properties, with no logic or
 * validation. These cover house size and prices, percent and payment amounts, term, rate settings,
 * date and totals.
 */
using System;

namespace LoanCalculator.Model
{
    public class LoanInfo
    {
        public LoanInfo()
        {
        }

        public CalcType CalcType { get; set; }

        public decimal HouseArea { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal HousePrice { get; set; }

        public decimal Percent { get; set; }

        public decimal Payment { get; set; }

        public decimal Loan { get; set; }

        /// <summary>
        /// Nullable, so the year count and the term count can each be left unset.
        /// </summary>
        public int? LoanYear { get; set; }

        public int? LoanTerm { get; set; }

        public RateType RateType { get; set; }

        public decimal Lpr { get; set; }

        public decimal LprAdd { get; set; }

        public decimal Rate { get; set; }

        public DateTime LoanDate { get; set; }

        public decimal HouseTotal { get; set; }

        public decimal Cash { get; set; }
    }
}

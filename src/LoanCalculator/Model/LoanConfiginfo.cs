/*
 * Holds one loan's inputs with defaults and derives its term in months, preferring a year count
 * over a month count.
 */
using System;

namespace LoanCalculator.Model
{
    public class LoanConfiginfo
    {
        public decimal Loan { get; set; }
        public decimal Rate { get; set; }
        public string RateStr => Utils.Common.FormatRate(Rate);
        public int? Year { get; set; }
        public int? Months { get; set; }
        public DateTime Date { get; set; }
        public int RepayMethod { get; set; }

        /// <summary>
        /// get the loan's months count.
        /// </summary>
        public int MonthCount
        {
            get
            {
                // Year wins whenever it is set, so Year 20 gives 240 even if Months holds
                // something else; if both are null, reading Months.Value throws.
                if(Year.HasValue == true)
                {
                    return Year.Value * 12;
                }
                else
                {
                    return Months.Value;
                }
            }
        }

        public LoanConfiginfo()
        {
            Loan = 100000;
            Rate = 0;
            Months = 240;
            Date = DateTime.Now.Date;
            RepayMethod = 1;
        }
    }
}

/*
 * Carries a finished loan summary as plain settable properties: principal, month count, rate,
 * repayment method text, first and last monthly payment, reduction, interest and total.
 */
namespace LoanCalculator.Model
{
    public class LoanResult
    {
        public LoanResult()
        {
        }

        public decimal Loan { get; set; }
        public int Month { get; set; }
        public decimal Rate { get; set; }
        public string RepayMethod { get; set; }
        public decimal FirstMonth { get; set; }
        public decimal LastMonth { get; set; }
        public decimal Reduce { get; set; }
        public decimal Interest { get; set; }
        public decimal Total { get; set; }
    }
}

/*
 * Holds four settable double amounts: QiShui, Fund, PrintTax and Total.
 */
namespace LoanCalculator.Core.Calculates
{
    public class FeeDetailOfNewH
    {
        public double QiShui { get; set; }

        public double Fund { get; set; }

        public double PrintTax { get; set; }

        public double Total { get; set; }
    }
}

/*
 * Bundles a calculation type, a loan configuration and a list of monthly payments; the list starts
 * empty, not null.
 */
using System.Collections.Generic;

namespace LoanCalculator.Model
{
    public class CustomParameters
    {
        public CalculateType CalcType { get; set; }
        public LoanConfiginfo Configinfo { get; set; }
        public List<MonthlyPaymentInfo> MonthlyPayments { get; set; }

        public CustomParameters()
        {
            MonthlyPayments = new List<MonthlyPaymentInfo>();
        }
    }
}

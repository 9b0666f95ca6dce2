/*
 * Holds second-home fee results: the deed tax, an additional tax and GeShui amounts, each with a
 * text tip, plus stamp tax and a total.
 */
namespace LoanCalculator.Core.Calculates
{
    public class FeeDetailOfSecH
    {
        /// <summary>
        /// 契税
        /// </summary>
        public double QiShui { get; set; }

        public string QiShuiTip { get; set; }

        public double AddTax { get; set; }
        public string AddTaxTip { get; set; }

        public double GeShui { get; set; }

        public string GeShuiTip { get; set; }

        public double PrintTax { get; set; }
        public double Total { get; set; }
    }
}

/*
 * Holds prepayment options, with PrepayAmount defaulting to 10000 and KeepPayment to true.
 */
namespace LoanCalculator.Configs
{
    /// <summary>
    /// 提前还款选项配置
    /// </summary>
    public class PrepayConfigInfo
    {
        public decimal PrepayAmount { get; set; }
        public bool KeepPayment { get; set; }

        public PrepayConfigInfo()
        {
            PrepayAmount = 10000;
            KeepPayment = true;
        }
    }
}

using System;
using LoanCalculator.Core.Process;

namespace LoanCalculator.Core.Model
{
    /// <summary>
    /// 贷款试算结果/详情
    /// </summary>
    [Serializable]
    public class LoanDetail
    {
        /// <summary>
        /// 贷款总额
        /// </summary>
        public decimal Loan { get; set; }
        /// <summary>
        /// 贷款年利率
        /// </summary>
        public decimal Rate { get; set; }
        /// <summary>
        /// 贷款期限 以月为单位
        /// </summary>
        public int Month { get; set; }
        /// <summary>
        /// 贷款期限（年月）
        /// </summary>
        public string MN
        {
            get
            {
                // Only a nonzero whole number of years takes the year format, which gets both
                // years and months; for example, Month 240 passes 20 and 240. Month 0 is excluded
                // so it is never shown as zero years.
                if (Month % 12 == 0 && Month != 0) return string.Format(Str.N<string>(12678), Month / 12, Month);
                // Any other term, including zero or negative, is shown in months only.
                return string.Format(Str.N<string>(2516), Month);
            }
        }
        /// <summary>
        /// 还款方式
        /// </summary>
        public int RepayMethod { get; set; }
        /// <summary>
        /// 还款方式名称
        /// </summary>
        public string RMN
        {
            get
            {
                // Only RepayMethod 0 gets the first name. Every other value, not just 1, gets the
                // second.
                return RepayMethod == 0 ? Str.N<string>(2154) : Str.N<string>(2142);
            }
        }
        /// <summary>
        /// 首月还款金额
        /// 等额本息 == 等额还款金额
        /// 等额本金 == 首月还款金额
        /// </summary>
        public decimal FirstMonth { get; set; }
        /// <summary>
        /// 末月还款金额
        /// </summary>
        public decimal LastMonth { get; set; }
        /// <summary>
        /// 冲减还款月数
        /// </summary>
        public decimal Reduce { get; set; }
        /// <summary>
        /// 支付的利息总额
        /// </summary>
        public decimal Interest { get; set; }
        /// <summary>
        /// 还款总额
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// 节省利息
        /// </summary>
        public decimal Saving { get; set; }
    }
}

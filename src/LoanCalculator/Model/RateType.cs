namespace LoanCalculator.Model
{
    /// <summary>
    /// 利率类型
    /// </summary>
    public enum RateType
    {
        /// <summary>
        /// 商业贷款利率
        /// </summary>
        LPR,

        /// <summary>
        /// 公积金
        /// </summary>
        Fixed,
    }
}

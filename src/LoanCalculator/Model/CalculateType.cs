namespace LoanCalculator.Model
{
    /// <summary>
    /// 计算器类型
    /// </summary>
    public enum CalculateType
    {
        /// <summary>
        /// Unknown is 0, so it is the default of any unset CalculateType field.
        /// </summary>
        Unknown,

        /// <summary>
        /// 通用计算器
        /// </summary>
        General,

        /// <summary>
        /// 专业计算器
        /// </summary>
        Professional,
    }
}

/*
 * Lists four calculation types; LoanAmount is the default value 0.
 */
namespace LoanCalculator.Model
{
    /// <summary>
    /// 计算类型
    /// </summary>
    public enum CalcType
    {
        LoanAmount,

        FirstMonth,

        AreaPrice,

        Percent,
    }
}

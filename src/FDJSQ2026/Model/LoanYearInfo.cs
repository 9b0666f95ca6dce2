/*
 * Describes a loan term in years, deriving its month count and a display caption, and treats a
 * year of zero as manual entry rather than as a term.
 */
namespace FDJSQ2026.Model
{
    /// <summary>
    /// 年数信息模型类（表示贷款年限）
    /// </summary>
    public class LoanYearInfo
    {
        /// <summary>
        /// 年份数（如15表示15年期）
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// 对应月数（年份×12）
        /// </summary>
        public int Months
        {
            get
            {
                // Computed on every read, so 15 gives 180 and 0 gives 0.
                return Year * 12;
            }
        }

        /// <summary>
        /// 显示标题（如"15年(180个月)"，年份等于0时显示"手动输入"）
        /// </summary>
        public string Caption
        {
            get
            {
                string result;

                // 年份等于0表示手动输入还款月数
                if (Year == 0)
                {
                    result = "手动输入";
                }
                else
                {
                    // Negative years are not rejected and are formatted the same way.
                    result = string.Format("{0}年({1}个月)", this.Year, this.Months);
                }

                return result;
            }
        }
    }
}

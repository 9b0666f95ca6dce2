/*
 * Holds one rate entry with its date, optional split date and remarks. Rate renders Rate1 alone,
 * or as a range with Rate2, each value shown with at least two decimal places.
 */
using System;

namespace FDJSQ2026.Model
{
    /// <summary>
    /// 我的利率
    /// </summary>
    public class MyRateInfo
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 加点分割日期
        /// </summary>
        public DateTime? SplitDate { get; set; }

        /// <summary>
        /// 利率。  表示如下： 0.0 或 0.0 ~ 0.0
        /// </summary>
        public string Rate
        {
            get
            {
                string result = GetDecimalShortStr(this.Rate1);

                // With Rate2 set, the text becomes a range: 4.1 and 4.65 give "4.10\t~4.65\t",
                // because each formatted value ends in a tab.
                if (this.Rate2.HasValue)
                {
                    result = result + "~" + GetDecimalShortStr(this.Rate2.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// 利率1
        /// </summary>
        public decimal Rate1 { get; set; }

        /// <summary>
        /// 利率2
        /// </summary>
        public decimal? Rate2 { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }

        private static string GetDecimalShortStr(decimal a)
        {
            int[] bits = Decimal.GetBits(a);
            // A decimal's scale is stored in bits 16 to 23 of the flags word, so 4.650m has scale
            // 3.
            int scale = (bits[3] >> 16) & 0x7F;
            if (scale < 2)
            {
                // Values with fewer than two decimals are padded, so 4m prints as 4.00, while
                // 4.655 keeps its three digits.
                scale = 2;
            }
            string text = a.ToString("F" + scale.ToString()) + "\t";
            return text;
        }
    }
}

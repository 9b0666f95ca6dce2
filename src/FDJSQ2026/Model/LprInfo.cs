using System;

namespace FDJSQ2026.Model
{
    /// <summary>
    /// LPR信息模型类（存储指定日期的LPR利率数据）
    /// </summary>
    public class LprInfo
    {
        /// <summary>
        /// LPR日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 1年期LPR利率
        /// </summary>
        public decimal Rate1 { get; set; }

        /// <summary>
        /// 5年期LPR利率
        /// </summary>
        public decimal Rate5 { get; set; }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public LprInfo()
        {
        }

        /// <summary>
        /// 3个参数的构造函数，将传入的数据转换存储
        /// </summary>
        /// <param name="date">日期字符串（如"2021年12月15日"，自动转换为2021/12/15）</param>
        /// <param name="rate1">1年期LPR利率</param>
        /// <param name="rate5">5年期LPR利率</param>
        public LprInfo(string date, string rate1, string rate5)
        {
            // All three parses use the current culture, so the date and decimal formats in the
            // file must match it. A malformed field throws, and nothing here catches it.
            this.Date = DateTime.Parse(date);
            this.Rate1 = decimal.Parse(rate1);
            this.Rate5 = decimal.Parse(rate5);
        }
    }
}

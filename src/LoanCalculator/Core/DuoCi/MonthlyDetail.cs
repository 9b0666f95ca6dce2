using System;

namespace LoanCalculator.Core.DuoCi
{
    /// <summary>
    /// 每月计算明细信息
    /// </summary>
	[Serializable]
	public class MonthlyDetail
	{
        /// <summary>
        /// 期数
        /// </summary>
		public int Index { get; set; }

        /// <summary>
        /// 年数
        /// </summary>
		public int Year
		{
			get
			{
                int year = 0;
				// Index counts instalments from 1, so months 1 to 12 fall in year 1 and month 12
				// must not roll over: Index 12 gives 1, Index 13 gives 2. Index 0 gives 0.
				if (this.Index % 12 == 0)
				{
					year = this.Index / 12;
				}
				else
				{
					year = this.Index / 12 + 1;
				}
				return year;
			}
		}

        /// <summary>
        /// 还款日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 还款日期 年月 字符串
        /// </summary>
		public string DateYearMonth
		{
			get
			{
                // Used as a year-month label, so instalments in the same month share one string,
                // e.g. "2024-03".
                return this.Date.ToString("yyyy-MM");
			}
		}
        /// <summary>
        /// 还款方式
        /// </summary>
        public int RepayMethod { get; set; }
        /// <summary>
        /// 月供--本金
        /// </summary>
        public decimal Capital { get; set; }

        /// <summary>
        /// 月供--利息
        /// </summary>
        public decimal Interest { get; set; }

        /// <summary>
        /// 月供
        /// </summary>
        public decimal Payment { get; set; }

        /// <summary>
        /// 剩余本金
        /// </summary>
        public decimal CapitalLeft { get; set; }

        /// <summary>
        /// 本金已还
        /// </summary>
		public decimal CapitalPaid
		{
			get;
			set;
		}
        /// <summary>
        /// 利息已还
        /// </summary>
		public decimal InterestPaid { get; set; }

        /// <summary>
        /// 利息已还 百分比
        /// </summary>
		public decimal InterestPaidP { get; set; }

        /// <summary>
        /// 剩余利息
        /// </summary>
		public decimal InterestLeft { get; set; }

        /// <summary>
        /// 剩余月数
        /// </summary>
		public int MonthsLeft { get; set; }

        /// <summary>
        /// 提前还款信息
        /// </summary>
        public TiQianInfo TiQian { get; set; }

        public MonthlyDetail()
        {
            // Null means no early repayment was made in this month.
            TiQian = null;
        }
	}
}

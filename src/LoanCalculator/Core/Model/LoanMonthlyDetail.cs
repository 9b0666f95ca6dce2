using System;
using LoanCalculator.Core.DuoCi;
using LoanCalculator.Core.Process;

namespace LoanCalculator.Core.Model
{
    /// <summary>
    /// 贷款账单
    /// </summary>
    public class LoanMonthlyDetail
    {
        /// <summary>
        /// 年份
        /// </summary>
        public int Year { get; set; }
        /// <summary>
        /// 还款序数
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 还款时间
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 还款时间（年月）
        /// </summary>
        public string DateYearMonth { get { return Date.ToString(Str.N<string>(2496)); } }
        /// <summary>
        /// 还款金额
        /// </summary>
        public decimal Payment { get; set; }
        /// <summary>
        /// 还款金额 -- 归还贷款本金
        /// </summary>
        public decimal Capital { get; set; }
        /// <summary>
        /// 还款金额 -- 缴纳贷款利息
        /// </summary>
        public decimal Interest { get; set; }
        /// <summary>
        /// 剩余本金
        /// </summary>
        public decimal RemainCapital { get; set; }
        /// <summary>
        /// 剩余利息
        /// </summary>
        public decimal RemainInterest { get; set; }
        /// <summary>
        /// 剩余还款月数
        /// </summary>
        public int RemainMonths { get; set; }
        /// <summary>
        /// 已经归还本金
        /// </summary>
        public decimal PaidCapital { get; set; }
        /// <summary>
        /// 已经缴纳利息
        /// </summary>
        public decimal PaidInterest { get; set; }
        /// <summary>
        /// 已经缴纳利息（按年统计） 占 年度归还总金额的    百分比
        /// </summary>
        public decimal PaidInterestPercent { get; set; }
        /// <summary>
        /// 提前还款配置记录
        /// </summary>
        public TiQianInfo PrepayDetail { get; set; }
    }
}

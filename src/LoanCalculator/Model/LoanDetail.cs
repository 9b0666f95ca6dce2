using System;
using System.ComponentModel;
using LoanCalculator.Utils;

namespace LoanCalculator.Model {
    #region -- MonthlyPayment --

    /// <summary>
    /// 月份还款数据
    /// </summary>
    public class MonthlyPaymentInfo {
        #region -- 属性 --

        /// <summary>
        /// 年份
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// 期数
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 月供
        /// </summary>
        public decimal Payment { get; set; }

        /// <summary>
        /// 本金
        /// </summary>
        public decimal Capital { get; set; }

        /// <summary>
        /// 利息
        /// </summary>
        public decimal Interest { get; set; }

        /// <summary>
        /// 还款方式 0:等额本息 1:等额本金
        /// </summary>
        public int RepayMethod { get; set; }

        /// <summary>
        /// 剩余本金
        /// </summary>
        public decimal RemainCapital { get; set; }

        /// <summary>
        /// 剩余月数
        /// </summary>
        public int RemainMonths { get; set; }

        /// <summary>
        /// 利率
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// 利率（字符串）
        /// </summary>
        public string RateStr {
            // Worked out from Rate on every read and has no setter, so it always matches Rate and
            // cannot be assigned; change Rate to change this text. Because it has no setter, data
            // binding and serializers treat it as read-only.
            get { 
                // Rate is handed over as stored, with nothing rounded here, so how the text looks
                // depends only on Common.FormatRate.
                return Common.FormatRate(Rate);
            }
        }

        /// <summary>
        /// 提前还款金额
        /// </summary>
        public Nullable<decimal> PrepayAmount { get; set; }

        /// <summary>
        /// 提前还款方案
        /// </summary>
        public string PrepayPlan { get; set; }

        /// <summary>
        /// 提前还款后剩余本金
        /// </summary>
        public Nullable<decimal> RemainCapitalAP { get; set; }

        /// <summary>
        /// 提前还款后剩余月数
        /// </summary>
        public Nullable<int> RemainMonthsAP { get; set; }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }

        #endregion

        /// <summary>
        /// 当月还款总额（月供加提前还款额）
        /// </summary>
        public decimal GetTotalPayment()
        {
            return Payment + (PrepayAmount ?? 0);
        }
    }

    #endregion -- MonthlyPayment --

    #region -- LoanDetail --

    /// <summary>
    /// 贷款详情扩展 
    /// </summary>
    public class LoanDetailPlus {

        /// <summary>
        /// 贷款金额
        /// </summary>
        [DisplayName("贷款金额")]
        [ReadOnly(true)]
        public decimal Loan { get; set; }

        /// <summary>
        /// 贷款利率
        /// </summary>
        [DisplayName("贷款利率")]
        [ReadOnly(true)]
        public decimal Rate { get; set; }

        /// <summary>
        /// 贷款期数
        /// </summary>
        [DisplayName("贷款期数")]
        [ReadOnly(true)]
        public int Month { get; set; }

        /// <summary>
        /// 还款方式
        /// </summary>
        [DisplayName("还款方式")]
        [ReadOnly(true)]
        public string RepayMethod { get; set; }
        
        /// <summary>
        /// 日期
        /// </summary>
        [DisplayName("合同日期")]
        [ReadOnly(true)]
        public DateTime Date { get; set; }

        /// <summary>
        /// 首月还款
        /// </summary>
        [DisplayName("首月还款")]
        [ReadOnly(true)]
        public decimal FirstMonth { get; set; }

        /// <summary>
        /// 末月还款
        /// </summary>
        [DisplayName("末月还款")]
        [ReadOnly(true)]
        public decimal LastMonth { get; set; }

        /// <summary>
        /// 每月递减
        /// </summary>
        [DisplayName("每月递减")]
        [ReadOnly(true)]
        public decimal Reduce { get; set; }

        /// <summary>
        /// 利息总额
        /// </summary>
        [DisplayName("利息总额")]
        [ReadOnly(true)]
        public decimal Interest { get; set; }

        /// <summary>
        /// 还款总额
        /// </summary>
        [DisplayName("还款总额")]
        [ReadOnly(true)]
        public decimal Total { get; set; }

        /// <summary>
        /// 节省利息
        /// </summary>
        [DisplayName("节省利息")]
        [ReadOnly(true)]
        public decimal Saving { get; set; }
    }

    #endregion -- LoanDetail --
}

/*
 * Wraps one LoanMonthlyDetail and exposes its values as read-only display strings. Each string
 * carries the same Category plus a DisplayName and ReadOnly attribute from System.ComponentModel,
 * so a property browser can group and label them. Nothing is cached: each getter reads the wrapped
 * detail and formats it on every access. Money values end in 元, counts sit inside Chinese text,
 * and the date drops its time part.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LoanCalculator.Core.Model;

namespace LoanCalculator.Model
{
    public class LoanMonthlyDetailPlus
    {
        /// <summary>
        /// Set once by the constructor and not checked for null, so a null detail fails only when a
        /// getter runs.
        /// </summary>
        private LoanMonthlyDetail detail;
        public LoanMonthlyDetailPlus(LoanMonthlyDetail detail)
        {
            this.detail = detail;
        }

        [Category("月供期次详细数据")]
        [DisplayName("贷款期次")]
        [ReadOnly(true)]
        public string Index
        {
            // An Index of 3 gives "第3期".
            get { return string.Format("第{0}期", this.detail.Index); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("还款日期")]
        [ReadOnly(true)]
        public string Date
        {
            get { return this.detail.Date.ToString("yyyy-MM-dd"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("月供金额")]
        [ReadOnly(true)]
        public string Payment
        {
            // Shows group separators and at most two decimals, dropping trailing zeros and
            // rounding extra digits: 1234.5 gives "1,234.5 元" and 1234.567 gives "1,234.57 元".
            // Separators follow the current culture.
            get { return this.detail.Payment.ToString("#,##0.## 元"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("偿还本金")]
        [ReadOnly(true)]
        public string Capital
        {
            get { return this.detail.Capital.ToString("#,##0.## 元"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("偿还利息")]
        [ReadOnly(true)]
        public string Interest
        {
            get { return this.detail.Interest.ToString("#,##0.## 元"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("剩余本金")]
        [ReadOnly(true)]
        public string RemainCapital
        {
            get { return this.detail.RemainCapital.ToString("#,##0.## 元"); }
        }


        [Category("月供期次详细数据")]
        [DisplayName("剩余期次")]
        [ReadOnly(true)]
        public string RemainMonths
        {
            get { return string.Format("剩余{0}期月供", this.detail.RemainMonths); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("已还本金")]
        [ReadOnly(true)]
        public string PaidCapital
        {
            get { return this.detail.PaidCapital.ToString("#,##0.## 元"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("已还利息")]
        [ReadOnly(true)]
        public string PaidInterest
        {
            get { return this.detail.PaidInterest.ToString("#,##0.## 元"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("已还利息百分比")]
        [ReadOnly(true)]
        public string PaidInterestPercent
        {
            // The % specifier multiplies by 100, so the value is taken as a fraction: 0.125 gives
            // "12.5%".
            get { return this.detail.PaidInterestPercent.ToString("0.##%"); }
        }

        [Category("月供期次详细数据")]
        [DisplayName("剩余利息")]
        [ReadOnly(true)]
        public string RemainInterest
        {
            get { return this.detail.RemainInterest.ToString("#,##0.## 元"); }
        }
    }
}

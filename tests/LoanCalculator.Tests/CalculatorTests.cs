/*
 * Checks the loan maths against hand-worked figures: equal-instalment and equal-principal
 * schedules with their summaries, the rate solver, decimal powers and the amount-in-capitals
 * converter. The assembly attribute runs every test class one at a time. That keeps tests that
 * rewrite the shared LPR file, use the clipboard or open forms from overlapping.
 */
using System;
using System.Linq;
using LoanCalculator.Core.Calculates;
using LoanCalculator.Core.Model;
using LoanCalculator.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LoanCalculator.Tests
{
    public class CalculatorTests
    {
        [Fact]
        public void EqualInstalmentScheduleAndSummary()
        {
            // At 4.9 % a year the monthly rate is 4.9/1200. The summary and all 360 rows must
            // agree on the 5307.27 payment. The first row falls one month after the start date.
            var detail = LoanLord.GetLoanDetail(1000000m, 360, 4.9m, 0);
            var rows = LoanLord.GetLoanMonthlyDetails(1000000m, 360, 4.9m, 0, new DateTime(2024, 1, 1));

            Assert.Equal(5307.27m, detail.FirstMonth);
            Assert.Equal(detail.FirstMonth, detail.LastMonth);
            Assert.Equal(910616.19m, detail.Interest);
            Assert.Equal(360, rows.Count);
            Assert.All(rows, r => Assert.Equal(5307.27m, Math.Round(r.Payment, 2)));
            Assert.Equal(new DateTime(2024, 2, 1), rows[0].Date);
            Assert.Equal(0m, Math.Round(rows.Last().RemainCapital, 2));
            Assert.Equal(detail.Interest, Math.Round(rows.Sum(r => r.Interest), 2));
        }

        [Fact]
        public void EqualPrincipalScheduleAndSummary()
        {
            // Worked figures: 1200000/240 = 5000 principal a month at 0.5 % a month. The first
            // payment is 5000 + 6000 = 11000 and the last is 5000 + 25 = 5025. Total interest is
            // 25 × (240 + 239 + … + 1) = 25 × 28920 = 723000.
            var detail = LoanLord.GetLoanDetail(1200000m, 240, 6m, 1);
            var rows = LoanLord.GetLoanMonthlyDetails(1200000m, 240, 6m, 1, new DateTime(2024, 1, 1));

            Assert.Equal(1, detail.RepayMethod);
            Assert.Equal(11000m, detail.FirstMonth);
            Assert.Equal(5025m, Math.Round(rows.Last().Payment, 2));
            Assert.All(rows, r => Assert.Equal(5000m, r.Capital));
            Assert.Equal(723000m, detail.Interest);
            Assert.Equal(239, rows[0].RemainMonths);
        }

        [Fact]
        public void GetRateGivesBackTheRateThatMadeThePayment()
        {
            var lord = new BenXiLord();
            decimal payment = BenXiLord.GetPayment(1000000m, 360, 4.9m / 100 / 12);

            // GetRate answers as an annual percentage, while LoanRate.Calc gives the monthly
            // fraction 4.9/1200 ≈ 0.0040833.
            Assert.Equal(4.9m, Math.Round(lord.GetRate(1000000m, payment, 360), 4));
            Assert.Equal(0.0040833m, Math.Round(LoanRate.Calc(360, payment, 1000000m), 7));
        }

        [Fact]
        public void PowerOfANegativeBaseFollowsTheExponentsParity()
        {
            Assert.Equal(4m, Math.Round(DecimalMath.Pow(-2m, 2m), 10));
            Assert.Equal(-8m, Math.Round(DecimalMath.Pow(-2m, 3m), 10));
        }

        [Fact]
        public void AmountInCapitalsTakesWholeAmountsShortFractionsAndLargeGroups()
        {
            // The digit and unit words are hidden strings, empty here, so only 元, 零 and 整 show.
            var convert = DaXieSpirit.DaXieConvert.Instance;
            Assert.Equal("元整", convert.Execute(100m));
            Assert.Equal("元零", convert.Execute(12.05m));
            Assert.Equal("元", convert.Execute(123456.5m));
        }
    }
}

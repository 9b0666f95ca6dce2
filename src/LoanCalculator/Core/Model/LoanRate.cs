using System;

namespace LoanCalculator.Core.Model
{
    /// <summary>
    /// 由月供反推利率
    /// </summary>
    public class LoanRate
    {
        /// <summary>
        /// The monthly rate at which an equal-instalment loan of <paramref name="loan"/> over
        /// <paramref name="month"/> months costs <paramref name="payment"/> a month. The payment
        /// grows with the rate, so halving the interval [0, 1] closes in on it.
        /// </summary>
        public static decimal Calc(int month, decimal payment, decimal loan)
        {
            double low = 0, high = 1;
            for (int i = 0; i < 200; i++)
            {
                double rate = (low + high) / 2;
                // loan*r/(1-(1+r)^-n) is the annuity formula without the overflowing power.
                double value = (double)loan * rate / (1 - Math.Pow(1 + rate, -month));
                if (value > (double)payment)
                    high = rate;
                else
                    low = rate;
            }
            return (decimal)((low + high) / 2);
        }
    }
}

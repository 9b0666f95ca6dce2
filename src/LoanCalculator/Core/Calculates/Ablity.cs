#nullable disable warnings
namespace LoanCalculator.Core.Calculates;

public class Ablity
{
    /// <summary>
    /// 计算贷款额度
    /// </summary>
    /// <param name="repayMethod"></param>
    /// <param name="payment">月还款额</param>
    /// <param name="month"></param>
    /// <param name="rate">利率</param>
    /// <returns></returns>
    public static decimal Calc(int repayMethod, decimal payment, int month, decimal rate)
    {
        // The annual percent becomes a monthly fraction, so 4.8 gives 0.004.
        var monthRate = (rate / 100m) / 12m;
        decimal amount = 0;
        // Only 0 selects equal installment; any other value selects equal principal.
        var isEqualRepay = repayMethod == 0;

        if (isEqualRepay)
        {
            amount = CalcEqualInstallment(payment, month, monthRate);
        }
        else
        {
            amount = CalcEqualPrincipal(payment, month, monthRate);
        }
        return amount;
    }


    private static decimal CalcEqualInstallment(decimal payment, int month, decimal monthRate)
    {
        // Math.Pow has no decimal overload, so this runs in double. A payment of 1000 over 12
        // months at 0.01 gives about 11255.08. With no interest the loan is just the sum of the
        // payments.
        if (monthRate == 0m)
            return payment * month;
        var growth = System.Math.Pow(1d + (double)monthRate, month) - 1d;
        var divisor = (double)monthRate * System.Math.Pow(1d + (double)monthRate, month);
        return payment * (decimal)growth / (decimal)divisor;
    }

    private static decimal CalcEqualPrincipal(decimal payment, int month, decimal monthRate)
    {
        // A payment of 1000 over 12 months at 0.01 gives 12000 / 1.12 ≈ 10714.29.
        var divisor = 1.0m + monthRate * month;
        return payment * month / divisor;
    }
}

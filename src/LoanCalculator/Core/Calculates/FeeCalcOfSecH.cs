/*
 * Estimates resale-home transfer taxes. Calc creates one FeeDetailOfSecH and passes it to three
 * private helpers, which write the deed tax (QiShui), value-added tax and income tax (GeShui)
 * amounts and tip texts onto it. Calc then sets a fixed stamp tax of 5 and sums the four amounts
 * into Total. Total is computed last, so it reflects whatever the helpers wrote.
 */
namespace LoanCalculator.Core.Calculates
{
    /// <summary>
    /// 过户税费计算（二手房）
    /// </summary>
    public class FeeCalcOfSecH
    {
        /// <summary>
        /// count picks the deed-tax bracket (1 to 3). years is compared only with 1 and 5. house
        /// takes effect only when years is not 1.
        /// </summary>
        public static FeeDetailOfSecH Calc(bool house,
              int count, bool only, int years, double houseArea,
              double newPrice, double oldPrice)
        {
            #region
            FeeDetailOfSecH fee = new FeeDetailOfSecH();

            // 契税
            CalcHouseTax(fee, count, houseArea, newPrice);

            //增值税
            CalcAddTax(fee, years, house, newPrice, oldPrice);

            //个税
            CalcGeTax(fee, only, years, newPrice, oldPrice);

            //印花税
            fee.PrintTax = 5;

            // 总计
            fee.Total = fee.QiShui + fee.GeShui + fee.AddTax + fee.PrintTax;

            return fee;
            #endregion
        }

        #region 计算契税
        /// <summary>
        /// 计算契税（内部调用）
        /// </summary>
        private static void CalcHouseTax(
            FeeDetailOfSecH fee, int count, double houseArea, double newPrice)
        {
            // A count other than 1, 2 or 3 matches no case and leaves QiShui and its tip unset by
            // this method.
            switch (count)
            {
                case 1:
                    // Example: count 1, area 100, newPrice 2,000,000 gives 2,000,000 × 0.015 =
                    // 30,000; an area of 90 or less would give 20,000.
                    if (houseArea <= 90.00)
                    {
                        fee.QiShui = (newPrice) * 0.01;

                        fee.QiShuiTip = "(以评估价格为准)";
                    }
                    else
                    {
                        fee.QiShui = (newPrice) * 0.015;

                        fee.QiShuiTip = "(以评估价格为准)";
                    }
                    break;

                case 2:
                    if (houseArea <= 90.00)
                    {
                        fee.QiShui = (newPrice) * 0.01;

                        fee.QiShuiTip = "(以评估价格为准)";
                    }
                    else
                    {
                        fee.QiShui = (newPrice) * 0.02;

                        fee.QiShuiTip = "(以评估价格为准)";
                    }
                    break;

                // The third bracket ignores area and always applies 3%.
                case 3:
                    fee.QiShui = (newPrice) * 0.03;

                    fee.QiShuiTip = "(以评估价格为准)";
                    break;
            }
        }
        #endregion

        #region 计算增值税
        /// <summary>
        /// 计算增值税（内部调用）
        /// </summary>
        private static void CalcAddTax(
            FeeDetailOfSecH fee, int years, bool house,
            double newPrice, double oldPrice)
        {
            // 二手房
            if (years == 1)
            {
                // With years equal to 1, the full newPrice is taxed at 5.3%, so 1,000,000 gives
                // 53,000, whatever the value of house.
                fee.AddTax = (newPrice) * 0.053;

                fee.AddTaxTip = "—";
            }
            else if (house)
            {
                // When house is true and years is not 1, no value-added tax is charged.
                fee.AddTax = 0.00;

                fee.AddTaxTip = "—";
            }
            else
            {
                // Otherwise only the gain is taxed at 5%: newPrice 1,200,000 and oldPrice
                // 1,000,000 give 10,000, and a loss is clamped to 0.
                fee.AddTax = (newPrice - oldPrice) * 0.05;

                // 限制为0
                if (fee.AddTax < 0.00)
                    fee.AddTax = 0.00;

                fee.AddTaxTip = "—";
            }
        }
        #endregion

        #region 计算个税
        /// <summary>
        /// 计算个税（二手房）
        /// </summary>
        private static void CalcGeTax(
            FeeDetailOfSecH fee, bool only, int years,
            double newPrice, double oldPrice)
        {
            // The exemption needs only to be true and years to be exactly 5; any other years value
            // is taxed.
            if (only && years == 5)
            {
                fee.GeShui = 0.00;

                fee.GeShuiTip = "免征条件：持有唯一家庭住房自用满5年";
            }
            else
            {
                // The tax is 20% of the gain, so a 200,000 gain gives 40,000; a loss yields 0
                // after the clamp below.
                fee.GeShui = (newPrice - oldPrice) * 0.2;

                // 限制为0
                if (fee.GeShui < 0.00)
                    fee.GeShui = 0.00;

                fee.GeShuiTip =
                    "注：按卖房人家庭现有住房情况计算，本计算结果仅供参考";
            }
        }
        #endregion
    }

}

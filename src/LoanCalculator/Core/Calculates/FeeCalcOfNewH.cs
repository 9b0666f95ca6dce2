/*
 * Computes the fees for a new-home purchase. Calc creates a detail object and passes it to
 * CalcQiShui and CalcFund, which write the deed tax and maintenance fund into it. It then adds a
 * stamp tax of 0.05% of the price and sums all three into Total. Total is only correct because it
 * is computed after both helpers have written their values.
 */
namespace LoanCalculator.Core.Calculates
{
    public class FeeCalcOfNewH
    {
        /// <summary>
        /// 新房交易税费计算
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="count"></param>
        /// <param name="area"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static FeeDetailOfNewH Calc(int kind, int count, double area, double price)
        {
            // Each call gets a new detail object. A fee that no case sets keeps the double default
            // of 0.
            FeeDetailOfNewH fd = new FeeDetailOfNewH();
            //契税
            CalcQiShui(fd, count, area, price);

            CalcFund(fd, kind, area);

            //印花服金额
            fd.PrintTax = 0.0005 * price;

            // For example, count 1, kind 1, area 100 and price 1,000,000 give QiShui 15,000, Fund
            // 5,000 and PrintTax 500, so Total is 20,500.
            fd.Total = fd.QiShui + fd.Fund + fd.PrintTax;
            return fd;
        }

        /// <summary>
        /// 住房维修基金=建筑面积*每平米单价（1：50，2：70，其他：85）
        /// </summary>
        static void CalcFund(FeeDetailOfNewH fd, int kind, double area)
        {
            // Any kind other than 1 or 2, including 0 or a negative value, falls to the
            // 85-per-square-metre rate.
            switch (kind)
            {
                case 1:
                    fd.Fund = area * 50;
                    return;
                case 2:
                    fd.Fund = area * 70;
                    return;
                default:
                    fd.Fund = area * 85;
                    return;
            }
        }

        /// <summary>
        /// 契税：1：90平以下1%，以上1.5%；2：90平以下1%，以上2%；3：3%
        /// </summary>
        /// <param name="fd"></param>
        /// <param name="count"></param>
        /// <param name="area"></param>
        /// <param name="price"></param>
        static void CalcQiShui(FeeDetailOfNewH fd, int count, double area, double price)
        {
            // A count outside 1–3 matches no case, so QiShui stays 0.
            switch (count)
            {
                case 1:
                    // An area of exactly 90 still gets the lower 1% rate.
                    if (area <= 90)
                    {
                        fd.QiShui = price * 0.01;
                    }
                    else
                    {
                        fd.QiShui = price * 0.015;
                    }
                    return;
                case 2:
                    if (area <= 90)
                    {
                        fd.QiShui = price * 0.01;
                    }
                    else
                    {
                        fd.QiShui = price * 0.02;
                    }
                    return;
                case 3:
                    fd.QiShui = price * 0.03;
                    return;
            }
        }
    }
}

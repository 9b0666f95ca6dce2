/*
 * Converts a decimal amount into Chinese uppercase money text through one lazily created shared
 * instance. Execute keeps the sign apart, splits the absolute value into an integer part and two
 * fraction digits, and asks GetRank for four four-digit groups from highest to lowest. Each group
 * is told whether a higher group had a value and whether that group's Ge digit is zero. The
 * groups' ToStr output is joined, cleaned of 零 at both ends, and closed with 元 before the fraction
 * digits are added.
 */
using System;
using System.Text.RegularExpressions;

namespace DaXieSpirit
{
    /// <summary>
    /// 阿拉伯数字转中文大写金额
    /// </summary>
    public class DaXieConvert
    {
        //static
        private static DaXieConvert instance;
        /// <summary>
        /// Guards creation of the single instance.
        /// </summary>
        private static readonly object objLock = new object();

        public static DaXieConvert Instance
        {
            get
            {
                //这两个判断NULL的语句是为了多线程执行的时候，不用每次都 lock 消耗资源，因为lock是线程锁定的
                if (instance == null)
                {
                    lock (objLock)
                    {
                        // Checked again inside the lock so two threads that both saw null still
                        // create only one instance.
                        if (instance == null)
                        {
                            //创建唯一实例
                            instance = new DaXieConvert();
                        }
                    }
                }
                return instance;
            }
        }
        //end
        private DaXieConvert()
        {
        }
        public string Execute(decimal number, bool complete = false)
        {
            //符号
            string symbol = number < 0 ? "负" : "";
            // Taken after the sign is read, so the sign survives only in symbol.
            number = Math.Abs(decimal.Parse(number.ToString()));

            // Keeps the text before the decimal point, so 12.34 gives 12 and 100 gives 100.
            decimal integerParts = decimal.Parse(number.ToString().Split(new char[] { '.' })[0]);
            // Reads the first two fraction digits as jiao and fen; 12.34 gives jiao 3 and fen 4,
            // 12.05 gives 0 and 5, and 100 gives 0 and 0.
            int decimalParts = (int)((number - integerParts) * 100);

            // The "00" format pads to two digits, so 5 becomes "05", giving jiao 0 and fen 5.
            char ch = decimalParts.ToString("00")[0];
            int jiao = int.Parse(ch.ToString());
            ch = decimalParts.ToString("00")[1];
            int fen = int.Parse(ch.ToString());

            if (integerParts == decimal.Zero)
            {
                // A zero amount returns here without its sign.
                if (jiao == 0 && fen == 0)
                    return "零";
                if (jiao == 0 && fen != 0)
                    return symbol + string.Format("", Utils.ToCN(fen));
                if (jiao != 0 && fen == 0)
                    return symbol + string.Format("", Utils.ToCN(jiao));
                return symbol + string.Format("", Utils.ToCN(jiao), Utils.ToCN(fen));
            }

            //整数部分
            string result = "";
            // Level 4 holds the highest four of the sixteen digits and level 1 the lowest four.
            RankInfo rank4 = GetRank(integerParts, 4, false, false, complete);
            result += rank4.ToStr();
            RankInfo rank3 = GetRank(integerParts, 3, rank4.HasValue, rank4.Ge == 0, complete);
            result += rank3.ToStr();
            RankInfo rank2 = GetRank(integerParts, 2, rank4.HasValue || rank3.HasValue, rank3.Ge == 0, complete);
            result += rank2.ToStr();
            RankInfo rank1 = GetRank(integerParts, 1, rank4.HasValue || rank3.HasValue || rank2.HasValue, rank2.Ge == 0, complete);
            result += rank1.ToStr();

            // Any 秒 in the joined group text becomes 零 before zeros at both ends are trimmed.
            result = Regex.Replace(result, "秒", "零");
            result = result.Trim(new char[] { '零' });
            if (!result.EndsWith("元"))
                result += "元";

            //小数部分
            if (jiao == 0 && fen == 0)
                return symbol + result + "整";
            if (jiao == 0 && fen != 0)
                return string.Concat(new string[] { symbol, result, "零", Utils.ToCN(fen), "" });
            if (complete)
                result += integerParts % 10 == decimal.Zero ? "零" : "";
            if (fen != 0)
                return string.Concat(new string[] { symbol, result, Utils.ToCN(jiao), "", Utils.ToCN(fen), "" });
            return symbol + result + Utils.ToCN(jiao) + "";
        }

        /// <summary>
        /// 获取指定级数的四位数字
        /// </summary>
        public static RankInfo GetRank(decimal integerParts, int level, bool hasParent, bool zeroAhead, bool complete)
        {
            // Padded to the four groups' 16 digits, so every level has its digits.
            string str = integerParts.ToString().PadLeft(16, '0');
            string group = "";

            int i;
            // Reverses the digits so index 0 is the units digit. For 1234, level 1 then reads Ge
            // 4, Shi 3, Bai 2 and Qian 1.
            for (i = str.Length - 1; i >= 0; i--)
            {
                group += str[i].ToString();
            }
            str = group;

            RankInfo rank = new RankInfo(level, hasParent, zeroAhead, complete);
            rank.Ge = int.Parse(str[(level - 1) * 4].ToString());
            rank.Shi = int.Parse(str[1 + (level - 1) * 4].ToString());
            rank.Bai = int.Parse(str[2 + (level - 1) * 4].ToString());
            rank.Qian = int.Parse(str[3 + (level - 1) * 4].ToString());
            return rank;
        }


    }
}

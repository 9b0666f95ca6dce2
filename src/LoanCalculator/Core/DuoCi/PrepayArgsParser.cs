/*
 * Turns a multi-line block of loan settings text into typed values. Each public method splits the
 * same input on line breaks and trims each line. It then picks the lines that start with its own
 * marker text and pulls a number or date out of them with regular expressions. The methods share
 * no state and can be called in any order on the same string. Prepayment lines become PrepayInfo
 * records sorted by date, while the contract month, repayment method, rate, term and loan amount
 * each come from a single value. Every method throws when it finds no usable line.
 */
namespace LoanCalculator.Core.DuoCi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class PrepayArgsParser
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static List<PrepayInfo> GetPrepayInfos(string args)
    {
        var prepayInfoList = new List<PrepayInfo>();
        // Splitting on both CR and LF with RemoveEmptyEntries handles CRLF and LF input alike.
        // Lines holding only spaces survive the split and are dropped by the trim check below.
        var argsArr = args.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string arg in argsArr)
        {
            var prepayInfo = new PrepayInfo();
            string arg2 = arg.Trim();
            if (arg2 == "")
                continue;

            // Lines that do not match the pattern from jSPpdD7orY(12718) are skipped rather than
            // failing the whole call. The pattern must supply the groups read next, or int.Parse
            // fails on their empty value.
            var regex = new Regex(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12718));
            Match match = regex.Match(arg2);
            if (!match.Success)
                continue;

            int year = int.Parse(match.Groups[pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(6702)].Value.Trim());
            int month = int.Parse(match.Groups[pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(6714)].Value.Trim());
            // Only year and month are kept and the day is fixed at 1. A month outside 1 to 12
            // makes the DateTime constructor throw.
            prepayInfo.PrepayDate = new DateTime(year, month, 1);

            // Tokens are split on spaces and tabs: token 1 holds the amount or the method-0
            // marker, and token 2 the plan. A line needs at least two tokens, and three unless it
            // takes the method-0 branch, or indexing throws.
            string[] arg2Arr = arg2.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            prepayInfo.PrepayMethod = 1;
            // A second token containing the text from jSPpdD7orY(12802) yields method 0, and the
            // record is added with no amount or plan set.
            if (arg2Arr[1].Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12802)))
            {
                prepayInfo.PrepayMethod = 0;
                prepayInfoList.Add(prepayInfo);
                continue;
            }

            // Characters matching the pattern from jSPpdD7orY(12814) are removed so decimal.Parse
            // sees only the number. If nothing parseable remains, it throws FormatException.
            string prepayAmountText = System.Text.RegularExpressions.Regex.Replace(arg2Arr[1], pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12814), "");
            prepayInfo.PrepayAmount = decimal.Parse(prepayAmountText);

            // When the token also carries the text from jSPpdD7orY(508), the amount is scaled by
            // 10000, so 20 becomes 200000.
            if (arg2Arr[1].Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(508)))
                prepayInfo.PrepayAmount *= 10000;

            // Either of two markers selects plan 0 and either of two others selects plan 1. With
            // none, PrepayPlan keeps whatever value a new PrepayInfo holds.
            if (arg2Arr[2].Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(10204)) || arg2Arr[2].Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12832)))
                prepayInfo.PrepayPlan = 0;
            else if (arg2Arr[2].Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(10216)) || arg2Arr[2].Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12844)))
                prepayInfo.PrepayPlan = 1;

            prepayInfoList.Add(prepayInfo);
        }

        // Input with no usable prepayment line is an error, not an empty result.
        if (prepayInfoList.Count == 0)
            throw new Exception(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12856));

        // OrderBy is stable, so records sharing a month keep their input order.
        return prepayInfoList.OrderBy(s => s.PrepayDate).ToList();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static DateTime GetContractDate(string args)
    {
        // This starting value is never returned, because without a matching line the method throws
        // below.
        DateTime contractDate = DateTime.Now;
        bool isHaveContractDate = false;
        var argsArr = args.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string arg in argsArr)
        {
            string arg2 = arg.Trim();
            bool isNotNull = arg2 != "";
            if (isNotNull)
            {
                // Every line with the prefix is parsed, and the last one wins.
                if (!arg2.StartsWith(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(2932)))
                    continue;

                arg2 = arg2.Replace(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(298), "");

                var regexStr = pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12880);
                var regex = new Regex(regexStr);
                // The match is not checked for success, so a prefixed line the pattern rejects
                // makes int.Parse throw on an empty group.
                Match match = regex.Match(arg2);
                int year = int.Parse(match.Groups[pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(6702)].Value.Trim());
                int month = int.Parse(match.Groups[pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(6714)].Value.Trim());
                contractDate = new DateTime(year, month, 1);
                isHaveContractDate = true;
            }
        }
        if (!isHaveContractDate)
            throw new Exception(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12962));
        return contractDate;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int GetRepayMethod(string args)
    {
        // Unlike the other getters, this one stops at the first prefixed line that carries a known
        // marker. Prefixed lines with neither marker are skipped.
        var method = 0;
        var arr = args.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        bool isNotContains = true;
        foreach (string arg in arr)
        {
            string tmpMothodStr = arg.Trim();
            bool isNotNull = tmpMothodStr != "";
            if (isNotNull)
            {
                if (!tmpMothodStr.StartsWith(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(102)))
                    continue;

                // The marker for 0 is tested first, so a line containing both markers yields 0.
                if (tmpMothodStr.Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(2154)))
                    method = 0;
                else if (tmpMothodStr.Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(2142)))
                    method = 1;
                else continue;

                isNotContains = false;
                break;
            }
        }
        if (isNotContains)
            throw new Exception(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(12986));

        return method;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static decimal GetRate(string args)
    {
        decimal rate = 0;
        var arr = args.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        bool isNotContains = true;
        foreach (string arg in arr)
        {
            string tmpRateStr = arg.Trim();
            bool isNotNull = tmpRateStr != "";
            if (isNotNull)
            {
                if (!tmpRateStr.StartsWith(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(78)))
                    continue;

                // Removes text matched by jSPpdD7orY(13010), then rewrites matches of
                // jSPpdD7orY(13022) to the text from jSPpdD7orY(298) before searching for the
                // number.
                tmpRateStr = Regex.Replace(tmpRateStr, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13010), "");
                tmpRateStr = Regex.Replace(tmpRateStr, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13022), pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(298));

                // Prefixed lines with no match for the pattern from jSPpdD7orY(13030) are skipped
                // instead of throwing.
                bool isContains = Regex.IsMatch(tmpRateStr, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13030));
                if (!isContains)
                    continue;

                System.Text.RegularExpressions.Match match = Regex.Match(tmpRateStr, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13030));

                // Groups[0] is the whole first match. Any later valid prefixed line overwrites an
                // earlier rate, so the last one wins.
                var rateStr = match.Groups[0].Value.Trim();
                rate = decimal.Parse(rateStr);

                isNotContains = false;
            }
        }
        if (isNotContains)
            throw new Exception(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13048));

        return rate;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int GetMonth(string args)
    {
        int month = 0;
        var arr = args.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        bool isNotContains = true;
        foreach (string arg in arr)
        {
            string tmp = arg.Trim();
            bool isNotNull = tmp != "";
            if (isNotNull)
            {
                if (!tmp.StartsWith(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(90)))
                    continue;

                // Applies the same cleanup and first-match extraction as GetRate. Here int.Parse
                // throws if the matched text is not a whole number.
                tmp = Regex.Replace(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13010), "");
                tmp = Regex.Replace(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13022), pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(298));

                bool isContains = Regex.IsMatch(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13030));
                if (!isContains)
                    continue;

                System.Text.RegularExpressions.Match match = Regex.Match(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13030));

                string monthStr = match.Groups[0].Value.Trim();
                month = int.Parse(monthStr);
                // If the line contains the text from jSPpdD7orY(2174), the count is multiplied by
                // 12, so 30 becomes 360.
                bool inYears = tmp.Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(2174));
                if (inYears)
                    month *= 12;

                isNotContains = false;
            }
        }
        if (isNotContains)
            throw new Exception(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13072));

        return month;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static decimal GetLoan(string args)
    {
        decimal loan = 0;
        var argsArr = args.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        bool isNotContains = true;
        foreach (string arg in argsArr)
        {
            string tmp = arg.Trim();
            bool isNotNull = tmp != "";
            if (isNotNull)
            {
                if (!tmp.StartsWith(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(2756)))
                    continue;

                // Applies the same cleanup and number search as GetRate and GetMonth, and again
                // the last valid prefixed line wins.
                tmp = Regex.Replace(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13010), "");
                tmp = Regex.Replace(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13022), pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(298));

                bool isContains = Regex.IsMatch(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13030));
                if (!isContains)
                    continue;

                System.Text.RegularExpressions.Match match = Regex.Match(tmp, pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13030));

                string loanStr = match.Groups[0].Value.Trim();
                loan = decimal.Parse(loanStr);
                // Applies the same 10000 scale as for prepayment amounts, so 150 becomes 1500000.
                bool inTenThousands = tmp.Contains(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(508));
                if (inTenThousands)
                    loan *= 10000;

                isNotContains = false;
            }
        }
        if (isNotContains)
            throw new Exception(pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(13096));

        return loan;
    }
}

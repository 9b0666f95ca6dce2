// Stand-in for the string table of the tool that hid this program's strings. The real table
// is not part of the source, so every id reads as the empty string: no table, key or decoder
// is kept here, and the code that rests on these strings runs with what the empty string gives.

/// <summary>
/// 隐藏字符串读取（替身：一律返回空串）
/// </summary>
internal class pJt6a2pbMVdOYNbSio
{
    internal class WvbI7wbewf7QPkbiTx
    {
        internal static string jSPpdD7orY(int id)
        {
            return string.Empty;
        }
    }
}

namespace LoanCalculator.Core.Process
{
    /// <summary>
    /// 隐藏字符串读取（替身：一律返回空串）
    /// </summary>
    internal static class Str
    {
        internal static T N<T>(int id)
        {
            return (T)(object)string.Empty;
        }
    }
}

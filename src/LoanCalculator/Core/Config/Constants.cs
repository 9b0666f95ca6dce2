namespace LoanCalculator.Core.Config
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// 还款计划表的列名
        /// </summary>
        public static class ColumnNames
        {
            public const string Period = "期数";
        }
    }
}

using Newtonsoft.Json;
using LoanCalculator.Core.Model;

namespace LoanCalculator.Configs
{
    /// <summary>
    /// 普通贷款选项配置
    /// </summary>
    public class LoanConfigInfo
    {
    }
}

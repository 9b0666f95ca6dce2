/*
 * Wraps a list of dated LPR rate records as one configuration object.
 */
using System.Collections.Generic;

namespace FDJSQ2026.Model
{
    /// <summary>
    /// LPR配置信息模型类（存储指定日期的LPR利率配置数据）
    /// </summary>
    public class LprsConfigInfo
    {
        /// <summary>
        /// LPR配置信息列表（存储多个日期对应的LPR利率数据）
        /// </summary>
        public List<LprInfo> LprInfos { get; set; }

        public LprsConfigInfo()
        {
            // Initialised empty so callers can add entries without a null check.
            this.LprInfos = new List<LprInfo>();
        }
    }
}

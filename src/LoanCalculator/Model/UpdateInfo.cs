using System;
using System.Text.RegularExpressions;

namespace LoanCalculator.Model
{
    /// <summary>
    /// 更新内容
    /// </summary>
    public class UpdateInfo
    {
        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool Enforced { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// 更新内容
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string Url { get; set; }

        public static UpdateInfo Parse(string json)
        {
            UpdateInfo ui = new UpdateInfo();
            // Enforced becomes true only when the captured text is "true" in any letter case. A
            // missing or different value leaves it false.
            var enforcedString = MatchGroupValue(json, "\"enforced\":(.+?),");
            ui.Enforced = enforcedString.ToLower() == "true";
            // The patterns expect compact JSON: caption and message followed by a comma, and url
            // last before the closing brace.
            ui.Caption = MatchGroupValue(json, "\"caption\":\"(.+?)\",");
            ui.Message = MatchGroupValue(json, "\"message\":\"(.+?)\",");
            ui.Url = MatchGroupValue(json, "\"url\":\"(.+?)\"}");
            return ui;
        }

        private static string MatchGroupValue(string node, string regular)
        {
            Match m = new Regex(regular).Match(node);
            // Each pattern captures its value as group 1; a failed match yields an empty string,
            // not null.
            return m.Groups[1].Value.Trim();
        }
    }
}

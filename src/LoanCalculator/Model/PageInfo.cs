using System.Windows.Forms;

namespace LoanCalculator.Model
{
    /// <summary>
    /// 帮助文件数据模型
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// 标题名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// 关键词
        /// </summary>
        public string Keywords { get; set; }
        /// <summary>
        /// 简介
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 正文
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Every field starts as an empty string, so a new page can be read or joined with other
        /// text without null checks before any content is loaded.
        /// </summary>
        public PageInfo()
        {
            Title = "";
            Caption = "";
            Keywords = "";
            Description = "";
            Content = "";
        }
    }
}

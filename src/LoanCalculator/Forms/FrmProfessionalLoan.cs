/*
 * Builds a WinForms monthly repayment schedule: a details list view with fourteen columns, a
 * right-click menu for copying rows or single columns, and status labels that summarise total
 * interest. The constructor runs the new-calculation handler, which creates a fresh scheme folder
 * under the startup folder and then builds the list view and wires its events. Each row's Tag
 * holds a MonthlyPaymentInfo, and redrawing and interest totals read their values from it.
 * GetPayment is a standalone equal-instalment formula.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LoanCalculator.Model;
using LoanCalculator.Utils;

namespace LoanCalculator.Forms
{
    /// <summary>
    /// 专业的贷款计算器
    /// </summary>
    public partial class FrmProfessionalLoan : Form
    {
        /// <summary>
        /// 当前方案文件夹
        /// </summary>
        public string _schemePath;
        /// <summary>
        /// One shared instance, so successive new calculations draw different folder-name prefixes.
        /// </summary>
        private Random random = new Random();
        public int? _lastSelectedIndex;
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton5;
        private MenuStrip menuStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Panel panel1;
        private ListView lvMonths;
        private ToolStripButton toolStripButton6;
        private ToolStripButton toolStripButton7;
        private ToolStripButton toolStripButton8;
        private ToolStripButton toolStripButton9;
        private ToolStripButton toolStripButton10;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton11;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripButton toolStripButton12;
        private ToolStripButton toolStripButton13;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ToolStripStatusLabel toolStripStatusLabel5;
        private StatusStrip statusStrip1;
        private ContextMenuStrip cmsLprMonths;
        private ToolStripMenuItem tsmiAction;
        private ToolStripMenuItem tsmiColumns;
        private ToolStripStatusLabel toolStripStatusLabel6;
        private ToolStripStatusLabel toolStripStatusLabel7;

        #region 构造/初始化

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmProfessionalLoan()
        {
            this.InitializeComponent();

            // Must follow InitializeComponent, because the handler uses lvMonths, the menus and
            // the status labels created there; null sender and args are passed since the handler
            // ignores them.
            this.NewCalculation_Click(null, null);
        }

        #endregion

        #endregion

        #region 控件事件

        /// <summary>
        /// 打开利率窗口
        /// </summary>
        private void OpenLprPrices_Click(object sender, EventArgs e)
        {
            new FrmLprPrices().ShowDialog();
        }

        private void Method_Click(object sender, EventArgs e)
        {
            // Switching the repayment method is run through Common.ExecuteAction with this form,
            // rather than called directly.
            LoanCalculator.Utils.Common.ExecuteAction(this, new Action(this.SwitchRepayMethod));
        }

        #endregion

        #region 内部已封装功能

        /// <summary>
        /// 按列标题设置子项文本
        /// </summary>
        /// <param name="item"></param>
        /// <param name="columnText"></param>
        /// <param name="text"></param>
        private static void SetSubItemText(ListViewItem item, string columnText, string text)
        {
            // Finds the first column whose header text equals columnText exactly; if none matches,
            // the item is left unchanged. The item must belong to a list view, and it must already
            // have a subitem at the matched index.
            int? index = null;
            for (int i = 0; i < item.ListView.Columns.Count; i++)
            {
                if (item.ListView.Columns[i].Text == columnText)
                {
                    index = i;
                    break;
                }
            }
            if (index.HasValue)
            {
                item.SubItems[index.Value].Text = text;
            }
        }

        #region 计算器功能

        /// <summary>
        /// 计算月供
        /// </summary>
        /// <param name="loan">贷款金额</param>
        /// <param name="month">月数</param>
        /// <param name="rate">年利率（百分数）</param>
        /// <returns>等额本息下的月供</returns>
        public static decimal GetPayment(decimal loan, int month, decimal rate)
        {
            // Converts an annual percentage to a monthly fraction: a rate of 6 gives 6 / 100 / 12
            // = 0.005.
            decimal r = rate / 100 / 12;
            // With no interest the loan is repaid in equal parts.
            if (r == 0)
                return loan / month;

            // Builds (1 + r)^month by repeated multiplication, so decimal precision is kept. A
            // month of zero or less skips the loop and leaves growth at 1.
            decimal growth = 1;

            for (int i = 0; i < month; i++)
            {
                growth *= 1 + r;
            }

            // This is zero when month is 0, and then the decimal division below throws
            // DivideByZeroException.
            decimal growthLessOne = growth - 1;

            // Standard annuity formula. Example: loan 120000, 12 months, rate 6 gives growth ≈
            // 1.0616778, so 120000 × 0.005 × 1.0616778 / 0.0616778 ≈ 10327.97 per month.
            return loan * r * growth / growthLessOne;
        }
        #endregion

        #region 菜单

        #region 专业计算
        /// <summary>
        /// 构造列表和菜单
        /// </summary>
        private void BuildMonthsView()
        {
            this.lvMonths.View = View.Details;
            this.lvMonths.MultiSelect = true;
            this.lvMonths.FullRowSelect = true;
            // The same context menu serves the whole list; its column submenu is filled further
            // down.
            this.lvMonths.ContextMenuStrip = this.cmsLprMonths;

            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("期数", HorizontalAlignment.Left, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("月份", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("还款方式", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("利率", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("月供", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("本金", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("利息", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("剩余本金", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("剩余期数", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("提前还款额", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("提前还款方式", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("调整后剩余本金", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("调整后剩余期数", HorizontalAlignment.Right, 100));
            this.lvMonths.Columns.Add(LoanCalculator.Utils.Common.BuildCH("备注", HorizontalAlignment.Right, 100));

            // Divides the current width evenly across the columns just added; the Resize handler
            // hooked below lets the widths follow later size changes.
            this.UpdateListViewColumnWidths();

            this.lvMonths.Resize += new EventHandler(this.LvMonths_Resize);
            this.lvMonths.MouseDoubleClick += new MouseEventHandler(this.LvMonths_MouseDoubleClick);
            // KeyPreview lets the form see key presses before the focused control does.
            this.KeyPreview = true;
            this.lvMonths.KeyDown += new KeyEventHandler(this.LvMonths_KeyDown);

            #region 右键功能区

            this.cmsLprMonths.Opening += new CancelEventHandler(this.CmsMonthlyColums_Opening);
            this.tsmiAction.Click += new EventHandler(this.复制ToolStripMenuItem_Click);

            // Adds one submenu entry per column, built from the columns added above. Each entry
            // stores the column's index in Tag, so the single-column copy handler can tell which
            // column was chosen.
            foreach (ColumnHeader column in this.lvMonths.Columns)
            {
                ToolStripMenuItem columnItem = new ToolStripMenuItem();
                columnItem.Text = column.Text;
                columnItem.Tag = column.Index;
                this.tsmiColumns.DropDownItems.Add(columnItem);
                columnItem.Click += new EventHandler(this.只复制数据列ToolStripMenuItem_Click);
            }

            #endregion

            this.lvMonths.KeyUp += new KeyEventHandler(this.LvMonths_KeyUp);
        }

        #endregion

        #region 通用功能

        /// <summary>
        /// 按列表宽度平分列宽
        /// </summary>
        private void UpdateListViewColumnWidths()
        {
            foreach (ColumnHeader column in this.lvMonths.Columns)
            {
                // Integer division, then a 5-pixel margin: a 1400-pixel list with 14 columns gives
                // 1400 / 14 − 5 = 95 per column. With no columns the loop body never runs, so the
                // division is never reached.
                column.Width = this.lvMonths.Width / this.lvMonths.Columns.Count - 5;
            }
        }

        /// <summary>
        /// 统计利息
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="label"></param>
        private static void UpdateInterestSummary(ListView listView, ToolStripItem label)
        {
            // An empty list clears the label rather than showing a zero total.
            if (listView.Items.Count == 0)
            {
                label.Text = string.Empty;
                return;
            }

            decimal total = 0;
            int count = listView.Items.Count;
            foreach (ListViewItem item in listView.Items)
            {
                // Every item's Tag must be a MonthlyPaymentInfo; any other Tag makes info null,
                // and reading Interest then throws.
                MonthlyPaymentInfo info = item.Tag as MonthlyPaymentInfo;
                total += info.Interest;
            }

            // The label format depends on the period count. Up to 12 periods shows "count total";
            // a whole number of years, such as 24, shows "24 2 total".
            if (count <= 12)
            {
                label.Text = string.Format("{0} {1}", count, total.ToString("N2"));
                return;
            }

            if (count % 12 == 0)
            {
                label.Text = string.Format("{0} {1} {2}", count, count / 12, total.ToString("N2"));
                return;
            }

            // Partial final year: 30 periods gives 30 / 12 + 1 = 3 and 30 % 12 = 6, so the label
            // reads "30 3 6 total".
            label.Text = string.Format("{0} {1} {2} {3}", new object[] { count, count / 12 + 1, count % 12, total.ToString("N2") });
        }

        #endregion

        #region 导入导出

        /// <summary>
        /// 开始新的计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewCalculation_Click(object sender, EventArgs e)
        {
            // Clears status text and hides the menu strip before the new scheme is set up.
            this.toolStripStatusLabel7.Text = string.Empty;
            this.menuStrip1.Visible = false;

            DateTime now = DateTime.Now;
            // Random.Next excludes the upper bound, so the prefix is a four-digit number from 1000
            // to 9998.
            int num = random.Next(1000, 9999);
            // The folder name is "{num}_{yyyyMMddHHmmss}" under the startup folder.
            this._schemePath = Path.Combine(Application.StartupPath, string.Format("{0}_{1}", num.ToString(), now.ToString("yyyyMMddHHmmss")));

            // CreateDirectory does not fail if the folder already exists, and it creates any
            // missing parent folders.
            Directory.CreateDirectory(this._schemePath);

            this.toolStripStatusLabel1.Text = string.Empty;
            // Clears the interest summary label and a menu item's text, so nothing from the
            // previous calculation is shown.
            this.toolStripMenuItem3.Text = string.Empty;

            // Sets up the list view once the scheme folder exists.
            this.BuildMonthsView();
        }

        #endregion

        private void Refresh_Click(object sender, EventArgs e)
        {
            LoanCalculator.Utils.Common.ExecuteAction(this, new Action(this.RefreshResult));
        }

        /// <summary>
        /// 按各行数据重绘列表
        /// </summary>
        private void RefreshResult()
        {
            // Rewrites each row's cells from the MonthlyPaymentInfo in its Tag. The interest
            // summary is recalculated only after all rows are redrawn.
            foreach (ListViewItem item in this.lvMonths.Items)
            {
                SetLVItem(item, item.Tag as MonthlyPaymentInfo);
            }
            UpdateInterestSummary(this.lvMonths, this.toolStripStatusLabel1);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export runs through Common.ExecuteAction with this form, the same way as the other
            // toolbar actions.
            LoanCalculator.Utils.Common.ExecuteAction(this, new Action(this.ExportExcel));
        }

        private static void UpdateMonthItem(ListViewItem item)
        {
            // The item's Tag must be a MonthlyPaymentInfo, or the Index check throws on null.
            LoanCalculator.Model.MonthlyPaymentInfo paymentInfo = item.Tag as MonthlyPaymentInfo;
            // Only the row whose info has Index 0 is redrawn; any other row is left as it is.
            if (paymentInfo.Index == 0)
            {
                SetLVItem(item, paymentInfo);
            }
        }

        #endregion

        #endregion
    }
}

/*
 * Event handlers for the monthly schedule list view, where each row's Tag holds a
 * MonthlyPaymentInfo. The handlers show a status-bar summary of term, total repayment and interest
 * up to a single selected row. They copy whole rows or one column to the clipboard, select all
 * rows on Ctrl+A, and send a double-click or Enter to the export handler. They also let the user
 * set a new rate on the selected rows, then re-run the schedule from the first selected row, save
 * and refresh the interest summary.
 */
using System;
using System.Text;
using System.Windows.Forms;
using LoanCalculator.Model;

namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {
        // 计算汇总
        private void UpdateSummaryCore(object sender, EventArgs e) 
        {
            // Reset before the count check so that with no selection or several selected rows, no
            // stale index or summary text remains.
            _lastSelectedIndex = null;
            toolStripStatusLabel7.Text = string.Empty;
            if (lvMonths.SelectedItems.Count != 1) 
                return;

            _lastSelectedIndex = lvMonths.SelectedItems[0].Index;

            // Row index is zero-based, so index 13 is 14 months: 14/12 = 1, remainder 2, shown as
            // 1年零2月.
            int loanMonths = lvMonths.SelectedItems[0].Index + 1;
            int loanYears = loanMonths / 12;
            int loanRemainMonths = loanMonths % 12;

            decimal sumRepay = 0, sumInterest = 0;
            foreach (ListViewItem lvi in lvMonths.Items)
            {
                // Items enumerate in index order, so breaking past the selected row sums rows 0
                // through the selected one inclusive; selecting row 2 adds rows 0, 1 and 2.
                if (lvi.Index > lvMonths.SelectedItems[0].Index)
                    break;

                MonthlyPaymentInfo payPlanInfo = lvi.Tag as MonthlyPaymentInfo;
                sumRepay += payPlanInfo.Payment;
                // A prepayment is added to the repayment total only, never to the interest total.
                if (payPlanInfo.PrepayAmount != null)
                    sumRepay += payPlanInfo.PrepayAmount.Value;
                sumInterest += payPlanInfo.Interest;
            }

            toolStripStatusLabel7.Text = "【贷款概况】期限：" + loanMonths.ToString("0") + "个月(" +
                                  string.Format("{0}年零{1}月)", loanYears, loanRemainMonths) +
                                  "；本息和：" + sumRepay.ToString() +
                                  "元；利息和：" + sumInterest.ToString() +
                                  "元";
        }

        // 双击行触发导出
        private void LvMonths_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // GetItemAt returns null over empty space, so only a double-click on a row exports.
            ListViewItem lvi = lvMonths.GetItemAt(e.X, e.Y);
            if (lvi == null)
                return;
            // The export handler is called directly with null sender and arguments.
            btnExport_Click(null, null);
        }

        // Ctrl+A 全选功能
        private void LvMonths_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem lvi in lvMonths.Items)
                {
                    lvi.Selected = true;
                }
            }
        }

        // 设置上下文菜单状态
        private void CmsMonthlyColums_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The action menu is greyed out while no row is selected.
            tsmiAction.Enabled = (lvMonths.SelectedItems.Count > 0);
        }

        // 复制选中行数据
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListViewItem currentItem in lvMonths.SelectedItems)
            {
                string str = string.Empty;
                foreach (ListViewItem.ListViewSubItem si in currentItem.SubItems)
                {
                    // Each cell gets a trailing tab, so one row becomes tab-separated text.
                    str += (si.Text + "\t");
                }
                // Trim removes the last tab, and AppendLine gives one line per selected row.
                sb.AppendLine(str.Trim());
            }
            // The final Trim drops the newline after the last row.
            Clipboard.SetText(sb.ToString().Trim(),TextDataFormat.Text);
        }

        // 只复制数据列
        private void 只复制数据列ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 0.用StringBulider储存所有复制数据
            StringBuilder sb = new StringBuilder();
            int columnInt = 0;
            string str = "";
            // 1.遍历每一个选中行
            foreach (ListViewItem currentItem in lvMonths.SelectedItems)
            {
                // 2.获取菜单项当前列数值
                columnInt = Convert.ToInt16((sender as ToolStripMenuItem).Tag.ToString());
                // 3.获取复制的列的数据
                str = currentItem.SubItems[columnInt].Text.ToString();
                // 4.储存每一行需要复制的数据
                sb.AppendLine(str);
            }
            // 5.复制字符串到系统剪切板
            Clipboard.SetText(sb.ToString().Trim(),TextDataFormat.Text);
        }

        // 回车键触发导出
        private void LvMonths_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter exports only when at least one row is selected.
            if (lvMonths.SelectedItems.Count == 0)
                return;
            if (e.KeyCode == Keys.Return)
            {
                btnExport_Click(null, null);
            }
        }

        // 设置该月的执行利率
        private static void SetRowRate(MonthlyPaymentInfo info, decimal rate)
        {
            info.Rate = rate;
        }

        // 设置环境贷款利率
        private void ResetLoanRate()
        {
            CheckSelected();
            ListViewItem selectedItem = lvMonths.SelectedItems[0];
            MonthlyPaymentInfo mpi = selectedItem.Tag as MonthlyPaymentInfo;
            // The dialog is pre-filled with the rate of the first selected row.
            decimal eRate = mpi.Rate;

            using var frm = new FrmSetRate(eRate);

            if (frm.ShowDialog() != DialogResult.OK) 
                return;

            this.Refresh();
            decimal rate = frm.LoanRate;

            // The same new rate goes to every selected row, and each row's display is rebuilt from
            // its updated info.
            foreach (ListViewItem lvi in lvMonths.SelectedItems)
            {
                var payPlanInfo = lvi.Tag as MonthlyPaymentInfo;
                SetRowRate(payPlanInfo, rate);
                SetLVItem(lvi, payPlanInfo);
            }

            // The rows from the first selected one on are recomputed with their own rates.
            if (mpi.RepayMethod == 0)
                RecalculateEqualInstallmentFrom(selectedItem, mpi);
            else
                RecalculateEqualPrincipalFrom(selectedItem);

            // Saving and the interest summary come after recalculation, so they use the recomputed
            // rows.
            selectedItem.EnsureVisible();
            SaveScheme(null);
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);
        }
    }
}

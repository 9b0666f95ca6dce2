/*
 * Implements undo, remark editing and Excel export for the loan form. Each scheme is kept as a
 * JSON file named by an integer in _schemePath. Undo deletes the highest-numbered file and reloads
 * the next highest, restoring the config in Tag and the month rows in lvMonths. Remark edits are
 * saved back as a scheme through SaveScheme, and export rebuilds loan details from the config held
 * in Tag.
 */
using LoanCalculator.Core.Model;
using LoanCalculator.Model;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LoanCalculator.Utils;

namespace LoanCalculator.Forms
{
    /// <summary>
    /// 专业贷款计算器窗体
    /// </summary>
    public partial class FrmProfessionalLoan : Form
    {
        /// <summary>
        /// 删除最新的方案记录,并加载上一条方案
        /// </summary>
        private void LoadPreviousScheme()
        {
            var files = Directory.GetFiles(_schemePath, "*.json", SearchOption.TopDirectoryOnly);
            // Starting at 1 makes 1 the floor, so 1.json (or no files at all) counts as nothing to
            // undo. Every .json name here must parse as an integer or Convert.ToInt32 throws.
            int maxIndex = 1;
            foreach (var item in files)
            {
                int index = Convert.ToInt32(Path.GetFileNameWithoutExtension(item));
                if (maxIndex < index)
                    maxIndex = index;
            }
            if (maxIndex == 1)
            {
                MessageBox.Show("没有可返回的记录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.Refresh();
            var file = Path.Combine(_schemePath, maxIndex.ToString() + ".json");
            File.Delete(file);
            // The folder is rescanned rather than assuming maxIndex minus 1, since numbers may
            // have gaps: with 1, 2 and 5, deleting 5 reloads 2.
            files = Directory.GetFiles(_schemePath, "*.json", SearchOption.TopDirectoryOnly);
            maxIndex = 1;
            foreach (var item in files)
            {
                int index = Convert.ToInt32(Path.GetFileNameWithoutExtension(item));
                if (maxIndex < index)
                    maxIndex = index;
            }
            file = Path.Combine(_schemePath, maxIndex.ToString() + ".json");
            // When the new maximum falls back to 1 and 1.json is absent, nothing is reloaded and
            // the current rows stay.
            if (File.Exists(file))
            {
                var txtInfo = File.ReadAllText(file, Encoding.UTF8);
                var info = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomParameters>(txtInfo);
                this.Tag = info.Configinfo;
                this.lvMonths.Items.Clear();
                foreach (MonthlyPaymentInfo payment in info.MonthlyPayments)
                {
                    AddLVItem(payment, this.lvMonths);
                }
            }
            // Restores the earlier selection only if that row index still exists in the reloaded
            // list.
            if (_lastSelectedIndex.HasValue && this.lvMonths.Items.Count > _lastSelectedIndex.Value)
            {
                this.lvMonths.Items[_lastSelectedIndex.Value].Selected = true;
                this.lvMonths.Items[_lastSelectedIndex.Value].EnsureVisible();
            }
            UpdateConfigNameMenu();
            UpdateInterestSummary(this.lvMonths, this.toolStripStatusLabel1);
        }

        /// <summary>
        /// 编辑备注
        /// </summary>
        private void EditRemarks()
        {
            CheckSelected();
            MonthlyPaymentInfo info = this.lvMonths.SelectedItems[0].Tag as MonthlyPaymentInfo;
            // The dialog starts from the first selected row's remarks, but the result is applied
            // to every selected row below.
            FrmSetRemarks fr = new FrmSetRemarks(info.Remarks);
            if (fr.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            this.Refresh();
            foreach (ListViewItem item in this.lvMonths.SelectedItems)
            {
                info = item.Tag as MonthlyPaymentInfo;
                info.Remarks = fr.Remarks;
                item.Tag = info;
                SetLVItem(item, info);
            }
            // Persists the edited rows as a scheme file.
            SaveScheme(null);
        }

        /// <summary>
        /// 导出为Excel
        /// </summary>
        private void ExportExcel()
        {
            CheckGenerated();
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.FileName = "还款明细表";
            saveFileDialog.Filter = "Excel文档(*.xlsx)|*.xlsx";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            this.Refresh();
            LoanConfiginfo info = this.Tag as LoanConfiginfo;
            // Details are recomputed from the loan, month count, rate and repay method in Tag,
            // then exported together with the list view rows.
            var detailInfo = LoanCalculator.Core.Calculates.LoanLord.GetLoanDetail(info.Loan, info.MonthCount, info.Rate, info.RepayMethod);
            LoanCalculator.Presentation.UI.Downloader.ExcelExportHelper.ExportListViewToExcel(detailInfo, this.lvMonths, saveFileDialog.FileName);
        }
    }
}

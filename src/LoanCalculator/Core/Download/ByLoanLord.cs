/*
 * Builds an .xlsx workbook that describes a loan and writes it to the given path. Create makes one
 * sheet. crateLoanInfo then writes the summary rows and advances a shared row counter by
 * reference. crateLoanDetailInfo continues from that counter: it picks a calculator by repayment
 * method and writes one row per monthly detail. Every twelve detail rows open a new block made of
 * a blank row, a year caption and a column header row.
 */
#region Imports

using System;

#endregion

namespace LoanCalculator.Core.Download
{
    /// <summary>
    /// Excel文件管理类
    /// </summary>
    public class ByLoanLord
    {

        /// <summary>
        /// 创建Excel文件信息
        /// </summary>
        /// <param name="repayMethod">还款方式</param>
        /// <param name="loan">贷款金额</param>
        /// <param name="months">贷款月数</param>
        /// <param name="rate">年利率</param>
        /// <param name="date">开始日期</param>
        /// <param name="fn">文件名</param>
        public static string Create(int repayMethod, decimal loan, int months, decimal rate,
            DateTime date, string fn)
        {
            var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            // The styles are created on this workbook, so the same instance must be passed to
            // every writer instead of building new styles per cell.
            CellStyles cellStyles = new CellStyles(workbook);

            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet("贷款计算器");

            int rowIndex = 0;

            // rowIndex goes in by reference: it starts at 0, and after the five summary rows it is
            // 5, so the detail section begins below them.
            crateLoanInfo(cellStyles, repayMethod, loan, months, rate, sheet, ref rowIndex);

            // rowIndex is passed by value here because nothing after this call needs the final row
            // position.
            crateLoanDetailInfo(cellStyles, repayMethod, loan, months, rate, date, sheet, rowIndex);

            // FileMode.Create replaces any existing file at this path, and the using block closes
            // the stream before the workbook itself is closed.
            using (var fileStream = new System.IO.FileStream(fn, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
                workbook.Write(fileStream);
            }
            workbook.Close();

            GC.Collect();

            // The path that was passed in is returned unchanged. Nothing here checks that it
            // exists or has an .xlsx extension.
            return fn;
        }

        /// <summary>
        /// 写入贷款信息
        /// </summary>
        /// <param name="cellStyles">样式集</param>
        /// <param name="repayMethod">还款方式</param>
        /// <param name="loan">贷款金额</param>
        /// <param name="months">贷款月数</param>
        /// <param name="rate">年利率</param>
        /// <param name="sheet">工作表</param>
        /// <param name="rowIndex">偏移行号</param>
        public static void crateLoanInfo(CellStyles cellStyles, int repayMethod, decimal loan,
            int months, decimal rate, NPOI.SS.UserModel.ISheet sheet, ref int rowIndex)
        {
            // Each CreateRow post-increments the shared counter, so the five summary rows land on
            // rows 0 to 4.
            NPOI.SS.UserModel.IRow row = sheet.CreateRow(rowIndex++);
            NPOI.SS.UserModel.ICell cell = row.CreateCell(0);
            cell.CellStyle = cellStyles.StringLeft;
            cell.SetCellValue("贷款信息");
            cell = row.CreateCell(1);
            cell.CellStyle = cellStyles.StringRight;
            cell.SetCellValue(String.Empty);

            row = sheet.CreateRow(rowIndex++);
            cell = row.CreateCell(0);
            cell.CellStyle = cellStyles.StringLeft;
            cell.SetCellValue("贷款金额");
            cell = row.CreateCell(1);
            cell.CellStyle = cellStyles.Double;
            // The amount is converted to double and rounded to two places. For example, 100000.456
            // is stored as 100000.46 with the numeric style.
            cell.SetCellValue((double)Math.Round((double)loan, 2));

            row = sheet.CreateRow(rowIndex++);
            cell = row.CreateCell(0);
            cell.CellStyle = cellStyles.StringLeft;
            cell.SetCellValue("贷款月数");
            cell = row.CreateCell(1);
            cell.CellStyle = cellStyles.StringRight;
            cell.SetCellValue(LoanCalculator.Utils.Common.FormatMonths(months));

            row = sheet.CreateRow(rowIndex++);

            cell = row.CreateCell(0);
            cell.CellStyle = cellStyles.StringLeft;
            cell.SetCellValue("还款方式");
            cell = row.CreateCell(1);
            cell.CellStyle = cellStyles.StringRight;
            cell.SetCellValue(LoanCalculator.Utils.Common.GetRepayMethod(repayMethod));

            row = sheet.CreateRow(rowIndex++);
            cell = row.CreateCell(0);
            cell.CellStyle = cellStyles.StringLeft;
            cell.SetCellValue("年利率");
            cell = row.CreateCell(1);
            cell.CellStyle = cellStyles.Persent;
            // The rate arrives as a percentage figure, so 4.9 is stored as 0.049, which the
            // percent style then displays as a percentage.
            cell.SetCellValue((double) rate / 100);
        }

        /// <summary>
        /// 写入贷款详情
        /// </summary>
        private static void crateLoanDetailInfo(CellStyles cellStyles, int repayMethod, decimal loan,
            int months, decimal rate, DateTime date, NPOI.SS.UserModel.ISheet sheet, int rowIndex)
        {
            LoanCalculator.Core.Calculates.ILoanCalc loanCalc;

            // Only 0 selects BenXiLord. Any other value, including negatives or unknown codes,
            // falls through to BenJinLord.
            if (repayMethod == 0)
                loanCalc = new LoanCalculator.Core.Calculates.BenXiLord();
            else
                loanCalc = new LoanCalculator.Core.Calculates.BenJinLord();

            var details = loanCalc.GetLoanMonthlyDetails(loan, months, rate, date);

            int j = 0;

            foreach (var item in details)
            {
                // j counts the detail rows already written, so a block starts at j = 0, 12, 24 and
                // so on. Entering with rowIndex 5, row 5 stays blank, the caption goes on row 6,
                // the header on row 7, and the first month on row 8. The caption's year comes from
                // the block's first item.
                if (j % 12 == 0)
                {
                    rowIndex++;
                    SetYearMonthCaption(sheet, rowIndex++, item.Year, cellStyles);
                    WriteColumnsAndWidths(sheet, rowIndex++, cellStyles);
                }
                j++;
                int i = 0;

                NPOI.SS.UserModel.IRow row = sheet.CreateRow(rowIndex++);
                NPOI.SS.UserModel.ICell cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.String;
                // The sequence number is written as text, not as a number.
                cell.SetCellValue(string.Format("{0}", item.Index));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.StringRight;
                cell.SetCellValue(item.DateYearMonth);

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.Payment, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.Interest, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.Capital, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.PaidCapital, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.RemainCapital, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.PaidInterest, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Persent;
                // The value is rounded to four places before the percent style formats it, so only
                // that precision reaches the sheet.
                cell.SetCellValue((double) Math.Round((double) item.PaidInterestPercent, 4));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                cell.SetCellValue((double) Math.Round((double) item.RemainInterest, 2));

                cell = row.CreateCell(i++);
                cell.CellStyle = cellStyles.Double;
                // The remaining months are written through ToString, so the cell holds text even
                // though it carries the numeric style.
                cell.SetCellValue(item.RemainMonths.ToString() + String.Empty);
            }
        }

        /// <summary>
        /// 设置年表
        /// </summary>
        /// <param name="sheet">工作表</param>
        /// <param name="rowIndex">行数</param>
        /// <param name="year">年份</param>
        /// <param name="cellStyles">样式表</param>
        private static void SetYearMonthCaption(NPOI.SS.UserModel.ISheet sheet, int rowIndex, int year, CellStyles cellStyles)
        {
            var row = sheet.CreateRow(rowIndex);
            var cell = row.CreateCell(0);
            cell.CellStyle = cellStyles.StringRedLeft;
            // The caption is the integer year followed by the character 年, written in the red
            // left-aligned style.
            cell.SetCellValue(string.Format("{0}年", year));

        }

        /// <summary>
        /// 设置数据行表头
        /// </summary>
        /// <param name="sheet">工作表</param>
        /// <param name="rowIndex">行数</param>
        /// <param name="cellStyles">样式表</param>
        private static void WriteColumnsAndWidths(NPOI.SS.UserModel.ISheet sheet, int rowIndex, CellStyles cellStyles)
        {
            var datar = sheet.CreateRow(rowIndex);
            for (var i = 0; i < _ColumnNames.Length; i++)
            {
                // NPOI measures widths in 1/256 of a character, so this gives each column about 15
                // characters. Every block header resets the same widths again, which has no
                // further effect.
                sheet.SetColumnWidth(i, 15 * 256);
                var dataCell = datar.CreateCell(i);
                // Only the first header cell is left-aligned; all the others are right-aligned.
                dataCell.CellStyle = i == 0 ? cellStyles.StringLeft : cellStyles.StringRight;
                dataCell.SetCellValue(_ColumnNames[i]);
            }
        }

        /// <summary>
        /// The eleven names must stay in the same order as the eleven cells written per detail row
        /// in crateLoanDetailInfo. Their count also sets how many columns get widths.
        /// </summary>
        public static string[] _ColumnNames = new string[]
            {"序号", "月/年份", "本月还款", "本月利息", "本月本金", "已还本金", "剩余本金", "已还利息", "已还利息百分比", "剩余利息", "剩余月数"};

    }

}

/*
 * Builds an .xlsx repayment schedule for a loan, saves it to disk and returns the saved file's
 * path. Create chooses the schedule source from repayMethod and then calls crateLoanInfo, which
 * writes a parameter block at the top and advances a shared row index by ref. WriteMonthlyDetails
 * then continues from that index. The parameter block must be written first so that the detail
 * rows start below it. The file is saved under a per-day folder of the root path with a random
 * name.
 */
using LoanCalculator.Core.DuoCi;
using LoanCalculator.Utils;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace LoanCalculator.Core.Download
{
    public class ByPaymentLord
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Create(int repayMethod, decimal loan, decimal payment, decimal rate, DateTime date)
        {
            // 创建Excel Workbook和Sheet
            XSSFWorkbook workbook = new XSSFWorkbook();
            // The styles are built from this workbook, so every cell written below uses styles
            // that belong to it.
            CellStyles cellStyles = new CellStyles(workbook);

            ISheet sheet = workbook.CreateSheet("贷款计算结果");
            // This index is shared through ref: crateLoanInfo writes rows 0 to 6 and leaves it at
            // 7.
            int rowIndex = 0;

            // 处理月度详情
            List<MonthlyDetail> monthlyDetails;
            // Only 0 selects BenXiCalc, and any other value uses BenJinCalc; the payType label in
            // crateLoanInfo uses the same == 0 test.
            if (repayMethod == 0)
            {
                monthlyDetails = BenXiCalc.GetMonthlyDetails(loan, payment, rate, date);
            }
            else
            {
                monthlyDetails = BenJinCalc.GetMonthlyDetails(loan, payment, rate, date);
            }
            // The number of schedule entries is written as the loan's month count in the parameter
            // block.
            int rowCount = monthlyDetails.Count;

            // 设置计算参数
            crateLoanInfo(cellStyles, repayMethod, loan, payment, rowCount, rate, sheet, ref rowIndex);
            WriteMonthlyDetails(monthlyDetails, cellStyles, sheet, rowIndex);


            // 保存Excel文件
            string rep = Common.GetRootPath();
            // The folder name is the current local date formatted as eight digits, year then month
            // then day, so each day's exports share one folder.
            string path = Path.Combine(rep, @"./Results/" + DateTime.Now.ToString("yyyyMMdd"));
            bool missing = !Directory.Exists(path);
            if (missing)
            {
                Directory.CreateDirectory(path);
            }

            // GetRandomFileName returns a name with a dotted suffix, which is stripped so that
            // only .xlsx is appended.
            string path1 = Path.GetRandomFileName();
            string filename = Path.GetFileNameWithoutExtension(path1);
            string filePath = Path.Combine(path, filename + ".xlsx");
            // FileMode.Create overwrites any existing file that has the same generated name.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fileStream);
            }
            workbook.Close();
            GC.Collect();

            return filePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void crateLoanInfo(CellStyles cellStyles, int repayMethod, decimal loan, decimal payment, int month, decimal rate, ISheet sheet, ref int rowIndex)
        {
            // The post-increment creates the row at the current index and then advances the
            // caller's counter.
            IRow row0 = sheet.CreateRow(rowIndex++);
            ICell c0 = row0.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("贷款参数");
            c0 = row0.CreateCell(1);
            c0.CellStyle = cellStyles.StringRight;
            c0.SetCellValue("数值");

            IRow row1 = sheet.CreateRow(rowIndex++);
            c0 = row1.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("贷款总额:");
            c0 = row1.CreateCell(1);
            c0.CellStyle = cellStyles.Double;
            c0.SetCellValue(Math.Round((double)loan, 2));

            IRow row2 = sheet.CreateRow(rowIndex++);
            c0 = row2.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("还款金额");
            c0 = row2.CreateCell(1);
            c0.CellStyle = cellStyles.Double;
            c0.SetCellValue(Math.Round((double)payment, 2));
            // This label goes in column C of the payment row, next to the amount.
            string payType = repayMethod == 0 ? "等额本息" : "等额本金";
            c0 = row2.CreateCell(2);
            c0.CellStyle = cellStyles.StringRight;
            c0.SetCellValue(payType);

            IRow row3 = sheet.CreateRow(rowIndex++);
            c0 = row3.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("贷款月数:");
            c0 = row3.CreateCell(1);
            c0.CellStyle = cellStyles.StringRight;
            // Column B shows the raw count with a month suffix, and column C shows the
            // Common.FormatMonthsCN form.
            c0.SetCellValue(month.ToString() + "月");
            c0 = row3.CreateCell(2);
            c0.CellStyle = cellStyles.StringRight;
            c0.SetCellValue(Common.FormatMonthsCN(month));

            IRow row4 = sheet.CreateRow(rowIndex++);
            c0 = row4.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("年利率(%):");
            c0 = row4.CreateCell(1);
            c0.CellStyle = cellStyles.Persent;
            // The rate arrives in percent units and is divided by 100, so an input of 4.9 is
            // stored as 0.049 for the percent style.
            c0.SetCellValue((double)rate / 100);

            IRow row5 = sheet.CreateRow(rowIndex++);
            c0 = row5.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("还款方式:");
            c0 = row5.CreateCell(1);
            c0.CellStyle = cellStyles.StringRight;
            c0.SetCellValue(Common.GetRepayMethod(repayMethod));

            IRow row6 = sheet.CreateRow(rowIndex++);
            c0 = row6.CreateCell(0);
            c0.CellStyle = cellStyles.StringLeft;
            c0.SetCellValue("共计利息:");
            c0 = row6.CreateCell(1);
            c0.CellStyle = cellStyles.StringLeft;
            // Total interest is not computed here; the cell holds placeholder text.
            c0.SetCellValue("待计算");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteMonthlyDetails(List<MonthlyDetail> details, CellStyles styles, ISheet sheet, int rowIndex)
        {
            // count is the number of detail rows written so far, and it drives the grouping into
            // blocks of twelve.
            int count = 0;
            foreach (MonthlyDetail detail in details)
            {
                // Before entries 0, 12, 24 and so on, one row is left empty and then a year
                // caption and a header row are written. Starting from index 7, row 7 stays blank,
                // the year goes in row 8, the header in row 9 and the first month in row 10. The
                // blocks count twelve entries from the schedule's start, so a schedule that begins
                // mid-year gets blocks that span two calendar years, each labelled with its first
                // entry's year.
                if (count % 12 == 0)
                {
                    rowIndex++;
                    WriteYearRow(sheet, rowIndex++, detail.Year, styles);
                    WriteColumnHeader(sheet, rowIndex++, styles);
                }
                count++;
                int col = 0;
                var row = sheet.CreateRow(rowIndex++);
                var indexCell = row.CreateCell(col); indexCell.CellStyle = styles.String; indexCell.SetCellValue($"{detail.Index}");
                col++;
                var dateCell = row.CreateCell(col); dateCell.CellStyle = styles.StringRight; dateCell.SetCellValue(detail.DateYearMonth);
                col++;

                var paymentCell = row.CreateCell(col); paymentCell.CellStyle = styles.Double; paymentCell.SetCellValue(Math.Round((double)detail.Payment, 2));
                col++;
                var interestCell = row.CreateCell(col); interestCell.CellStyle = styles.Double; interestCell.SetCellValue(Math.Round((double)detail.Interest, 2));
                col++;
                var capitalCell = row.CreateCell(col); capitalCell.CellStyle = styles.Double; capitalCell.SetCellValue(Math.Round((double)detail.Capital, 2));
                col++;
                var capitalPaidCell = row.CreateCell(col); capitalPaidCell.CellStyle = styles.Double; capitalPaidCell.SetCellValue(Math.Round((double)detail.CapitalPaid, 2));
                col++;
                var capitalLeftCell = row.CreateCell(col); capitalLeftCell.CellStyle = styles.Double; capitalLeftCell.SetCellValue(Math.Round((double)detail.CapitalLeft, 2));
                col++;
                var interestPaidCell = row.CreateCell(col); interestPaidCell.CellStyle = styles.Double; interestPaidCell.SetCellValue(Math.Round((double)detail.InterestPaid, 2));
                col++;
                // The paid-interest share is kept to four decimal places so the percent style can
                // show two of them.
                var interestPaidPCell = row.CreateCell(col); interestPaidPCell.CellStyle = styles.Persent; interestPaidPCell.SetCellValue(Math.Round((double)detail.InterestPaidP, 4));
                col++;
                var interestLeftCell = row.CreateCell(col); interestLeftCell.CellStyle = styles.Double; interestLeftCell.SetCellValue(Math.Round((double)detail.InterestLeft, 2));
                col++;
                // Months left is written as text with a month suffix, so the Double style does not
                // make it numeric.
                var monthsLeftCell = row.CreateCell(col); monthsLeftCell.CellStyle = styles.Double; monthsLeftCell.SetCellValue(detail.MonthsLeft.ToString() + "月");

            }
        }

        /// <summary>
        /// These eleven names are in the same order as the eleven cells written per row in
        /// WriteMonthlyDetails, so both must change together.
        /// </summary>
        public static string[] _ColumnNames = new string[]
        {
             "期数"
            ,"年月"
            ,"还款金额"
            ,"当期利息"
            ,"当期本金"
            ,"累计还款本金"
            ,"还剩本金"
            ,"累计支付利息"
            ,"累计支付利息百分比"
            ,"还剩利息"
            ,"还剩时间"
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteYearRow(ISheet sheet, int rowIndex, int year, CellStyles styles)
        {
            IRow row = sheet.CreateRow(rowIndex);
            ICell cell = row.CreateCell(0);
            cell.CellStyle = styles.StringRedLeft;
            cell.SetCellValue($"{year}年");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteColumnHeader(ISheet sheet, int rowIndex, CellStyles styles)
        {
            IRow row = sheet.CreateRow(rowIndex);
            for (int i = 0; i < _ColumnNames.Length; i++)
            {
                // NPOI measures column width in 1/256ths of a character, so 3840 is 15 characters.
                // The width is set again each time a header row is written.
                sheet.SetColumnWidth(i, 3840);
                ICell cell = row.CreateCell(i);
                // The first column is left-aligned to match the row-number cells below it, and the
                // rest are right-aligned.
                cell.CellStyle = i == 0 ? styles.StringLeft : styles.StringRight;
                cell.SetCellValue(_ColumnNames[i]);
            }
        }
    }
}

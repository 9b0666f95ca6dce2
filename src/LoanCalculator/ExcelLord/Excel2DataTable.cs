/*
 * Reads one worksheet of an .xls or .xlsx file into a DataTable whose cells are all strings.
 * Column names come from a chosen row, and every later row that has a non-blank cell is loaded.
 * The file is open only while the workbook is built, and each cell becomes its displayed text.
 */
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace LoanCalculator.ExcelLord
{
    /// <summary>
    /// 把Excel工作表读入DataTable
    /// </summary>
    public class Excel2DataTable
    {
        private Excel2DataTable() { }

        /// <summary>
        /// 读取Excel（.xls 或 .xlsx）工作表，所有单元格按文本返回
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="sheetName">工作表名（不使用，按sheetIndex取）</param>
        /// <param name="sheetIndex">工作表序号（从0开始）</param>
        /// <param name="headerRow">列名所在行（从1开始）</param>
        public static DataTable ImportFromExcel(string path, string sheetName, int sheetIndex, int? headerRow)
        {
            IWorkbook workbook;
            string ext = Path.GetExtension(path);
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                if (string.Equals(ext, ".xls", StringComparison.OrdinalIgnoreCase))
                    workbook = new HSSFWorkbook(stream);
                else if (string.Equals(ext, ".xlsx", StringComparison.OrdinalIgnoreCase))
                    workbook = new XSSFWorkbook(stream);
                else
                    throw new Exception("不支持的文件格式：" + ext);
            }

            ISheet sheet = workbook.GetSheetAt(sheetIndex);
            // DataFormatter gives the text Excel shows, so 4.9 reads as "4.9"; a missing cell
            // reads as an empty string.
            DataFormatter formatter = new DataFormatter();
            // headerRow is one-based and must have a value; headerRow 1 reads names from sheet row
            // index 0 and data from index 1 onward.
            IRow namesRow = sheet.GetRow(headerRow.Value - 1);

            // Two non-blank header cells with the same text make Columns.Add throw a
            // DuplicateNameException.
            DataTable table = new DataTable(sheet.SheetName);
            // A blank header cell gets the default name Column1, Column2...
            for (int i = 0; i < namesRow.LastCellNum; i++)
                table.Columns.Add(formatter.FormatCellValue(namesRow.GetCell(i)));

            // LastRowNum is the last row's index, so the bound is inclusive; rows the sheet does
            // not contain come back null and are skipped.
            for (int r = headerRow.Value; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;

                DataRow dataRow = table.NewRow();
                bool empty = true;
                // Only as many cells as there are header columns are read; cells to the right of
                // the header are ignored.
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    string text = formatter.FormatCellValue(row.GetCell(i));
                    if (text.Trim() != "")
                        empty = false;
                    dataRow[i] = text;
                }

                // A row whose cells are all empty or whitespace is dropped, so gaps in the sheet
                // leave no blank rows in the table.
                if (!empty)
                    table.Rows.Add(dataRow);
            }

            return table;
        }
    }
}

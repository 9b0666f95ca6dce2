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
        /// <param name="sheetName">工作表名，为null时按sheetIndex取</param>
        /// <param name="sheetIndex">工作表序号（从0开始）</param>
        /// <param name="headerRow">列名所在行（从1开始），为null表示没有列名行</param>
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

            ISheet sheet = sheetName != null ? workbook.GetSheet(sheetName) : workbook.GetSheetAt(sheetIndex);
            if (sheet == null)
                throw new Exception("找不到工作表：" + sheetName);

            // DataFormatter gives the text Excel shows, so 4.9 reads as "4.9"; formulas are
            // evaluated first.
            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();

            // Without a header row the data starts at the first row.
            int firstDataRow = headerRow ?? 0;
            IRow namesRow = headerRow.HasValue ? sheet.GetRow(headerRow.Value - 1) : null;

            // The widest row decides the column count.
            int columnCount = namesRow != null ? Math.Max((int)namesRow.LastCellNum, 0) : 0;
            for (int r = firstDataRow; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && row.LastCellNum > columnCount)
                    columnCount = row.LastCellNum;
            }

            DataTable table = new DataTable(sheet.SheetName);
            for (int i = 0; i < columnCount; i++)
            {
                // A missing or blank header cell gets the default name Column1, Column2...
                string name = namesRow != null ? GetText(namesRow.GetCell(i), formatter, evaluator) : "";
                if (name.Trim() == "")
                    name = "Column" + (i + 1);
                table.Columns.Add(name, typeof(string));
            }

            for (int r = firstDataRow; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;

                DataRow dataRow = table.NewRow();
                bool empty = true;
                for (int i = 0; i < columnCount; i++)
                {
                    string text = GetText(row.GetCell(i), formatter, evaluator);
                    if (text.Trim() != "")
                        empty = false;
                    dataRow[i] = text;
                }

                if (!empty)
                    table.Rows.Add(dataRow);
            }

            return table;
        }

        // A missing cell reads as an empty string.
        private static string GetText(ICell cell, DataFormatter formatter, IFormulaEvaluator evaluator)
        {
            if (cell == null)
                return "";
            return formatter.FormatCellValue(cell, evaluator) ?? "";
        }
    }
}

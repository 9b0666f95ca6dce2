/*
 * Writes a DataTable to a new .xls or .xlsx workbook with one sheet. The sheet holds an optional
 * caption row, then one row per table row, with each value written as a date-styled, numeric or
 * text cell. The whole workbook is built in memory and written to disk only at the end.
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
    /// 把DataTable导出为Excel文件
    /// </summary>
    public class DataTable2Excel
    {
        /// <summary>
        /// Private constructor: the class is used only through its static method.
        /// </summary>
        private DataTable2Excel() { }

        /// <summary>
        /// 导出DataTable到Excel（.xls 或 .xlsx）
        /// </summary>
        public static void ExportToExcel(DataTable table, string path, string sheetName, bool header)
        {
            // The workbook type follows the extension; anything else throws before the file is
            // touched.
            IWorkbook workbook;
            string ext = Path.GetExtension(path);
            if (string.Equals(ext, ".xls", StringComparison.OrdinalIgnoreCase))
                workbook = new HSSFWorkbook();
            else if (string.Equals(ext, ".xlsx", StringComparison.OrdinalIgnoreCase))
                workbook = new XSSFWorkbook();
            else
                throw new Exception("不支持的文件格式：" + ext);

            ISheet sheet = workbook.CreateSheet(sheetName);

            // One date style is created and shared by every date cell instead of one per cell.
            ICellStyle dateStyle = workbook.CreateCellStyle();
            dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-MM-dd");

            // With header on, captions take row 0 and data starts at row 1; otherwise data starts
            // at row 0.
            int rowIndex = 0;
            if (header)
            {
                IRow headerRow = sheet.CreateRow(rowIndex++);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    headerRow.CreateCell(i).SetCellValue(table.Columns[i].Caption);
                }
            }

            foreach (DataRow dataRow in table.Rows)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Cells are placed by column index, so cell i always lines up with table
                    // column i even when earlier cells are left blank.
                    object value = dataRow[i];
                    // DBNull leaves the cell blank.
                    if (value == null || value == DBNull.Value)
                        continue;

                    ICell cell = row.CreateCell(i);
                    // Boolean and Char type codes fall below SByte, so true is written as the text
                    // "True"; any other non-numeric, non-date value also becomes its ToString
                    // text.
                    TypeCode code = Type.GetTypeCode(value.GetType());
                    if (code == TypeCode.DateTime)
                    {
                        cell.SetCellValue((DateTime)value);
                        cell.CellStyle = dateStyle;
                    }
                    else if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
                    {
                        // SByte through Decimal are all the numeric type codes.
                        cell.SetCellValue(Convert.ToDouble(value));
                    }
                    else
                    {
                        cell.SetCellValue(value.ToString());
                    }
                }
            }

            // FileMode.Create replaces any existing file at path.
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }
}

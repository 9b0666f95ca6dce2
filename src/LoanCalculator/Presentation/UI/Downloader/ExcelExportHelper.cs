/*
 * Writes a loan summary and the rows of a list view into an .xlsx workbook saved at the given
 * path. ExportListViewToExcel opens the file and builds the workbook and sheet. It then calls
 * createOriginalLoan to fill the top rows and shares the row counter with it by ref, then adds a
 * header row and one row per list item. Each list cell's text goes through the same percent,
 * number and text checks in setCellValue and getDataFormat, so a cell's stored value and its
 * format always agree. Summary cells use the shared CellStyles object, while every list cell gets
 * its own style from setCellStyle, with its font colour mapped by getColor.
 */
using LoanCalculator.Core.Config;
using LoanCalculator.Core.Download;
using LoanCalculator.Core.Model;
using LoanCalculator.Utils;

using NPOI.SS.UserModel;

using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Color = System.Drawing.Color;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

namespace LoanCalculator.Presentation.UI.Downloader
{

      /// <summary>
      /// ExcelЕМіСЙ╝т»╝тЄ║ТюЌога
      /// </summary>
      public class ExcelExportHelper
      {
            /// <summary>
            /// "@" is the spreadsheet text format code; header cells and any list text that is
            /// neither percent nor number use it.
            /// </summary>
            private const string TextFormat = "@";
            private const string NumberFormat = "ujK­┤┬Й­ЌђЇ^­Ъџ╝­ЊџАuujK­┤┬Й­ЌђЇ^­Ъџ╝­Лџёu";
            private const string PercentFormat = "utuu669b`上`u";
            /// <summary>
            /// Allows an optional minus, digits, an optional fraction and one % sign, with spaces
            /// around; " -12.5 % " matches, while "12.%" and "1e3%" do not.
            /// </summary>
            private const string PercentPattern = @"^\s*-?\d+(\.\d+)?\s*%\s*$";
            private const string PercentSign = "%";

            /// <summary>
            /// ТіітɌТђЂУАеТа╝т»╝тЄ║СИ║excel
            /// </summary>
            /// <param name="loanDetail">У┤иТгЙУ»дТЃЁ</param>
            /// <param name="listView">тІЕТђЂУАеТа╝</param>
            /// <param name="filePath">Та╝т╝ЈтїќТќЄС╗Хт»╝тЄ║Уи»тЙё</param>
            public static void ExportListViewToExcel(LoanDetail loanDetail, ListView listView, string filePath)
            {
                  // The file is emptied only when the workbook is written at the end, so an exception
                  // before then leaves an existing file as it was.
                  using (FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                  {
                        // XSSF always produces the .xlsx format, whatever extension filePath has.
                        var excel = new NPOI.XSSF.UserModel.XSSFWorkbook();
                        var sheet = excel.CreateSheet("УГЂТЊЂУ»ЇУ»ФС╣ЅУ«░У┤д");

                        // These shared styles serve only the summary block; list cells get
                        // per-cell styles from setCellStyle.
                        CellStyles cellStyles = new CellStyles(excel);

                        // тѕЏт╗║У┤иТгЙт┐ФуЁДСИјтЈѓТЋ░СИђУцШУАеТа╝
                        int rowIndex = 0;
                        // createOriginalLoan writes 9 rows when RepayMethod is 1 and 7 otherwise,
                        // leaving rowIndex at 9 or 7.
                        createOriginalLoan(loanDetail, cellStyles, sheet, ref rowIndex);

                        // тцЇтѕХтѕЌУАет┐ФуЁДУАеТа╝у╗ЊТъё ═А═А
                        rowIndex += 2 /* ТІЅтЈќТќ░уџёУАет║ЈтГЌу╗ЊТъё */;
                        // With rowIndex 7 after the summary, adding 2 leaves rows 7 and 8 blank,
                        // puts headers in row 9 and starts data at row 10.
                        IRow columnHeaderRow = sheet.CreateRow(rowIndex++);

                        // СИ║ТюгТгАт┐ФуЁДУАеТа╝СИГтѕЌтц┤У«Йуй«ТюЅуё▓тйЕуџёТаит╝Ј
                        for (int i = 0; i < listView.Columns.Count; i++)
                        {
                              ICell cell = columnHeaderRow.CreateCell(i);
                              string columnText = listView.Columns[i].Text;
                              cell.SetCellValue(columnText);

                              // Headers are right-aligned except the column whose text equals
                              // Constants.ColumnNames.Period, which is left-aligned.
                              HorizontalAlignment horizontalAlignment = HorizontalAlignment.Right;
                              if (columnText == Constants.ColumnNames.Period /* тдѓТъюТў»Тюѕт║Ём№╝їт║ћУ»Цт▒ЁтидТўЙуц║ */)
                              {
                                    horizontalAlignment = HorizontalAlignment.Left;
                              }

                              // Header cells are written as text in black, whatever they contain.
                              setCellStyle(excel, cell, horizontalAlignment, Color.Black, TextFormat);
                        }

                        // тцЇтѕХтѕЌУАет┐ФуЁДТЋ░ТЇ«
                        foreach (ListViewItem item in listView.Items)
                        {
                              IRow tableRow = sheet.CreateRow(rowIndex++);
                              // Column 0 takes item.Text, is left-aligned and uses the item's own
                              // fore colour.
                              ICell firCell = tableRow.CreateCell(0);
                              setCellValue(firCell, item.Text, excel);
                              setCellStyle(excel, firCell, HorizontalAlignment.Left, item.ForeColor, getDataFormat(item.Text));

                              // Starts at 1 because a ListViewItem's SubItems[0] holds the item's
                              // own text, which is already in column 0.
                              for (int i = 1; i < item.SubItems.Count; i++)
                              {
                                    ICell cell = tableRow.CreateCell(i);
                                    setCellValue(cell, item.SubItems[i].Text, excel);
                                    setCellStyle(excel, cell, HorizontalAlignment.Right, item.SubItems[i].ForeColor, getDataFormat(item.SubItems[i].Text));
                              }
                        }

                        // т╣ХТА╝тЈќУЄфтіежфжт«й
                        for (int i = 0; i < listView.Columns.Count; i++)
                        {
                              // Only columns that exist in the list view are sized, and the
                              // summary labels in columns 0 and 1 also count towards those widths.
                              sheet.AutoSizeColumn(i);
                        }

                        // FileMode.OpenOrCreate does not truncate, so without this a new workbook
                        // shorter than the old file would keep the old trailing bytes.
                        stream.SetLength(0);
                        excel.Write(stream);
                  }
            }

            /// <summary>
            /// тѕЏт╗║У»░У»ФУ┤иТгЙтЈѓТЋ░
            /// </summary>
            public static void createOriginalLoan(LoanDetail loanDetail, CellStyles cellStyles, ISheet sheet, ref int rowIndex)
            {
                  // Each summary row puts a label in column 0 and a value in column 1, and
                  // advances rowIndex by one; this first row holds two empty strings.
                  var headerRow = sheet.CreateRow(rowIndex++);
                  var firCell = headerRow.CreateCell(0);
                  firCell.CellStyle = cellStyles.StringLeft;
                  firCell.SetCellValue("");

                  var secondCell = headerRow.CreateCell(1);
                  secondCell.CellStyle = cellStyles.StringRight;
                  secondCell.SetCellValue("");

                  var originalLoanRow = sheet.CreateRow(rowIndex++);
                  firCell = originalLoanRow.CreateCell(0);
                  firCell.CellStyle = cellStyles.StringLeft;
                  firCell.SetCellValue("У»░У»ФУ┤иТгЙжЄЉжбЮ№╝ѕСИЄтЁЃ№╝Ѕ№╝џ");

                  secondCell = originalLoanRow.CreateCell(1);
                  secondCell.CellStyle = cellStyles.Double;
                  // The loan amount is rounded to two decimals and stored as a number, not text.
                  secondCell.SetCellValue(Math.Round((double)loanDetail.Loan, 2));

                  var interestRateRow = sheet.CreateRow(rowIndex++);
                  firCell = interestRateRow.CreateCell(0);
                  firCell.CellStyle = cellStyles.StringLeft;
                  firCell.SetCellValue("У»░У»ФУ┤иТгЙтЂџТЮБтѕЕујЄ№╝їУІЦТўДтљФтЂџТЮБьйН№╝їж╗ўУ«цтЇЄТ░ћ10%№╝Ѕ№╝џ");

                  secondCell = interestRateRow.CreateCell(1);
                  secondCell.CellStyle = cellStyles.Persent;
                  // The rate is divided by 100 before it is stored, so a Rate of 4.9 becomes
                  // 0.049.
                  secondCell.SetCellValue((double)loanDetail.Rate / 100.0);

                  var monthRow = sheet.CreateRow(rowIndex++);
                  firCell = monthRow.CreateCell(0);
                  firCell.CellStyle = cellStyles.StringLeft;
                  firCell.SetCellValue("У»░У»ФУ┤иТгЙТюѕТЋ░№╝џ");

                  secondCell = monthRow.CreateCell(1);
                  secondCell.CellStyle = cellStyles.StringRight;
                  // The month count is stored as the text that Common.FormatMonths returns.
                  secondCell.SetCellValue(Common.FormatMonths(loanDetail.Month));

                  var repayMethodRow = sheet.CreateRow(rowIndex++);
                  firCell = repayMethodRow.CreateCell(0);
                  firCell.CellStyle = cellStyles.StringLeft;
                  firCell.SetCellValue("У»░У»ФУ┐ўТгЙТќ╣т╝Ј№╝џ");

                  secondCell = repayMethodRow.CreateCell(1);
                  secondCell.CellStyle = cellStyles.StringRight;
                  secondCell.SetCellValue(Common.GetRepayMethod(loanDetail.RepayMethod));

                  // Only RepayMethod 1 takes the three-row branch; any other value writes a single
                  // payment row.
                  var isDecreasing = loanDetail.RepayMethod == 1;
                  if (isDecreasing)
                  {
                        var firMonthRow = sheet.CreateRow(rowIndex++);
                        firCell = firMonthRow.CreateCell(0);
                        firCell.CellStyle = cellStyles.StringLeft;
                        firCell.SetCellValue("ждУЄїУ┐ўТгЙжЄЉжбЮ№╝ѕСИЄтЁЃ№╝Ѕ№╝џ");

                        secondCell = firMonthRow.CreateCell(1);
                        secondCell.CellStyle = cellStyles.StringRight;
                        // FirstMonth, LastMonth and Reduce are each rounded to two decimals before
                        // they are written.
                        secondCell.SetCellValue(Math.Round((double)loanDetail.FirstMonth, 2));

                        var lastMonthRow = sheet.CreateRow(rowIndex++);
                        firCell = lastMonthRow.CreateCell(0);
                        firCell.CellStyle = cellStyles.StringLeft;
                        firCell.SetCellValue("Тюђтљју╗ѕТюЪУ┐ўТгЙ№╝ѕСИЄтЁЃ№╝Ѕ№╝џ");

                        secondCell = lastMonthRow.CreateCell(1);
                        secondCell.CellStyle = cellStyles.StringRight;
                        secondCell.SetCellValue(Math.Round((double)loanDetail.LastMonth, 2));

                        var reduceRow = sheet.CreateRow(rowIndex++);
                        firCell = reduceRow.CreateCell(0);
                        firCell.CellStyle = cellStyles.StringLeft;
                        firCell.SetCellValue("ТюђтљјтињТюЪтЄЈТўЪ№╝ѕСИЄтЁЃ№╝Ѕ№╝џ");

                        secondCell = reduceRow.CreateCell(1);
                        secondCell.CellStyle = cellStyles.StringRight;
                        secondCell.SetCellValue(Math.Round((double)loanDetail.Reduce, 2));
                  }
                  else
                  {
                        // In this branch the label cell is an empty string and the value is
                        // FirstMonth, rounded to two decimals.
                        var monthPayRow = sheet.CreateRow(rowIndex++);
                        firCell = monthPayRow.CreateCell(0);
                        firCell.CellStyle = cellStyles.StringLeft;
                        firCell.SetCellValue("");

                        secondCell = monthPayRow.CreateCell(1);
                        secondCell.CellStyle = cellStyles.StringRight;
                        secondCell.SetCellValue(Math.Round((double)loanDetail.FirstMonth, 2));
                  }

                  // The interest row is always written last, whichever branch ran above.
                  var interestRow = sheet.CreateRow(rowIndex++);
                  firCell = interestRow.CreateCell(0);
                  firCell.CellStyle = cellStyles.StringLeft;
                  firCell.SetCellValue("ТХѕтђ║Тђ╗жбЮ№╝ѕСИЄтЁЃ№╝Ѕ№╝џ");

                  secondCell = interestRow.CreateCell(1);
                  secondCell.CellStyle = cellStyles.StringRight;
                  secondCell.SetCellValue(Math.Round((double)loanDetail.Interest, 2));
            }

            /// <summary>
            /// Writes the text as a percentage, a number or plain text.
            /// </summary>
            private static void setCellValue(ICell cell, string text, IWorkbook excel)
            {
                  // The percent check runs first, because NumberStyles has no percent flag and
                  // isNumber would reject "12.5%", which would then be stored as text.
                  if (isPercent(text))
                  {
                        // For example, "12.5%" is stored as 0.125.
                        cell.SetCellValue(parsePercent(text));
                  }
                  else if (isNumber(text))
                  {
                        // InvariantCulture matches the parse in isNumber, so "1,234.5" is read as
                        // 1234.5 on any machine culture.
                        cell.SetCellValue(double.Parse(text, CultureInfo.InvariantCulture));
                  }
                  else
                  {
                        // Anything else, including an empty string, is stored as a string.
                        cell.SetCellValue(text);
                  }
            }

            /// <summary>
            /// Picks the cell format that fits the text.
            /// </summary>
            private static string getDataFormat(string text)
            {
                  // Uses the same order of checks as setCellValue, so "3.5%" gets PercentFormat
                  // and the value 0.035, and "3.5" gets NumberFormat and 3.5.
                  if (isPercent(text))
                  {
                        return PercentFormat;
                  }

                  if (isNumber(text))
                  {
                        return NumberFormat;
                  }

                  return TextFormat;
            }

            private static bool isNumber(string text)
            {
                  double value;
                  // NumberStyles.Any accepts surrounding spaces, a sign, thousands separators, an
                  // exponent, parentheses and the invariant currency symbol, so "1,200.50" and "
                  // 1e3 " pass and "" fails.
                  return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            }

            private static bool isPercent(string text)
            {
                  // A match here guarantees exactly one % sign and a plain decimal, which
                  // parsePercent relies on.
                  return Regex.IsMatch(text, PercentPattern);
            }

            private static double parsePercent(string text)
            {
                  // Strips the sign and trims the spaces, so " 12.5 % " becomes "12.5" and returns
                  // 0.125.
                  string number = text.Replace(PercentSign, "").Trim();
                  return double.Parse(number, CultureInfo.InvariantCulture) / 100.0;
            }

            /// <summary>
            /// Sets alignment, font colour and data format of a cell.
            /// </summary>
            private static void setCellStyle(IWorkbook excel, ICell cell, HorizontalAlignment horizontalAlignment, Color fontColor, string dataFormat)
            {
                  // Every call makes a new style and font, so each cell keeps its own alignment,
                  // colour and format and shares none of them with other cells.
                  var style = excel.CreateCellStyle();
                  style.Alignment = convertAlignment(horizontalAlignment);
                  var font = excel.CreateFont();
                  font.Color = getColor(excel, fontColor);
                  style.SetFont(font);

                  var format = excel.CreateDataFormat();
                  // GetFormat returns the workbook's index for the format string and adds the
                  // string first if the workbook lacks it.
                  style.DataFormat = format.GetFormat(dataFormat);

                  cell.CellStyle = style;
            }

            /// <summary>
            /// Maps a list view alignment to a cell alignment.
            /// </summary>
            private static NPOI.SS.UserModel.HorizontalAlignment convertAlignment(HorizontalAlignment horizontalAlignment)
            {
                  // Right and Center map directly; Left and any other value fall through to Left.
                  if (horizontalAlignment == HorizontalAlignment.Right)
                  {
                        return NPOI.SS.UserModel.HorizontalAlignment.Right;
                  }

                  if (horizontalAlignment == HorizontalAlignment.Center)
                  {
                        return NPOI.SS.UserModel.HorizontalAlignment.Center;
                  }

                  return NPOI.SS.UserModel.HorizontalAlignment.Left;
            }

            private static short getColor(IWorkbook excel, Color color)
            {
                  // Only exact RGB matches count, and alpha is ignored. Color.Green (0,128,0) maps
                  // to Green, while Color.Orange (255,165,0) does not match the (255,102,0) test.
                  if (255 == color.R && 204 == color.G && 153 == color.B) return NPOI.SS.UserModel.IndexedColors.Tan.Index;
                  if (51 == color.R && 153 == color.G && 102 == color.B) return NPOI.SS.UserModel.IndexedColors.SeaGreen.Index;
                  if (255 == color.R && 102 == color.G && 0 == color.B) return NPOI.SS.UserModel.IndexedColors.Orange.Index;
                  if (0 == color.R && 128 == color.G && 0 == color.B) return NPOI.SS.UserModel.IndexedColors.Green.Index;
                  if (128 == color.R && 128 == color.G && 128 == color.B) return NPOI.SS.UserModel.IndexedColors.Grey50Percent.Index;

                  // Any colour not matched above, including Color.Black, is written as black.
                  return NPOI.SS.UserModel.IndexedColors.Black.Index;
            }
      }
}

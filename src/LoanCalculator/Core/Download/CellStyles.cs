/*
 * Creates a fixed set of number, text and percent cell styles on one XSSF workbook and exposes
 * them through read-only properties, so code that writes sheets can reuse them instead of making a
 * style per cell. Every style is built once, in the constructor, and the red variants share a
 * single red font. Number formats are looked up as built-in format indexes, so no custom format is
 * added for them. Styles belong to the workbook that created them, so each workbook needs its own
 * instance.
 */
#nullable disable warnings
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace LoanCalculator.Core.Download;

/// <summary>
/// 导出文件
/// </summary>
public class CellStyles
{
    /// <summary>
    /// Workbook that owns every font and style created here; the shown code uses it only inside the
    /// constructor.
    /// </summary>
    private XSSFWorkbook _workbook;

    #region 单元格样式
    // 金额
    private readonly ICellStyle _int32;
    // 金额
    private readonly ICellStyle _int32Red;
    // 小数
    private readonly ICellStyle _double;
    // 小数 红色
    private readonly ICellStyle _doubleRed;
    //text
    private readonly ICellStyle _string;
    //text
    private readonly ICellStyle _stringLeft;
    //text
    private readonly ICellStyle _stringRight;
    //text
    private readonly ICellStyle _stringRedLeft;
    //text
    private readonly ICellStyle _stringRedRight;
    // 百分比
    private readonly ICellStyle _persent;
    // 百分比 红色
    private readonly ICellStyle _persentRed;
    #endregion

    /// <summary>
    /// Each property returns the same style object every time, so changing a setting on a returned
    /// style changes every cell already using it.
    /// </summary>
    public ICellStyle Int32 => _int32;
    public ICellStyle Int32Red => _int32Red;
    public ICellStyle Double => _double;
    public ICellStyle DoubleRed => _doubleRed;
    public ICellStyle String => _string;
    public ICellStyle StringLeft => _stringLeft;
    public ICellStyle StringRight => _stringRight;
    public ICellStyle StringRedLeft => _stringRedLeft;
    public ICellStyle StringRedRight => _stringRedRight;
    public ICellStyle Persent => _persent;
    public ICellStyle PersentRed => _persentRed;

    public CellStyles(XSSFWorkbook workbook)
    {
        _workbook = workbook;
        #region 样式
        // One red font object is shared by the red number, text and percent styles set up below.
        var font = _workbook.CreateFont();
        font.Color = IndexedColors.Red.Index;

        var fontBlue = _workbook.CreateFont();
        fontBlue.Color = IndexedColors.Blue.Index;

        _int32 = _workbook.CreateCellStyle();
        // #,##0 rounds to whole units with thousands separators, so 1234567.6 shows as 1,234,568;
        // the #,##0.00 format below keeps two decimals and shows 1,234,567.60.
        _int32.DataFormat = HSSFDataFormat.GetBuiltinFormat("#,##0");
        _int32.Alignment = HorizontalAlignment.Right;

        _int32Red = _workbook.CreateCellStyle();
        _int32Red.DataFormat = HSSFDataFormat.GetBuiltinFormat("#,##0");
        _int32Red.Alignment = HorizontalAlignment.Right;
        _int32Red.SetFont(font);

        _double = _workbook.CreateCellStyle();
        _double.DataFormat = HSSFDataFormat.GetBuiltinFormat("#,##0.00");
        _double.Alignment = HorizontalAlignment.Right;
        _double.VerticalAlignment = VerticalAlignment.Center;

        _doubleRed = _workbook.CreateCellStyle();
        _doubleRed.DataFormat = HSSFDataFormat.GetBuiltinFormat("#,##0.00");
        _doubleRed.VerticalAlignment = VerticalAlignment.Center;
        _doubleRed.SetFont(font);


        _string = _workbook.CreateCellStyle();
        _string.Alignment = HorizontalAlignment.Left;
        _string.VerticalAlignment = VerticalAlignment.Center;

        _stringLeft = _workbook.CreateCellStyle();
        _stringLeft.Alignment = HorizontalAlignment.Left;
        _stringLeft.VerticalAlignment = VerticalAlignment.Center;

        _stringRight = _workbook.CreateCellStyle();
        _stringRight.Alignment = HorizontalAlignment.Right;
        _stringRight.VerticalAlignment = VerticalAlignment.Center;

        _stringRedLeft = _workbook.CreateCellStyle();
        _stringRedLeft.Alignment = HorizontalAlignment.Left;
        _stringRedLeft.VerticalAlignment = VerticalAlignment.Center;

        _stringRedRight = _workbook.CreateCellStyle();
        _stringRedRight.Alignment = HorizontalAlignment.Right;
        _stringRedRight.VerticalAlignment = VerticalAlignment.Center;


        // The red text styles differ from their plain left and right counterparts only by this
        // font.
        _stringRedLeft.SetFont(font);
        _stringRedRight.SetFont(font);


        _persent = _workbook.CreateCellStyle();
        // "0.00%" is a built-in format (id 10), so no custom format is registered. The % sign
        // scales the shown value by 100, so 0.0125 displays as 1.25%.
        _persent.DataFormat = _workbook.CreateDataFormat().GetFormat("0.00%");
        _persent.Alignment = HorizontalAlignment.Right;
        _persent.VerticalAlignment = VerticalAlignment.Center;

        _persentRed = _workbook.CreateCellStyle();
        // Looks up the built-in 0.00% index directly, which gives the same display format as the
        // plain percent style above.
        _persentRed.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
        _persentRed.VerticalAlignment = VerticalAlignment.Center;

        _persentRed.SetFont(font);
        #endregion

    }

}

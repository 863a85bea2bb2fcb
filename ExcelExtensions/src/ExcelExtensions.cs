/*
 * Builds and formats NPOI spreadsheets: a generator turns delimited text into a single-sheet
 * legacy-format workbook returned as bytes, and a set of extension methods styles cells, fonts,
 * rows and sheets. The generator passes each field through a replaceable formatter before writing
 * it as a string cell. Most style and font helpers change the object they are given and return it,
 * so calls can be chained, while the Clone and CreateStyleFrom helpers add a new style to the
 * workbook first. The SetCreator helpers stamp document metadata and ignore any error while doing
 * so.
 */
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System;

namespace ExcelExtensions
{
    public class CsvToExcelGenerator
    {
        /// <summary>
        /// Applied to every field before it is stored; defaults to stripping surrounding double
        /// quotes unless the second constructor supplies another function.
        /// </summary>
        private readonly Func<string, string> formatCell = FormatCell;

        public CsvToExcelGenerator ()
        {

        }

        /// <summary>
        /// The given formatter receives each raw field, still containing whatever quotes or spaces
        /// surround it, and its result is written as the cell text.
        /// </summary>
        public CsvToExcelGenerator (Func<string, string> cellFormatter)
        {
            this.formatCell = cellFormatter;
        }
        private static string FormatCell(string input)
        {
            // Trim removes every leading and trailing quote, so "\"\"a\"\"" becomes "a" while
            // inner quotes stay.
            return input.Trim('"');
        }

        public byte[] Generate (string sheetName, StringBuilder sb, string delimiter)
        {
            var excelWorkbook = new HSSFWorkbook().SetCreator();
            var excelSheet = excelWorkbook.CreateSheet(sheetName);

            // Splits only on the current platform's newline sequence, so text built with other
            // line endings stays on one row, and a trailing newline yields a final row holding one
            // empty cell.
            var lines = sb.ToString().Split(new[] {Environment.NewLine}, StringSplitOptions.None);

            for (var i = 0; i < lines.Length; i++)
            {
                var row = excelSheet.CreateRow(i);
                // Splitting is literal: a delimiter inside quotes still breaks the field, and an
                // empty line gives one empty field.
                var line = lines[i].Split(new[] {delimiter}, StringSplitOptions.None);
                for (var j = 0; j < line.Length; j++)
                {
                    row.CreateCell(j).SetCellValue(this.formatCell(line[j]));
                }            
            }

            // The whole workbook is serialized into memory and the byte array is returned, so
            // nothing touches the file system.
            using (var stream = new MemoryStream()) {
                excelWorkbook.Write(stream);
                return stream.ToArray();
            }          
        }
    
    }

    public static class ExcelExtensions
    {

        /// <summary>
        /// Expects rows and cols of at least one, because the top-left row is read back after
        /// merging.
        /// </summary>
        public static ICell ExportMergedBox(this ISheet sheet, int rowNumber, int rows, int startCol, int cols, string text, ICellStyle style)
        {
            // Every cell in the block gets the style, not just the top-left one, so fills and
            // borders cover the whole merged area; CreateCell replaces any cell already there.
            for (var i = rowNumber; i < rowNumber + rows; i++) {
                var row = sheet.GetRow (i) ?? sheet.CreateRow (i);
                for (var j = startCol; j < startCol + cols; j++) {
                    var cell = row.CreateCell (j);
                    cell.CellStyle = style;
                }
            }
            // The range is inclusive, so rowNumber 2, rows 3, startCol 1, cols 2 merges rows 2 to
            // 4 and columns 1 to 2.
            sheet.AddMergedRegion (new CellRangeAddress (rowNumber, rowNumber + rows - 1, startCol, startCol + cols - 1));
            var retCell = sheet.GetRow (rowNumber).GetCell (startCol);
            retCell.SetCellValue (text);
            return  retCell;
        }

        public static ISheet ColumnWidth(this ISheet sheet, int col, double widthInCharacters)
        {
            // Column width is stored in 1/256 of a character, so 12.5 characters becomes 3200.
            sheet.SetColumnWidth (col, (int)(widthInCharacters * 256));
            return sheet;
        }

        public static ICellStyle Horizontal (this  ICellStyle style, HorizontalAlignment alignment)
        {
            style.Alignment = alignment;
            return style;
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException for styles that are not XSSF styles,
        /// such as those of an HSSFWorkbook.
        /// </summary>
        public static XSSFCellStyle ToX (this ICellStyle style)
        {
            return (XSSFCellStyle)style;
        }

        public static ICellStyle Vertical (this  ICellStyle style, VerticalAlignment alignment)
        {
            style.VerticalAlignment = alignment;
            return style;
        }


        /// <summary>
        /// Adds a new style to this workbook and copies the given style into it, so later edits
        /// leave the source style unchanged.
        /// </summary>
        public static ICellStyle CreateStyleFrom (this  IWorkbook workbook, ICellStyle style)
        {
            var result = workbook.CreateCellStyle ();
            result.CloneStyleFrom (style);
            return result;
        }

        /// <summary>
        /// A null argument leaves that side's current border unchanged, so single sides can be set
        /// with named arguments.
        /// </summary>
        public static ICellStyle Border (this  ICellStyle style, 
            BorderStyle? left = null,
            BorderStyle? top = null, 
            BorderStyle? right = null, 
            BorderStyle? bottom = null)
        {
            if (left != null)
                style.BorderLeft = left.Value;
            if (top != null)
                style.BorderTop = top.Value;
            if (right != null)
                style.BorderRight = right.Value;
            if (bottom != null)
                style.BorderBottom = bottom.Value;
            return style;
        }

        public static ICellStyle Wrap (this  ICellStyle style, bool wrap)
        {
            style.WrapText = wrap;
            return style;
        }

        /// <summary>
        /// Unlike IRow.CreateCell, this reuses an existing row and cell, and a null style or value
        /// keeps what the cell already has.
        /// </summary>
        public static ICell CreateCell (this  ISheet sheet, int row, int col, ICellStyle style = null, string value = null)
        {
            var theRow = sheet.GetRow (row) ?? sheet.CreateRow (row);
            var theCell = theRow.GetCell (col) ?? theRow.CreateCell (col);
            if (style != null)
                theCell.CellStyle = style;
            if (value != null)
                theCell.SetCellValue (value);
            return theCell;
        }

        public static IFont Bold (this  IFont font)
        {
            font.IsBold = true;
            return font;
        }

        public static IFont Underline (this  IFont font)
        {
            font.Underline = FontUnderlineType.Single;
            return font;
        }

        public static IFont Italic (this  IFont font)
        {
            font.IsItalic = true;
            return font;
        }

        public static IFont Name (this  IFont font, string fontName)
        {
            font.FontName = fontName;
            return font;
        }

        public static IFont Size (this  IFont font, short heightInPoints)
        {
            font.FontHeightInPoints = heightInPoints;
            return font;
        }

        public static ICellStyle Font (this  ICellStyle style, IFont font)
        {
            style.SetFont(font);
            return style;
        }

        /// <summary>
        /// Same result as CreateStyleFrom, written with the style as receiver.
        /// </summary>
        public static ICellStyle Clone (this  ICellStyle style, IWorkbook workbook)
        {
            var result = workbook.CreateCellStyle ();
            result.CloneStyleFrom (style);
            return result;
        }

        public static XSSFCellStyle Clone (this XSSFCellStyle style, IWorkbook workbook)
        {
            var result = (XSSFCellStyle) workbook.CreateCellStyle ();
            result.CloneStyleFrom (style);
            return result;
        }

        public static XSSFCellStyle Font (this  XSSFCellStyle style, IFont font)
        {
            style.SetFont(font);
            return style;
        }

        public static ICellStyle BackColor (this  ICellStyle style, IndexedColors color)
        {
            // Solid backgrounds in Excel use the foreground fill colour with a solid pattern;
            // without the pattern the colour is not shown.
            style.FillForegroundColor = color.Index;
            style.FillPattern = FillPattern.SolidForeground;
            return style;
        }

        public static XSSFCellStyle BackColor (this  XSSFCellStyle style, System.Drawing.Color color)
        {
            // Only red, green and blue bytes are passed, so the colour's alpha is dropped.
            style.FillForegroundXSSFColor = new XSSFColor(new byte[] { color.R, color.G, color.B });
            style.FillPattern = FillPattern.SolidForeground;
            return style;
        }

        public static ICellStyle Rotation (this  ICellStyle style, short rotation)
        {
            style.Rotation = rotation;
            return style;
        }


        /// <summary>
        /// Inserts a copy of the source row at the destination, carrying values, styles, comments,
        /// hyperlinks and merged regions that start on the source row.
        /// </summary>
        public static IRow CopyRowWithStyle (this ISheet sheet, int sourceRowNum, int destinationRowNum)
        {
            var newRow = sheet.GetRow (destinationRowNum);
            var sourceRow = sheet.GetRow (sourceRowNum);
            // When the destination row is occupied, it and everything below move down one row to
            // make room; an empty slot is filled directly.
            if (newRow != null)
                sheet.ShiftRows (destinationRowNum, sheet.LastRowNum, 1);
            newRow = sheet.CreateRow (destinationRowNum);
            // LastCellNum is one past the last cell index, so each column from 0 up to it is
            // visited and gaps become blank cells.
            for (var j = 0; j < sourceRow.LastCellNum; j++) {
                var oldCell = sourceRow.GetCell (j);
                var newCell = newRow.CreateCell (j);
                if (oldCell == null)
                    continue;
                // Styles are shared, not cloned, which works because source and copy live in the
                // same workbook.
                newCell.CellStyle = oldCell.CellStyle;
                if (oldCell.CellComment != null)
                    newCell.CellComment = oldCell.CellComment;
                if (oldCell.Hyperlink != null)
                    newCell.Hyperlink = oldCell.Hyperlink;
                // The type is set first so the value setter in the switch matches it; Blank cells
                // need no value.
                newCell.SetCellType (oldCell.CellType);
                switch (oldCell.CellType) {
                case CellType.Unknown:
                    newCell.SetCellValue (oldCell.StringCellValue);
                    break;
                case CellType.Numeric:
                    newCell.SetCellValue (oldCell.NumericCellValue);
                    break;
                case CellType.String:
                    newCell.SetCellValue (oldCell.RichStringCellValue);
                    break;
                case CellType.Formula:
                    newCell.SetCellFormula (oldCell.CellFormula);
                    break;
                case CellType.Blank:
                    break;
                case CellType.Boolean:
                    newCell.SetCellValue (oldCell.BooleanCellValue);
                    break;
                case CellType.Error:
                    newCell.SetCellErrorValue (oldCell.ErrorCellValue);
                    break;
                default:
                    break;
                }
            }

            // NumMergedRegions is reread on each pass and grows as copies are added, but each copy
            // starts on the new row, so it never matches the source row again.
            for (var i = 0; i < sheet.NumMergedRegions; i++) {
                var cellRangeAddress = sheet.GetMergedRegion (i);
                if (cellRangeAddress.FirstRow == sourceRow.RowNum) {
                    // Keeps the region's height and columns: a region over rows 4 to 5 and columns
                    // 0 to 3 copied from row 4 to row 10 becomes rows 10 to 11, columns 0 to 3.
                    var newCellRangeAddress = new CellRangeAddress(
                        newRow.RowNum,
                        (newRow.RowNum +
                        (cellRangeAddress.LastRow - cellRangeAddress.FirstRow)),
                        cellRangeAddress.FirstColumn,
                        cellRangeAddress.LastColumn);
                    sheet.AddMergedRegion (newCellRangeAddress);
                }
            }
            return newRow;
        }

        public static IWorkbook SetSheetName (this  IWorkbook workbook, ISheet sheet, string name)
        {
            // The sheet is located by index, then the name is sanitized before it is applied.
            workbook.SetSheetName (workbook.GetSheetIndex (sheet), name.SanitizeSheetName ());
            return workbook;
        }

        public static string SanitizeSheetName (this  string name)
        {
            // Replaces slash, backslash, asterisk, colon and question mark with underscores, so
            // "Q1/Q2" becomes "Q1_Q2".
            return name.Replace ('/', '_').Replace ('\\', '_').Replace ('*', '_').Replace (':', '_').Replace ('?', '_');
        }

        /// <summary>
        /// Sets the core Creator and the extended Application property to the name; any exception
        /// is swallowed so metadata failures never stop the workbook from being used.
        /// </summary>
        public static XSSFWorkbook SetCreator(this XSSFWorkbook workbook, string name = "AMGtime") {
            try
            {
                var properties = workbook.GetProperties();
                if(properties != null) {
                    properties.CoreProperties.Creator = name;
                    properties.ExtendedProperties.props.GetProperties().Application = name;
                }
            } catch
            {
                // never mind
            }
            
            return workbook;
        }

        public static HSSFWorkbook SetCreator(this HSSFWorkbook workbook, string name = "AMGtime") {
            try
            {
                // A new HSSF workbook carries no summary information, so both property sets are
                // created before they are written.
                if (workbook.SummaryInformation == null)
                {
                    workbook.DocumentSummaryInformation = PropertySetFactory.CreateDocumentSummaryInformation();
                    workbook.SummaryInformation = PropertySetFactory.CreateSummaryInformation();
                }
                
                workbook.SummaryInformation.Author = name;
                workbook.SummaryInformation.ApplicationName = name;
                // LastAuthor is cleared rather than left to whatever the stream held, and any
                // failure here is ignored as in the XSSF overload.
                workbook.SummaryInformation.LastAuthor = string.Empty;
            }
            catch
            {
                // never mind
            }
            
            return workbook;
        }

    }
}

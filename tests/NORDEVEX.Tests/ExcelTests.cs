/*
 * Checks CsvToExcelGenerator and the NPOI extension helpers from ExcelExtensions. The generator is
 * fed delimited text and its bytes are reopened as an HSSF workbook to read the cells back. The
 * helpers are exercised on XSSF workbooks: copying a row with its styles and merges, building
 * merged boxes, chaining style setters, sanitizing sheet names and setting the creator property.
 */
using System;
using System.IO;
using System.Text;
using ExcelExtensions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace NORDEVEX.Tests
{
    public class ExcelTests
    {
        [Fact]
        public void GenerateWritesEveryCellOfTheCsv()
        {
            // The quotes around "a" and "2" are stripped, and the trailing ';' on the first line
            // yields an empty third cell rather than a missing one.
            var csv = new StringBuilder(string.Join(Environment.NewLine, "\"a\";b;", "1;\"2\";3"));
            var bytes = new CsvToExcelGenerator().Generate("Data", csv, ";");
            var book = new HSSFWorkbook(new MemoryStream(bytes));
            var sheet = book.GetSheet("Data");
            Assert.Equal("a", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("", sheet.GetRow(0).GetCell(2).StringCellValue);
            Assert.Equal("2", sheet.GetRow(1).GetCell(1).StringCellValue);
            // Only the two text lines become rows.
            Assert.Equal(2, sheet.PhysicalNumberOfRows);
            Assert.NotEmpty(book.SummaryInformation.Author);
            // The constructor's function is applied to every cell value, so "y" is written as "Y".
            var upper = new CsvToExcelGenerator(s => s.ToUpperInvariant()).Generate("S", new StringBuilder("x|y"), "|");
            Assert.Equal("Y", new HSSFWorkbook(new MemoryStream(upper)).GetSheetAt(0).GetRow(0).GetCell(1).StringCellValue);
        }

        [Fact]
        public void CopyRowWithStyleKeepsValuesStylesAndBlankCells()
        {
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("S");
            var style = book.CreateCellStyle().Horizontal(HorizontalAlignment.Center).Wrap(true);
            sheet.CreateCell(0, 0, style, "text");
            sheet.GetRow(0).CreateCell(1).SetCellValue(4.5);
            // Row 0 holds a styled string, a number, a blank cell and a merge over columns 3–4,
            // and row 1 is already taken by "occupied".
            sheet.GetRow(0).CreateCell(2).SetCellType(CellType.Blank);
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 3, 4));
            sheet.CreateCell(1, 0, null, "occupied");

            // Copying into the occupied row 1 pushes its old content down, so "occupied" ends up
            // in row 2.
            var row = sheet.CopyRowWithStyle(0, 1);

            Assert.Equal("text", row.GetCell(0).StringCellValue);
            Assert.Equal(HorizontalAlignment.Center, row.GetCell(0).CellStyle.Alignment);
            Assert.Equal(4.5, row.GetCell(1).NumericCellValue);
            Assert.Equal(CellType.Blank, row.GetCell(2).CellType);
            Assert.Equal("occupied", sheet.GetRow(2).GetCell(0).StringCellValue);
            // The merge on row 0 is copied with the row, giving two merged regions.
            Assert.Equal(2, sheet.NumMergedRegions);
        }

        [Fact]
        public void SheetAndWorkbookHelpers()
        {
            var book = new XSSFWorkbook().SetCreator("Maker");
            var sheet = book.CreateSheet("S");
            // ToX gives the XSSF style so BackColor can set an RGB fill, which is read back below
            // as bytes 10, 20, 30.
            var style = book.CreateCellStyle().ToX().BackColor(System.Drawing.Color.FromArgb(10, 20, 30));
            // The arguments 2, 2, 1, 3 produce a box over rows 2–3 and columns 1–3, with the value
            // placed in the returned cell.
            var cell = sheet.ExportMergedBox(2, 2, 1, 3, "box", style);

            Assert.Equal("box", cell.StringCellValue);
            var region = sheet.GetMergedRegion(0);
            Assert.Equal((2, 3, 1, 3), (region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn));
            Assert.Equal(new byte[] { 10, 20, 30 }, ((XSSFCellStyle)cell.CellStyle).FillForegroundXSSFColor.RGB);
            // Each of '/', '\', '*', ':' and '?' becomes '_'.
            Assert.Equal("a_b_c_d_e_f", "a/b\\c*d:e?f".SanitizeSheetName());
            // Renaming through this call sanitizes the name too, so ':' becomes '_'.
            book.SetSheetName(sheet, "x:y");
            Assert.Equal("x_y", book.GetSheetName(0));
            Assert.Equal("Maker", book.GetProperties().CoreProperties.Creator);
        }
    }
}

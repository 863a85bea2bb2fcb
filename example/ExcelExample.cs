// Part 005: converts a CSV file into an .xls workbook with CsvToExcelGenerator.
using System;
using System.IO;
using System.Text;
using ExcelExtensions;

namespace Example
{
    internal static class ExcelExample
    {
        public static int Run(string[] args)
        {
            // The delimiter is optional and defaults to a comma.
            var delimiter = args.Length > 2 ? args[2] : ",";
            // Lines are rejoined with the platform newline before conversion.
            var csv = string.Join(Environment.NewLine, File.ReadAllLines(args[0]));
            var bytes = new CsvToExcelGenerator().Generate(Path.GetFileNameWithoutExtension(args[0]), new StringBuilder(csv), delimiter);
            File.WriteAllBytes(args[1], bytes);
            Console.WriteLine($"{args[1]}: {bytes.Length} bytes");
            return 0;
        }
    }
}

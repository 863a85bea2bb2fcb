// One short example per library part: `Example.exe <part> [arguments]`.
using System;
using System.Linq;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var part = args.Length > 0 ? args[0] : "";
            var rest = args.Skip(1).ToArray();
            switch (part)
            {
                case "excel": return ExcelExample.Run(rest);
                case "reader": return ReaderExample.Run(rest);
                default:
                    Console.Error.WriteLine("usage: Example.exe excel <in.csv> <out.xls> [delimiter]");
                    Console.Error.WriteLine("       Example.exe reader <host> <port> [address] [finger]");
                    return 2;
            }
        }
    }
}

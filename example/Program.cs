// One short example per library part: `Example.exe <part> [arguments]`.
using System;
using System.Linq;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // With no arguments part is an empty string that matches no case below, so the usage
            // text is printed and 2 is returned.
            var part = args.Length > 0 ? args[0] : "";
            var rest = args.Skip(1).ToArray();
            // This check has to run before the switch, because the switch sends every "reader"
            // call to the TCP example. Only a first argument starting with serial: or modem: goes
            // to ReaderLinkExample, and that class relies on one of those two prefixes being
            // present.
            if (part == "reader" && rest.Length > 0 && (rest[0].StartsWith("serial:") || rest[0].StartsWith("modem:"))) return ReaderLinkExample.Run(rest);
            switch (part)
            {
                case "excel": return ExcelExample.Run(rest);
                case "clock": return ClockExample.Run(rest);
                case "api": return ApiExample.Run(rest);
                case "report": return ReportExample.Run(rest);
                case "forms": return FormsExample.Run(rest);
                case "reader": return ReaderExample.Run(rest);
                default:
                    Console.Error.WriteLine("usage: Example.exe excel <in.csv> <out.xls> [delimiter]");
                    Console.Error.WriteLine("       Example.exe clock <host> <port> [password]");
                    Console.Error.WriteLine("       Example.exe api <host> <port> <user> <password>");
                    Console.Error.WriteLine("       Example.exe report [department]");
                    Console.Error.WriteLine("       Example.exe forms <host> <port> <user> <password>");
                    Console.Error.WriteLine("       Example.exe reader <host> <port> [address] [finger]");
                    Console.Error.WriteLine("       Example.exe reader serial:<device path> [address] | modem:<name>");
                    // Exit code 2 marks a usage error, as in the Run methods; there, 1 means a
                    // step failed.
                    return 2;
            }
        }
    }
}

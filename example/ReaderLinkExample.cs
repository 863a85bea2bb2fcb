// Reader example over the serial and modem links (006 DalnoVan.RdrAccess):
// `Example.exe reader serial:<device path> [address]` reads status and sets and reads the time through a serial port;
// `Example.exe reader modem:<name>` lists the modems (READER_MODEMS), selects one by name and by index, opens and closes its line.
using System;
using DalnoVan.RdrAccess;

namespace Example
{
    internal static class ReaderLinkExample
    {
        public static int Run(string[] args)
        {
            // Substring(6) drops "modem:" and Substring(7) drops "serial:"; for example,
            // "serial:/dev/ttyS0" gives "/dev/ttyS0".
            if (args[0].StartsWith("modem:"))
                return Modem(args[0].Substring(6));
            // Unlike ReaderExample, the address is parsed with byte.Parse, so a value such as
            // "300" throws instead of falling back to 1.
            return Serial(args[0].Substring(7), args.Length > 1 ? byte.Parse(args[1]) : (byte)1);
        }

        private static int Serial(string path, byte address)
        {
            var com = new CEldeniaComSerial(path);
            // No separate connect call is made. The port's state is tested right after
            // construction, and anything but 1 ends the run.
            if (com.IsConnected() != 1)
            {
                Console.WriteLine($"open {path} failed: {com.GetError()}");
                return 1;
            }
            Console.WriteLine($"opened {com.GetName()}");
            com.SetRxTimeout(2000);
            var net = new CEldeniaNetwork(com);
            var rdr = new CEldeniaHandReader(net, address);
            var st = new ELDENIA_STATUS();
            // Here a failed status does not stop the run; the time steps still execute and add to
            // fails.
            int fails = Show(rdr, "status", rdr.CmdGetStatus(st), $"sysStat0={st.sysStat0:X2} sysStat1={st.sysStat1:X2} monStat={st.monStat:X2}");
            var n = DateTime.Now;
            var set = new ELDENIA_TIME_DATE { second = (byte)n.Second, minute = (byte)n.Minute, hour = (byte)n.Hour, day = (byte)n.Day, month = (byte)n.Month, year = (byte)(n.Year % 100) };
            fails += Show(rdr, "set time", rdr.CmdPutTime(set), Time(set));
            var td = new ELDENIA_TIME_DATE();
            fails += Show(rdr, "get time", rdr.CmdGetTime(td), Time(td));
            // The network is disposed before the port. The line below then prints IsConnected on
            // the disposed port to show the state after closing.
            net.Dispose();
            com.Dispose();
            Console.WriteLine($"closed: connected={com.IsConnected()}");
            return fails == 0 ? 0 : 1;
        }

        private static int Modem(string name)
        {
            var modem = new CEldeniaComModem("ReaderLinkExample");
            uint count = modem.GetNumModems();
            Console.WriteLine($"{count} modem(s)");
            for (uint i = 0; i < count; i++)
                Console.WriteLine($"  {i}: {modem.GetModemName(i)}");
            int rc = modem.Select(name);
            Console.WriteLine($"select \"{name}\": {(rc == 1 ? modem.GetName() : "no such modem")}");
            if (rc == 1 && count > 1)
            {
                // Takes index 1 when the selected modem's name equals entry 0's, otherwise index
                // 0. This way the select by index normally moves away from the modem just chosen
                // by name, and the next line switches back by name.
                uint other = modem.GetName() == modem.GetModemName(0) ? 1u : 0u;
                Console.WriteLine($"select index {other}: {modem.Select(other)}, {modem.GetName()}");
                Console.WriteLine($"select \"{name}\" again: {modem.Select(name)}, {modem.GetName()}");
            }
            // The line is opened and closed only when the named modem was found.
            if (rc == 1)
            {
                Console.WriteLine($"open line: {modem.OpenLine()}, state {modem.GetConnectionState()}");
                Console.WriteLine($"close line: {modem.CloseLine()}, state {modem.GetConnectionState()}");
            }
            modem.Dispose();
            // 0 only if the named modem could be selected.
            return rc == 1 ? 0 : 1;
        }

        private static int Show(CEldeniaReader rdr, string what, int rc, string result)
        {
            Console.WriteLine(rc == 1 ? $"{what}: {result}" : $"{what}: failed ({rdr.GetError()})");
            return rc == 1 ? 0 : 1;
        }

        private static string Time(ELDENIA_TIME_DATE t) =>
            $"20{t.year:00}-{t.month:00}-{t.day:00} {t.hour:00}:{t.minute:00}:{t.second:00}";
    }
}

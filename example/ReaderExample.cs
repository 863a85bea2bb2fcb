// Reader example (006 DalnoVan.RdrAccess): a host talking to a hand reader over TCP.
// `Example.exe reader <host> <port> [address] [finger]`
using System;
using DalnoVan.RdrAccess;

namespace Example
{
    /// <summary>
    /// Opens a TCP link to one reader address, wraps it in a CEldeniaNetwork, and then runs either
    /// the hand-reader sequence or the finger-reader sequence. The result is 0 only when every step
    /// reports 1.
    /// </summary>
    internal static class ReaderExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example.exe reader <host> <port> [address] [finger]");
                return 2;
            }
            // The address falls back to 1 when it is missing or is not a byte. For example, "300"
            // fails TryParse, and so does "finger" in `reader host 4000 finger`, so both give
            // address 1.
            byte address = args.Length > 2 && byte.TryParse(args[2], out var a) ? a : (byte)1;
            var com = new CEldeniaComWinsock();
            com.SetPortA(ushort.Parse(args[1]));
            // Connect signals success with 1, the same convention every command below follows and
            // Show tests for.
            if (com.Connect(args[0]) != 1)
            {
                Console.WriteLine($"connect failed: {com.GetError()}");
                return 1;
            }
            com.SetRxTimeout(2000);
            var net = new CEldeniaNetwork(com);
            // The IndexOf test is > 0, so "finger" counts anywhere after the host. For example,
            // {host, 4000, 2, finger} finds it at index 3 and builds a finger reader on address 2;
            // a host literally named "finger" sits at index 0 and does not switch modes.
            int rc = Array.IndexOf(args, "finger") > 0 ? Finger(new CEldeniaFingerReader(net, address)) : Hand(new CEldeniaHandReader(net, address));
            net.Dispose();
            return rc;
        }

        /// <summary>
        /// Callers pass the command call and then the result string, and C# evaluates arguments
        /// left to right. So the string reads the record only after the command has filled it. The
        /// 0/1 return lets the sequences add up failures.
        /// </summary>
        private static int Show(CEldeniaReader rdr, string what, int rc, string result)
        {
            Console.WriteLine(rc == 1 ? $"{what}: {result}" : $"{what}: failed ({rdr.GetError()})");
            return rc == 1 ? 0 : 1;
        }

        /// <summary>
        /// Only two year digits are kept, so "20" is prefixed; for example, year 7 prints as 2007.
        /// </summary>
        private static string Time(ELDENIA_TIME_DATE t) =>
            $"20{t.year:00}-{t.month:00}-{t.day:00} {t.hour:00}:{t.minute:00}:{t.second:00}";

        private static ELDENIA_TIME_DATE Now()
        {
            var n = DateTime.Now;
            // Year % 100 keeps the two digits that Time expects; for example, 2031 is stored as
            // 31.
            return new ELDENIA_TIME_DATE { second = (byte)n.Second, minute = (byte)n.Minute, hour = (byte)n.Hour, day = (byte)n.Day, month = (byte)n.Month, year = (byte)(n.Year % 100) };
        }

        private static unsafe int Hand(CEldeniaHandReader rdr)
        {
            int fails = 0;
            var st = new ELDENIA_STATUS();
            // If the first status request fails, the run ends with 1 before any other command is
            // sent.
            if (Show(rdr, "status", rdr.CmdGetStatus(st), $"sysStat0={st.sysStat0:X2} sysStat1={st.sysStat1:X2} monStat={st.monStat:X2}") != 0)
                return 1;
            var info = new ELDENIA_READER_INFO();
            fails += Show(rdr, "reader info", rdr.CmdGetReaderInfo(info),
                $"model {info.model}, PROM {new string((sbyte*)info.pPromDate.str)}, users {info.usersEnrolled}/{info.userCap}, logs {info.dlogsPresent}/{info.dlogCap}");
            var set = Now();
            fails += Show(rdr, "set time", rdr.CmdPutTime(set), Time(set));
            var td = new ELDENIA_TIME_DATE();
            fails += Show(rdr, "get time", rdr.CmdGetTime(td), Time(td));
            foreach (var id in new[] { "1001", "1002" })
            {
                var u = new ELDENIA_USER_RECORD { authorityLevel = ELDENIA_AUTHORITY_LEVEL.ELDENIA_AUTHORITY_NONE, timeZone = 1 };
                u.pID.SetID(id);
                // Each template byte is the ID's fourth character plus its index, cast to byte so
                // it wraps at 256. For "1002", '2' is 50, so the bytes run 50, 51, 52 and so on,
                // which makes each user's template recognisable on readback.
                for (int i = 0; i < ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE; i++) u.pTemplateVector.str[i] = (byte)(id[3] + i);
                fails += Show(rdr, $"put user {id}", rdr.CmdPutUserRecord(u), "ok");
            }
            var got = new ELDENIA_USER_RECORD();
            fails += Show(rdr, "get user 1002", rdr.CmdGetUser("1002", got),
                $"id {got.pID.GetID(true)}, time zone {got.timeZone}, template {BitConverter.ToString(Bytes(got.pTemplateVector.str, 9))}");
            // At most 20 log entries are read. The loop stops early on a failed read or on the
            // buffer-empty format, and that last entry is still printed once.
            for (int n = 0; n < 20; n++)
            {
                var log = new ELDENIA_DATALOG();
                int rc = rdr.CmdGetDatalog(log);
                fails += Show(rdr, "datalog", rc, $"{log.format} at {Time(log.pTimestamp)}" + (log.pOperand.IsValid() ? $", user {log.pOperand.GetID(true)}" : ""));
                if (rc != 1 || log.format == ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_BUFFER_EMPTY) break;
            }
            var bells = new ELDENIA_BELL_SCHEDULE_TABLE();
            // 0x3E sets bits 1 to 5, which the printed text reads as Monday to Friday.
            bells.bell[0].hour = 12; bells.bell[0].min = 30; bells.bell[0].dur = 5; bells.bell[0].dowMask = 0x3E;
            // The table is sent only after the announcing command returns 1. Otherwise 0 is passed
            // as rc, so Show reports a failure and CmdPutBellSchedule is never called.
            fails += Show(rdr, "bell schedule", rdr.CmdNextMessageIsBellScheduleTable() == 1 ? rdr.CmdPutBellSchedule(bells) : 0, "accepted (12:30 for 5 s, Mon-Fri)");
            var tz = new ELDENIA_TIME_ZONE_TABLE();
            tz.SetTimeZoneInterval(1, 1, 32, 72, 0x3E);
            // As with the bell table, the time zones are sent only if the announcing command
            // succeeds.
            fails += Show(rdr, "time zones", rdr.CmdNextMessageIsTimeZones() == 1 ? rdr.CmdPutTimeZones(tz) : 0, "accepted (zone 1: 08:00-18:00 Mon-Fri)");
            return fails == 0 ? 0 : 1;
        }

        /// <summary>
        /// The bytes are copied into a managed array so BitConverter can format them. The pointer
        /// is read without any check, so n must stay within the fixed buffer.
        /// </summary>
        private static unsafe byte[] Bytes(byte* p, int n)
        {
            var r = new byte[n];
            for (int i = 0; i < n; i++) r[i] = p[i];
            return r;
        }

        /// <summary>
        /// Reads a null-terminated byte string from a fixed buffer.
        /// </summary>
        private static unsafe string Str(byte* p) => new string((sbyte*)p);

        /// <summary>
        /// Every template byte is seed + template index + byte index, wrapped at 256. For BOB the
        /// seed is 'B' (66), so byte 799 of template 1 is (66 + 1 + 799) mod 256 = 98.
        /// </summary>
        private static unsafe ELDENIA_FK_USER FkUser(string id, byte seed)
        {
            var u = new ELDENIA_FK_USER();
            u.pUserHeader.pID.SetID(id);
            u.pUserHeader.authority = 1;
            u.pUserHeader.timezone = 2;
            for (int t = 0; t < ELDENIA_FK_USER.ELDENIA_NUM_TEMPLATES; t++)
                for (int i = 0; i < ELDENIA_FK_TEMPLATE.ELDENIA_LEN_FK_TEMPLATE; i++)
                    u.pUserTemplate[t].str[i] = (byte)(seed + t + i);
            return u;
        }

        private static unsafe int Finger(CEldeniaFingerReader rdr)
        {
            int fails = 0;
            var st = new ELDENIA_FK_STATUS();
            if (Show(rdr, "status", rdr.CmdGetStatus(st), $"sysStat0={st.sysStat0:X2} cold boot={st.fpt_coldBoot} database empty={st.dbase_empty}") != 0)
                return 1;
            var info = new ELDENIA_FK_READER_INFO();
            fails += Show(rdr, "reader info", rdr.CmdGetReaderInfo(info),
                $"{Str(info.pfkModelName.pStr)}, PROM {Str(info.pPromDate.pStr)}, users {info.usersEnrolled}/{info.userCapacity}");
            // These two values are printed without any success check.
            Console.WriteLine($"flash version: {rdr.GetFlashVersion()} ({rdr.GetFKMsgFragMaxDataLen()} data bytes a fragment)");
            var set = Now();
            fails += Show(rdr, "set time", rdr.CmdSetTime(set), Time(set));
            var td = new ELDENIA_TIME_DATE();
            fails += Show(rdr, "get time", rdr.CmdGetTime(td), Time(td));
            // The seed is the ID's first character, so ALICE (65) and BOB (66) get different
            // templates.
            foreach (var id in new[] { "ALICE", "BOB" })
                fails += Show(rdr, $"put user {id}", rdr.CmdPutUser(FkUser(id, (byte)id[0])), $"{ELDENIA_FK_USER.ELDENIA_LEN_FK_USER} bytes");
            var key = new ELDENIA_FK_ID();
            key.SetID("BOB");
            var got = new ELDENIA_FK_USER();
            fails += Show(rdr, "get user BOB", rdr.CmdGetUserByID(key, got),
                $"id {Str(got.pUserHeader.pID.pStr)}, seq {got.pUserHeader.seqNum}, time zone {got.pUserHeader.timezone}, template byte 799 = {got.pUserTemplate[1].str[799]}");
            var next = new ELDENIA_FK_USER();
            // The delete and the check below use whatever ID this call returns. The printed labels
            // assume that ID is ALICE.
            fails += Show(rdr, "get next user", rdr.CmdGetNextUser(next), $"id {Str(next.pUserHeader.pID.pStr)}, seq {next.pUserHeader.seqNum}");
            fails += Show(rdr, "delete user ALICE", rdr.CmdDeleteUserByID(next.pUserHeader.pID), "ok");
            var gone = new ELDENIA_FK_USER();
            // After the delete, this lookup is expected to fail. Its rc is kept apart from fails
            // and is tested at the end.
            int rc = rdr.CmdGetUserByID(next.pUserHeader.pID, gone);
            Console.WriteLine(rc == 1 ? "get user ALICE: still there" : $"get user ALICE: {rdr.GetError()} ({rdr.GetNAKReason()})");
            // Success needs every step to have passed and the deleted user to be no longer found.
            return fails == 0 && rc != 1 ? 0 : 1;
        }
    }
}

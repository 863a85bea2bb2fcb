/*
 * Drives the hand-reader library over a real loopback TCP connection against the in-process device
 * server, which serves units 1 and 2 on one line. The constructor gives each test a fresh server,
 * link, network and reader at address 1, and Dispose disposes the network and then the server.
 * Commands return 1 on success and 0 on failure, and GetError gives the reason, so assertions
 * compare those return values and then check the server's state through dev.Unit(n). The User
 * helper derives template bytes from the time zone, which lets reads be checked byte by byte.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DalnoVan.RdrAccess;
using ReaderDevice;
using Xunit;

namespace NORDEVEX.Tests
{
    /// <summary>Hand readers over TCP against the reader stand-in (units 1 and 2 on one line).</summary>
    [Collection("ReaderFcsMode")]
    public class ReaderTcpTests : IDisposable
    {
        /// <summary>
        /// Its Port is read only after Start, so the link connects to whatever port the running
        /// server listens on.
        /// </summary>
        private readonly ReaderDeviceServer dev = new ReaderDeviceServer(0, 1, 2);
        private readonly CEldeniaComWinsock com = new CEldeniaComWinsock();
        private readonly CEldeniaNetwork net;
        private readonly CEldeniaHandReader rdr;

        public ReaderTcpTests()
        {
            dev.Start();
            com.SetPortA((ushort)dev.Port);
            // Connect returns 1 once the TCP connection is made; every test assumes a live link
            // from here on.
            Assert.Equal(1, com.Connect("127.0.0.1"));
            // Three seconds to wait for a reply; SilentDeviceEndsInAReplyTimeout lowers this to
            // reach the timeout path quickly.
            com.SetRxTimeout(3000);
            net = new CEldeniaNetwork(com);
            // The reader under test is unit 1; tests that need unit 2 build a second reader on the
            // same network.
            rdr = new CEldeniaHandReader(net, 1);
        }

        public void Dispose()
        {
            net.Dispose();
            dev.Dispose();
        }

        /// <summary>
        /// Builds a basic user with the given id and time zone and a nine-byte template tz, tz+1 …
        /// tz+8; for tz 4 the last byte is 12.
        /// </summary>
        internal static ELDENIA_USER_RECORD User(string id, byte tz)
        {
            var u = new ELDENIA_USER_RECORD { timeZone = tz };
            u.pID.SetID(id);
            // The template is a fixed-size buffer, so it can only be written inside an unsafe
            // block.
            unsafe { for (int i = 0; i < 9; i++) u.pTemplateVector.str[i] = (byte)(tz + i); }
            return u;
        }

        [Fact]
        public void ConnectsDisconnectsAndReportsARefusedConnection()
        {
            // A successful command comes first, so the later failure can only come from dropping
            // the link.
            Assert.Equal(1, rdr.IsConnected());
            Assert.Equal(1, rdr.CmdGetStatus(new ELDENIA_STATUS()));
            // Dropping the link under the reader makes the next command fail with NOT_CONNECTED
            // rather than wait for a reply.
            com.Disconnect();
            Assert.Equal(0, com.IsConnected());
            Assert.Equal(0, rdr.CmdGetStatus(new ELDENIA_STATUS()));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED, rdr.GetError());

            // The OS hands out a free port and the listener is stopped at once, so nothing listens
            // there and the connect is refused, which the link reports as a Winsock error.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int closed = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var other = new CEldeniaComWinsock();
            other.SetPortA((ushort)closed);
            Assert.Equal(0, other.Connect("127.0.0.1"));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK, other.GetError());
            Assert.Equal(0, other.IsConnected());
            other.Dispose();

            var pinged = new CEldeniaComWinsock();                    // ICMP echo first, then connect
            pinged.SetPortA((ushort)dev.Port);
            pinged.EnablePing();
            Assert.Equal(1, pinged.Connect("127.0.0.1"));
            Assert.Equal(ConnectionState.CONNECTED, pinged.GetConnectionState());
            pinged.Dispose();
        }

        [Fact]
        public void StatusWorksWithCrcAndWithChecksumFrames()
        {
            var st = new ELDENIA_STATUS();
            // The checksum variant switches the library's frame check to the simple checksum and
            // leaves it selected, as LibGetFCS shows.
            Assert.Equal(1, rdr.CmdGetStatus_Checksum(st));
            Assert.Equal(ELDENIA_FCS_TYPE.ELDENIA_CHECKSUM, rdr.LibGetFCS());
            // A fresh unit has no datalog ready yet.
            Assert.Equal(0, st.sysStat1 & ReaderUnit.DLOG_RDY);
            Assert.Equal(1, rdr.CmdPutUserRecord(User("42", 3)));   // sent with the checksum still selected
            // The plain status command selects CRC frames again.
            Assert.Equal(1, rdr.CmdGetStatus(st));
            Assert.Equal(ELDENIA_FCS_TYPE.ELDENIA_CRC, rdr.LibGetFCS());
            Assert.NotEqual(0, st.sysStat1 & ReaderUnit.DLOG_RDY);  // the enrolment was logged
            Assert.Equal(1, dev.Unit(1).UserCount);
        }

        [Fact]
        public void ClockIsSetAndReadBack()
        {
            // 29 February 2024 checks the leap day; the year field is the offset from 2000, as the
            // readback adds 2000.
            var set = new ELDENIA_TIME_DATE { year = 24, month = 2, day = 29, hour = 13, minute = 14, second = 15 };
            Assert.Equal(1, rdr.CmdPutTime(set));
            var td = new ELDENIA_TIME_DATE();
            Assert.Equal(1, rdr.CmdGetTime(td));
            var got = new DateTime(2000 + td.year, td.month, td.day, td.hour, td.minute, td.second);
            // The server's clock keeps running once set, so the readback may be up to three
            // seconds later, never earlier.
            Assert.InRange((got - new DateTime(2024, 2, 29, 13, 14, 15)).TotalSeconds, 0, 3);
        }

        [Fact]
        public unsafe void UsersArePutReadRemovedAndCleared()
        {
            // Time zones 4 and 5 give templates 4 to 12 and 5 to 13.
            Assert.Equal(1, rdr.CmdPutUserRecord(User("1001", 4)));
            Assert.Equal(1, rdr.CmdPutUserRecord(User("1002", 5)));
            var u = new ELDENIA_USER_RECORD();
            Assert.Equal(1, rdr.CmdGetUser("1001", u));
            Assert.Equal("1001", u.pID.GetID(true));
            Assert.Equal(4, u.timeZone);
            // Byte 8 of the template is tz + 8 = 4 + 8 = 12.
            Assert.Equal(12, u.pTemplateVector.str[8]);
            // The last user is 1002, the one put most recently.
            Assert.Equal(1, rdr.CmdGetLastUser(u));
            Assert.Equal("1002", u.pID.GetID(true));

            // Extended users carry a key mask and an amnesty flag on top of the basic fields, and
            // both read back unchanged.
            var x = new ELDENIA_EXT_USER_RECORD { timeZone = 2 };
            x.pID.SetID("2001");
            x.pXUD.fkmask = 0x0201;
            x.pXUD.amnesty = 1;
            Assert.Equal(1, rdr.CmdPutExtUser(x));
            var xr = new ELDENIA_EXT_USER_RECORD();
            Assert.Equal(1, rdr.CmdGetExtUser("2001", xr));
            Assert.Equal(0x0201, xr.pXUD.fkmask);
            Assert.Equal(1, xr.pXUD.amnesty);

            var udf = new ELDENIA_UDF();
            udf.pData[0] = 0x55;
            // Setting the data field on an existing basic user makes it visible through the
            // extended read.
            Assert.Equal(1, rdr.CmdSetUserDataField("1002", udf));
            Assert.Equal(1, rdr.CmdGetExtUser("1002", xr));
            Assert.Equal(0x55, xr.pXUD.pUDF.pData[0]);
            Assert.Equal(0, rdr.CmdSetUserDataField("9999", udf));   // no such user: FAILED_CMD

            Assert.Equal(1, rdr.CmdRemoveUser("1001"));
            // The reader answers the read of a removed user with a failure, which is reported as a
            // response error, not a link error.
            Assert.Equal(0, rdr.CmdGetUser("1001", u));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE, rdr.GetError());
            // Removing the same user a second time fails.
            Assert.Equal(0, rdr.CmdRemoveUser("1001"));
            Assert.Equal(1, rdr.CmdClearUserDatabase());
            // After clearing there is no last user to read, and the server holds none.
            Assert.Equal(0, rdr.CmdGetLastUser(u));
            Assert.Equal(0, dev.Unit(1).UserCount);
        }

        [Fact]
        public void DatalogIsReadBackwardsAndByIndex()
        {
            // The put and the remove each log one record, so the datalog holds two: head 0, tail
            // 2.
            Assert.Equal(1, rdr.CmdPutUserRecord(User("7", 1)));
            Assert.Equal(1, rdr.CmdRemoveUser("7"));
            var idx = new ELDENIA_GET_DATALOG_INDEX();
            Assert.Equal(1, rdr.CmdGetDatalogIndex(idx));
            Assert.Equal(0, idx.head);
            Assert.Equal(2, idx.tail);

            var log = new ELDENIA_DATALOG();
            // Each GetDatalog returns the record at the head and moves past it: first the
            // enrolment, then the removal.
            Assert.Equal(1, rdr.CmdGetDatalog(log));
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_ENROLLED, log.format);
            Assert.Equal(1, log.address);
            Assert.Equal(1, rdr.CmdGetDatalog(log));
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_REMOVED, log.format);
            var prev = new ELDENIA_DATALOG();
            // The previous-datalog read gives the record just read again without moving the head
            // back, since the next forward read reports the buffer empty.
            Assert.Equal(1, rdr.CmdGetPreviousDatalog(prev));
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_REMOVED, prev.format);
            Assert.Equal(1, rdr.CmdGetDatalog(log));
            // Past the tail the command still succeeds, but the format is BUFFER_EMPTY, which is
            // how read loops detect the end.
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_BUFFER_EMPTY, log.format);

            // Putting the head back to 1 replays the removal record.
            Assert.Equal(1, rdr.CmdSetDatalogIndex(new ELDENIA_SET_DATALOG_INDEX { head = 1 }));
            Assert.Equal(1, rdr.CmdGetDatalog(log));
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_REMOVED, log.format);
            // Head 9 lies beyond the tail of 2, so the reader refuses it.
            Assert.Equal(0, rdr.CmdSetDatalogIndex(new ELDENIA_SET_DATALOG_INDEX { head = 9 }));
        }

        [Fact]
        public void GeneratedLogRecordsCarryTheirIdsAndTimestampSteps()
        {
            Assert.Equal(1, rdr.CmdPutUserRecord(User("501", 1)));
            var start = new ELDENIA_DATALOG { pTimestamp = new ELDENIA_TIME_DATE { year = 24, month = 5, day = 31, hour = 23, minute = 59 } };
            // The expected list below shows what this produces: two identity records with ids 500
            // and 501, each preceded by a time-set record.
            Assert.Equal(1, rdr.CmdGenerateLogRecords(start, 90, 500, 2));

            var log = new ELDENIA_DATALOG();
            var seen = new List<string>();
            // Reads forward until the empty marker, turning each record into format, day/month
            // hour:minute and, when the operand holds an id, that id.
            while (rdr.CmdGetDatalog(log) == 1 && log.format != ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_BUFFER_EMPTY)
                seen.Add($"{log.format} {log.pTimestamp.day}/{log.pTimestamp.month} {log.pTimestamp.hour}:{log.pTimestamp.minute}"
                         + (log.pOperand.IsValid() ? " " + log.pOperand.GetID(true) : ""));
            // Enrolment and time-set records carry the server's own clock, so they are cut to the
            // format name alone; the second generated record has rolled past midnight from 31 May
            // 23:59 into 1 June 0:00.
            Assert.Equal(new[] { "ELDENIA_DLF_USER_ENROLLED", "ELDENIA_DLF_TIME_AND_DATE_SET", "ELDENIA_DLF_IDENTITY_UNKNOWN 31/5 23:59 500",
                                 "ELDENIA_DLF_TIME_AND_DATE_SET", "ELDENIA_DLF_IDENTITY_VERIFIED 1/6 0:0 501" },
                         seen.Select(l => l.StartsWith("ELDENIA_DLF_USER_ENROLLED") || l.StartsWith("ELDENIA_DLF_TIME") ? l.Split(' ')[0] : l));
        }

        [Fact]
        public void BellScheduleOutOfRangeIsRefusedBeforeItIsSent()
        {
            var bells = new ELDENIA_BELL_SCHEDULE_TABLE();
            // Minute 75 and duration 150 make the entry invalid; both are corrected further down.
            bells.bell[0].hour = 12; bells.bell[0].min = 75; bells.bell[0].dur = 150; bells.bell[0].dowMask = 0x3E;
            Assert.Equal(1, rdr.CmdNextMessageIsBellScheduleTable());
            // The library refuses the table with VERIFY before anything is sent, so the server's
            // bells stay at zero.
            Assert.Equal(0, rdr.CmdPutBellSchedule(bells));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_VERIFY, rdr.GetError());
            Assert.Equal(0, dev.Unit(1).Bells[0]);
            bells.bell[0].min = 30; bells.bell[0].dur = 5;
            // The refused put sent nothing, so the one announcement still covers this corrected
            // put.
            Assert.Equal(1, rdr.CmdPutBellSchedule(bells));
            // The server stores the entry as minute, hour, duration, day mask.
            Assert.Equal(new byte[] { 30, 12, 5, 0x3E }, dev.Unit(1).Bells.Take(4));
        }

        [Fact]
        public void FailedCommandThrowsWhenExceptionsAreSet()
        {
            Assert.Equal(0, rdr.SetExceptions(1));
            // With exceptions on, a failed command throws instead of returning 0, and the
            // exception carries the same code GetError would give.
            var e = Assert.Throws<CEldeniaErrorBase>(() => rdr.CmdGetUser("9999", new ELDENIA_USER_RECORD()));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE, e.GetError());
            // The reader is still usable after the throw.
            Assert.Equal(1, rdr.CmdGetStatus(new ELDENIA_STATUS()));
        }

        [Fact]
        public void TimeZonesArePutAfterTheirAnnouncementAndReadBack()
        {
            var tz = new ELDENIA_TIME_ZONE_TABLE();
            // Interval 1 of zone 1 ends at 72 on day mask 0x3E; interval 4 of zone 60 uses mask
            // 0x80.
            tz.SetTimeZoneInterval(1, 1, 32, 72, 0x3E);
            tz.SetTimeZoneInterval(60, 4, 1, 2, 0x80);
            // Without the announcing command first, the put fails.
            Assert.Equal(0, rdr.CmdPutTimeZones(tz));
            Assert.Equal(1, rdr.CmdNextMessageIsTimeZones());
            Assert.Equal(1, rdr.CmdPutTimeZones(tz));
            var back = new ELDENIA_TIME_ZONE_TABLE();
            Assert.Equal(1, rdr.CmdGetTimeZones(back));
            // Zones are one-based in SetTimeZoneInterval and zero-based in the timeZone array:
            // zone 1 is index 0, zone 60 is index 59.
            Assert.Equal(72, back.timeZone[0].GetInterval(1).stop);
            Assert.Equal(0x3E, back.timeZone[0].GetInterval(1).dowMask);
            Assert.Equal(0x80, back.timeZone[59].GetInterval(4).dowMask);
        }

        [Fact]
        public void SetupAndExtendedSetupRoundTrip()
        {
            // A second reader on the same network addresses unit 2.
            var unit2 = new CEldeniaHandReader(net, 2);
            var s = new ELDENIA_SETUP_DATA();
            Assert.Equal(1, unit2.CmdGetSetup(s));
            Assert.Equal(2, s.readerAddress);
            s.threshold = 150;
            Assert.Equal(1, unit2.CmdPutSetup(s));
            s.readerAddress = 3;                                        // readdressed: the unit answers at 3
            Assert.Equal(1, unit2.CmdPutSetup(s));
            var s2 = new ELDENIA_SETUP_DATA();
            // The same unit2 object still reaches the unit after the readdress.
            Assert.Equal(1, unit2.CmdGetSetup(s2));
            Assert.Equal(150, s2.threshold);
            Assert.Equal(3, s2.readerAddress);

            var x = new ELDENIA_EXT_SETUP_DATA();
            // Extended setup is read, changed and written back on unit 1; fields left untouched
            // are sent back as they were read.
            Assert.Equal(1, rdr.CmdGetExtSetup(x));
            x.ringCount = 3;
            x.timeScale = 7;
            Assert.Equal(1, rdr.CmdPutExtSetup(x));
            var x2 = new ELDENIA_EXT_SETUP_DATA();
            Assert.Equal(1, rdr.CmdGetExtSetup(x2));
            Assert.Equal(3, x2.ringCount);
            Assert.Equal(7, x2.timeScale);
        }

        [Fact]
        public unsafe void ReaderInfoCountsUsersAndOemCodeIsRead()
        {
            Assert.Equal(1, rdr.CmdPutUserRecord(User("11", 1)));
            Assert.Equal(1, rdr.CmdPutUserRecord(User("12", 1)));
            var info = new ELDENIA_READER_INFO();
            Assert.Equal(1, rdr.CmdGetReaderInfo(info));
            // Two enrolments give two users and two datalog records.
            Assert.Equal(2, info.usersEnrolled);
            Assert.Equal(2, info.dlogsPresent);
            // The PROM date is compared as its first five bytes read as 8-bit characters.
            Assert.Equal(dev.Unit(1).HandPromDate, new string((sbyte*)info.pPromDate.str, 0, 5));
            var oem = new ELDENIA_OEM_CODE();
            Assert.Equal(1, rdr.CmdGetOEMCode(oem));
            Assert.Equal(1, oem.oem);
        }

        [Fact]
        public void DataBanksCarryTheUserRecords()
        {
            var bank = new CEldeniaDataBank();
            // Each bank is set to the hand-key family before it is filled or read.
            bank.SetReaderFamily(ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY);
            Assert.True(bank.AppendBasicUser(User("31", 2)));
            Assert.True(bank.AppendBasicUser(User("32", 3)));
            // Putting bank 0 enrols its users on the unit, so they can then be read one at a time.
            Assert.Equal(1, rdr.CmdPutDataBank(0, bank));
            Assert.Equal(2, dev.Unit(1).UserCount);
            var u = new ELDENIA_USER_RECORD();
            Assert.Equal(1, rdr.CmdGetUser("32", u));
            Assert.Equal(3, u.timeZone);
            var back = new CEldeniaDataBank();
            back.SetReaderFamily(ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY);
            Assert.Equal(1, rdr.CmdGetDataBank(0, back));
            Assert.Equal(2, back.CurrentBasicUserCount());
            Assert.Equal("31", back.GetBasicUserAt(0).pID.GetID(true));

            var bank1 = new CEldeniaDataBank();
            bank1.SetReaderFamily(ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY);
            Assert.True(bank1.AppendBasicUser(User("33", 4)));
            Assert.Equal(1, rdr.CmdPutDataBank(1, bank1));
            var back1 = new CEldeniaDataBank();
            back1.SetReaderFamily(ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY);
            Assert.Equal(1, rdr.CmdGetDataBank(1, back1));
            Assert.Equal("33", back1.GetBasicUserAt(0).pID.GetID(true));
            // Writing bank 1 leaves bank 0 unchanged: it still reads back with two users.
            Assert.Equal(1, rdr.CmdGetDataBank(0, back));
            Assert.Equal(2, back.CurrentBasicUserCount());
        }

        [Fact]
        public void OutputsAndLedShowInTheStatusBeepAndMessagesAreAccepted()
        {
            var st = new ELDENIA_STATUS();
            // Red shows as led2 and green as led1; turning green on turns red off, as the second
            // status shows.
            Assert.Equal(1, rdr.CmdLEDControl(ELDENIA_LED_CONTROL.ELDENIA_RED_ON));
            Assert.Equal(1, rdr.CmdOutputControl(ELDENIA_OUTPUT_STATE.ELDENIA_AUX2_ON));
            Assert.Equal(1, rdr.CmdGetStatus(st));
            Assert.Equal((0, 1, 0, 1), (st.led1, st.led2, st.aux_out1, st.aux_out2));
            Assert.Equal(1, rdr.CmdLEDControl(ELDENIA_LED_CONTROL.ELDENIA_GREEN_ON));
            Assert.Equal(1, rdr.CmdOutputControl(ELDENIA_OUTPUT_STATE.ELDENIA_AUX2_OFF));
            Assert.Equal(1, rdr.CmdGetStatus(st));
            Assert.Equal((1, 0, 0, 0), (st.led1, st.led2, st.aux_out1, st.aux_out2));
            Assert.Equal(1, rdr.CmdBeep(2, 3));
            var msg = new ELDENIA_DISPLAY_MESSAGE();
            msg.pMsg.Set("Hello");
            Assert.Equal(1, rdr.CmdPutDisplayMessage(msg));
            Assert.Equal(1, rdr.CmdAddUserMessage("1001", "See HR"));
            Assert.Equal(1, rdr.CmdAddUserMessage("1002", "Call home"));
            Assert.Equal(1, rdr.CmdRemoveUserMessages("1001"));
            Assert.Equal(1, rdr.CmdClearAllUserMessages());
            Assert.Equal(0, rdr.CmdRemoveUserMessages("1002"));          // cleared: none left for 1002
            // The server records each accepted frame; six are recorded here, and the user-message
            // commands are not among them.
            Assert.Equal(new byte[] { 0x23, 0x4F, 0x23, 0x4F, 0x62, 0x50 }, dev.Unit(1).Accepted.Select(a => a[0]));
            // The beep's two arguments, 2 and 3, appear with a zero byte after each.
            Assert.Equal(new byte[] { 0x62, 2, 0, 3, 0 }, dev.Unit(1).Accepted[4]);
        }

        [Fact]
        public void TwoReadersShareOneNetworkByAddress()
        {
            var second = new CEldeniaHandReader(net, 2);
            Assert.Equal(2u, net.GetNumUnits());
            Assert.Equal(1, second.CmdPutUserRecord(User("55", 1)));
            var u = new ELDENIA_USER_RECORD();
            // Unit 1 has no user 55: each address has its own user database on the server.
            Assert.Equal(0, rdr.CmdGetUser("55", u));
            Assert.Equal(1, second.CmdGetUser("55", u));
            var ownNet = new CEldeniaHandReader(com, 2);                // builds its own network on the link
            Assert.Equal(1, ownNet.CmdGetUser("55", u));
            // That network knows only the one reader built on it.
            Assert.Equal(1u, ownNet.GetNetwork().GetNumUnits());
            Assert.Equal(0, dev.Unit(1).UserCount);
            Assert.Equal(1, dev.Unit(2).UserCount);
        }

        [Fact]
        public unsafe void EnrollAndVerifyScoreTheHandOnTheReader()
        {
            var st = new ELDENIA_STATUS();
            var log = new ELDENIA_DATALOG();
            Assert.Equal(0, rdr.CmdEnrollUser(ELDENIA_PROMPT.ELDENIA_RIGHT));      // no hand on the reader
            // The failed enrolment still logs a no-hand record.
            Assert.Equal(1, rdr.CmdGetDatalog(log));
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_NO_HAND_READ, log.format);

            // PlaceHand puts a nine-value hand on unit 1, and the status shows h_read until a
            // command uses it.
            dev.Unit(1).PlaceHand(new byte[] { 10, 20, 30, 40, 50, 60, 70, 80, 90 });
            Assert.Equal(1, rdr.CmdGetStatus(st));
            Assert.Equal(1, st.h_read);
            Assert.Equal(1, rdr.CmdEnrollUser(ELDENIA_PROMPT.ELDENIA_RIGHT));
            var last = new ELDENIA_LAST_TEMPLATE();
            Assert.Equal(1, rdr.CmdGetTemplate(last));
            // The last template is the placed hand, so byte 8 is 90.
            Assert.Equal(90, last.pTemplateVector.str[8]);
            var u = User("1001", 1);
            // The user record gets the enrolled template, so the reader-side verify compares the
            // hand with its own enrolment.
            for (int i = 0; i < 9; i++) u.pTemplateVector.str[i] = last.pTemplateVector.str[i];
            Assert.Equal(1, rdr.CmdPutUserRecord(u));

            var res = new ELDENIA_RESULTS();
            // A near copy, with only the first and last values changed, for the reader-template
            // verify.
            dev.Unit(1).PlaceHand(new byte[] { 11, 20, 30, 40, 50, 60, 70, 80, 88 });
            Assert.Equal(1, rdr.CmdVerifyWithReaderTemplate("1001"));
            Assert.Equal(1, rdr.CmdGetStatus(st));
            // Verification leaves results ready and uses up the hand.
            Assert.Equal((1, 0), (st.rslts_rdy, st.h_read));
            Assert.Equal(1, rdr.CmdGetResults(res));
            Assert.Equal("1001", res.pID.GetID(true));
            ushort same = res.score;
            dev.Unit(1).PlaceHand(new byte[] { 90, 80, 70, 60, 50, 40, 30, 20, 10 });
            // The reversed hand, checked against the same template, scores higher than the near
            // copy.
            Assert.Equal(1, rdr.CmdVerifyWithHostTemplate(ELDENIA_PROMPT.ELDENIA_RIGHT, u.pTemplateVector));
            Assert.Equal(1, rdr.CmdGetResults(res));
            Assert.True(same < res.score);
            Assert.Equal(1, rdr.CmdGetStatus(st));
            // Reading the results clears rslts_rdy.
            Assert.Equal(0, st.rslts_rdy);
            Assert.Equal(0, rdr.CmdVerifyWithReaderTemplate("1001"));              // the hand was lifted
        }

        [Fact]
        public unsafe void CalibrationScanDataRawCommandsAndErrorLog()
        {
            var cal = new ELDENIA_CALIBRATION_DATA();
            Assert.Equal(1, rdr.CmdCalibrate());
            // Two calibrations leave the exposure at 2 on the server.
            Assert.Equal(1, rdr.CmdCalibrate());
            Assert.Equal(1, rdr.CmdGetCalibration2Data(cal));
            Assert.Equal(2, cal.exposure);

            Assert.Equal(1, rdr.CmdSendCardReaderOutput("123456"));
            var sd = new ELDENIA_STATUS_WITH_DATA();
            Assert.Equal(1, rdr.CmdGetStatusWithData(sd));
            // The six-digit card string gives 40 bits in 5 bytes, with 0x12 at byte 2 and 0x56 at
            // byte 4.
            Assert.Equal((40, 5, 0x12, 0x56), (sd.scanLenInBits, sd.scanLenInBytes, sd.scanData[2], sd.scanData[4]));

            var cmd = new CEldeniaRawData(8, 3);
            var rsp = new CEldeniaRawData(8, 0);
            for (byte i = 0; i < 3; i++) cmd.data[i] = (byte)(0xC0 + i);
            // The server echoes the raw command, so the response is the three bytes C0, C1, C2.
            Assert.Equal(1, rdr.CmdEthernetCommand(cmd, rsp));
            Assert.Equal(new byte[] { 0xC0, 0xC1, 0xC2 }, rsp.GetRespDataAsByteArray());
            Assert.Equal(0, rdr.CmdRemoveUser("77"));
            // After this failing remove of an unknown user, the internal error log reads back as
            // the single byte 0x3F.
            Assert.Equal(1, rdr.CmdGetInternalErrorLog(rsp));
            Assert.Equal(new byte[] { 0x3F }, rsp.GetRespDataAsByteArray());
        }

        [Fact]
        public void FingerAndHandReaderShareOneNetwork()
        {
            // A finger reader at address 2 joins the same network as the hand reader at 1, each
            // with its own status record type.
            var finger = new CEldeniaFingerReader(net, 2);
            Assert.Equal(2u, net.GetNumUnits());
            Assert.Equal(1, finger.CmdGetStatus(new ELDENIA_FK_STATUS()));
            Assert.Equal(1, rdr.CmdGetStatus(new ELDENIA_STATUS()));
            // Detaching it drops the unit count back to one.
            net.Detach(finger);
            Assert.Equal(1u, net.GetNumUnits());
        }

        [Fact]
        public void SilentDeviceEndsInAReplyTimeout()
        {
            var absent = new CEldeniaHandReader(net, 9);
            absent.LibSetRetries(1);
            // With one retry and a 300 ms reply timeout, the first try and the retry wait about
            // 600 ms in all, above the 500 ms lower bound.
            com.SetRxTimeout(300);
            var sw = Stopwatch.StartNew();
            Assert.Equal(0, absent.CmdGetStatus(new ELDENIA_STATUS()));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_RXTIMEOUT, absent.GetError());
            Assert.InRange(sw.ElapsedMilliseconds, 500, 5000);
            // The network counts the resent frame.
            Assert.True(net.GetRetransCount() >= 1);
            Assert.Equal(1, rdr.CmdGetStatus(new ELDENIA_STATUS()));   // the line still works
        }
    }
}

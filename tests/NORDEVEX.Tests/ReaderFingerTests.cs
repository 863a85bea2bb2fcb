using System;
using DalnoVan.RdrAccess;
using ReaderDevice;
using Xunit;

namespace NORDEVEX.Tests
{
    /// <summary>Finger readers over TCP against the reader stand-in.</summary>
    [Collection("ReaderFcsMode")]
    public class ReaderFingerTests : IDisposable
    {
        private readonly ReaderDeviceServer dev = new ReaderDeviceServer(0, 1);
        private readonly CEldeniaNetwork net;
        private readonly CEldeniaFingerReader rdr;

        public ReaderFingerTests()
        {
            // Start has to run before dev.Port is read and before Connect, because the client
            // connects inside the constructor.
            dev.Start();
            var com = new CEldeniaComWinsock();
            com.SetPortA((ushort)dev.Port);
            // Connect returns 1 on success. A failure here fails the constructor, so no test runs
            // over a link that is not connected.
            Assert.Equal(1, com.Connect("127.0.0.1"));
            com.SetRxTimeout(3000);
            net = new CEldeniaNetwork(com);
            // Reader address 1 is the unit that the tests inspect through dev.Unit(1).
            rdr = new CEldeniaFingerReader(net, 1);
        }

        public void Dispose()
        {
            net.Dispose();
            dev.Dispose();
        }

        /// <summary>
        /// Builds a user whose header ID and timezone come from the arguments, with two 800-byte
        /// templates filled with seed + 3t + i cut to a byte, so any byte can be predicted. For
        /// example, seed 20, template 1, index 700 gives 723, which is stored as 723 − 512 = 211.
        /// </summary>
        private static unsafe ELDENIA_FK_USER User(string id, byte seed)
        {
            var u = new ELDENIA_FK_USER();
            u.pUserHeader.pID.SetID(id);
            u.pUserHeader.timezone = seed;
            for (int t = 0; t < 2; t++)
                for (int i = 0; i < 800; i++)
                    u.pUserTemplate[t].str[i] = (byte)(seed + 3 * t + i);
            return u;
        }

        private static ELDENIA_FK_ID Id(string s)
        {
            var id = new ELDENIA_FK_ID();
            id.SetID(s);
            return id;
        }

        [Fact]
        public void StatusReportsAndClearsTheColdBoot()
        {
            var st = new ELDENIA_FK_STATUS();
            Assert.Equal(1, rdr.CmdGetStatus(st));
            Assert.True(st.fpt_coldBoot);
            Assert.True(st.dbase_empty);
            // CmdStatusClear also refills st, which is why the cleared cold-boot flag shows up in
            // the same object.
            Assert.Equal(1, rdr.CmdStatusClear(ELDENIA_FK_STATUS_CLEAR_CODE.ELDENIA_FK_CLEAR_COLD_BOOT_STATUS, st));
            Assert.False(st.fpt_coldBoot);
            // Clear code 9 is refused with result 0, and the reason is read afterwards through
            // GetNAKReason.
            Assert.Equal(0, rdr.CmdStatusClear((ELDENIA_FK_STATUS_CLEAR_CODE)9, st));
            Assert.Equal(ELDENIA_FK_NAK_REASON.FK_NAK_StatusClearInvalid, rdr.GetNAKReason());
        }

        [Fact]
        public void ClockIsSetAndReadBack()
        {
            // The year is held as an offset from 2000, as the DateTime rebuilt below shows.
            var set = new ELDENIA_TIME_DATE { year = 25, month = 12, day = 31, hour = 23, minute = 59, second = 50 };
            Assert.Equal(1, rdr.CmdSetTime(set));
            var td = new ELDENIA_TIME_DATE();
            Assert.Equal(1, rdr.CmdGetTime(td));
            var got = new DateTime(2000 + td.year, td.month, td.day, td.hour, td.minute, td.second);
            // The 0–3 s window lets the reader's clock run between the set and the get. A time 10
            // s before year end still reads back within 2025.
            Assert.InRange((got - new DateTime(2025, 12, 31, 23, 59, 50)).TotalSeconds, 0, 3);
        }

        [Fact]
        public void SetupRoundTrips()
        {
            var s = new ELDENIA_FK_SETUP();
            // The current setup is read first, so the put sends every other field unchanged along
            // with the three edits.
            Assert.Equal(1, rdr.CmdGetSetup(s));
            s.threshold = 321;
            s.numberOfTries = 3;
            // Keeps the reader address equal to the address rdr sends to.
            s.readerAddr = 1;
            Assert.Equal(1, rdr.CmdPutSetup(s));
            var back = new ELDENIA_FK_SETUP();
            Assert.Equal(1, rdr.CmdGetSetup(back));
            Assert.Equal(321, back.threshold);
            Assert.Equal(3, back.numberOfTries);
            var st = new ELDENIA_FK_STATUS();
            Assert.Equal(1, rdr.CmdGetStatus(st));
            // After a successful put, the status reports that the setups were modified.
            Assert.True(st.setups_modified);
        }

        [Fact]
        public unsafe void ReaderInfoGivesTheFlashVersionAndFrameSize()
        {
            dev.Unit(1).FingerPromDate = "00.20";
            var info = new ELDENIA_FK_READER_INFO();
            Assert.Equal(1, rdr.CmdGetReaderInfo(info));
            Assert.Equal("00.20", new string((sbyte*)info.pPromDate.pStr));
            Assert.Equal(2000, info.userCapacity);
            Assert.Equal(20, rdr.GetFlashVersion());
            Assert.Equal(722, rdr.GetFKMsgFragMaxDataLen());           // 1460-byte frames
        }

        [Fact]
        public unsafe void UsersTravelInFragmentsAndAreListedDeletedAndCleared()
        {
            // The fixture is new and no reader info has been read yet, so the fragment limit is
            // 632, not the 722 seen after CmdGetReaderInfo.
            Assert.Equal(632, rdr.GetFKMsgFragMaxDataLen());
            // Each user carries 2 × 800 template bytes, more than the 632-byte fragment limit, so
            // every put goes out in several fragments.
            Assert.Equal(1, rdr.CmdPutUser(User("ANNA", 10)));
            Assert.Equal(1, rdr.CmdPutUser(User("BERT", 20)));
            Assert.Equal(2, dev.Unit(1).FingerUserCount);

            var u = new ELDENIA_FK_USER();
            Assert.Equal(1, rdr.CmdGetUserByID(Id("BERT"), u));
            Assert.Equal("BERT", new string((sbyte*)u.pUserHeader.pID.pStr));
            Assert.Equal(20, u.pUserHeader.timezone);
            Assert.Equal((byte)(20 + 0), u.pUserTemplate[0].str[0]);
            // 20 + 3 + 700 = 723, which is 211 as a byte, matching the User helper's pattern for
            // template 1.
            Assert.Equal(unchecked((byte)(20 + 3 + 700)), u.pUserTemplate[1].str[700]);

            var first = new ELDENIA_FK_USER();
            // Successive calls hand back ANNA and then BERT. A third call returns 0 with the NAK
            // reason EndOfUserRecords.
            Assert.Equal(1, rdr.CmdGetNextUser(first));
            Assert.Equal("ANNA", new string((sbyte*)first.pUserHeader.pID.pStr));
            Assert.Equal(1, rdr.CmdGetNextUser(first));
            Assert.Equal("BERT", new string((sbyte*)first.pUserHeader.pID.pStr));
            Assert.Equal(0, rdr.CmdGetNextUser(first));
            Assert.Equal(ELDENIA_FK_NAK_REASON.FK_NAK_EndOfUserRecords, rdr.GetNAKReason());

            Assert.Equal(1, rdr.CmdDeleteUserByID(Id("ANNA")));
            // Deleting the same ID a second time finds nothing and returns 0.
            Assert.Equal(0, rdr.CmdDeleteUserByID(Id("ANNA")));
            Assert.Equal(1, rdr.CmdClearUserDB());
            Assert.Equal(0, dev.Unit(1).FingerUserCount);
        }

        [Fact]
        public void CardFormatsSmartCardKeysAndMifareMad()
        {
            var fmt = new ELDENIA_FK_WIEGAND_FORMAT { formatNum = 256, bitCount = 26 };
            Assert.Equal(1, rdr.CmdPutCardFormat(fmt));
            Assert.Equal(1, rdr.CmdDeleteCardFormat(256));
            // A second delete of format 256 fails, and the NAK reason names the failed card format
            // delete.
            Assert.Equal(0, rdr.CmdDeleteCardFormat(256));
            Assert.Equal(ELDENIA_FK_NAK_REASON.FK_NAK_CardFormatDeleteFailed, rdr.GetNAKReason());
            Assert.Equal(1, rdr.CmdClearCardFormatDB());

            var ik = new ELDENIA_FK_ICLASS_KEY { keyDesignator = 2 };
            // pArray[7] shows up at index 8 of the stored record below, right after the key
            // designator byte.
            ik.pKeyValue.pArray[7] = 0x77;
            Assert.Equal(1, rdr.CmdPutIClassKey(ik));
            Assert.Equal(1, rdr.CmdPutDESFireKey(new ELDENIA_FK_DESFIRE_KEY()));
            Assert.Equal(1, rdr.CmdPutMifareKey(new ELDENIA_FK_MIFARE_KEY()));
            Assert.Equal(1, rdr.CmdSetSmartCardAutoUpdates(new ELDENIA_FK_SMARTCARD_AUTO_UPDATES()));
            var keys = dev.Unit(1).SmartCardKeys;
            Assert.Equal(new byte[] { 2, 0, 0, 0, 0, 0, 0, 0, 0x77 }, keys[0x47]);
            // One entry for each of the four key and auto-update calls above.
            Assert.Equal(4, keys.Count);

            var mad = new CEldeniaRawData(CEldeniaRawData.ELDENIA_FK_LEN_MIFARE_MAD_SECTOR, CEldeniaRawData.ELDENIA_FK_LEN_MIFARE_MAD_SECTOR);
            // Fills the MAD sector with i × 3 so the read-back can be compared byte by byte.
            for (int i = 0; i < CEldeniaRawData.ELDENIA_FK_LEN_MIFARE_MAD_SECTOR; i++) mad.SetData(i, (byte)(i * 3));
            Assert.Equal(1, rdr.CmdMifareStdScanMad(5));
            Assert.Equal(1, rdr.CmdMifareStdPutMad(mad));
            var back = new CEldeniaRawData(CEldeniaRawData.ELDENIA_FK_LEN_MIFARE_MAD_SECTOR, 0);
            Assert.Equal(1, rdr.CmdMifareStdGetMad(back));
            // The data that was put must equal the response data that the get returns.
            Assert.Equal(mad.GetDataAsByteArray(CEldeniaRawData.ELDENIA_FK_LEN_MIFARE_MAD_SECTOR), back.GetRespDataAsByteArray());
        }

        [Fact]
        public void LedBeeperAndTestMessage()
        {
            Assert.Equal(1, rdr.CmdBeeperCtrl(new ELDENIA_FK_BEEPER_CTRL { beepDuration = 2, numBeeps = 3 }));
            Assert.Equal(1, rdr.CmdLEDCtrl(new ELDENIA_FK_LED_CTRL { LEDOper = ELDENIA_FK_LED_OPER_TYPE.ELDENIA_FK_LED_GREEN_ON, maxDurationSec = 5 }));
            Assert.Equal(new byte[] { 0x40, 2, 3 }, dev.Unit(1).Accepted[0]);

            // Both messages hold 4 data bytes. msg is sent, and echo receives the reply.
            var msg = new CEldeniaFKTestMsg(4);
            var echo = new CEldeniaFKTestMsg(4);
            unsafe
            {
                for (int i = 0; i < 4; i++) msg.mpData[i] = (byte)(0xA0 + i);
                Assert.Equal(1, rdr.CmdSendTestMsg(msg, echo));
                // The echo returns the sent bytes unchanged, so byte 3 is 0xA0 + 3.
                Assert.Equal(0xA3, echo.mpData[3]);
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Text;
using DalnoVan.RdrAccess;
using ReaderDevice;
using Xunit;

namespace NORDEVEX.Tests
{
    /// <summary>A com handle that records what is sent and hands back the queued reply bytes.</summary>
    internal class LoopCom : CEldeniaComHandle
    {
        /// <summary>
        /// Transmitted bytes stay here until TakeSent. The lock matters because a command can run
        /// on a background thread, as in the cancel test.
        /// </summary>
        private readonly List<byte> sent = new List<byte>();
        /// <summary>
        /// Reply bytes form one continuous stream, so queued frames run together and the reader
        /// must find each frame boundary itself.
        /// </summary>
        private readonly Queue<byte> replies = new Queue<byte>();

        public LoopCom() : base(ConnectionType.TCP)
        {
        }

        public override int IsConnected()
        {
            // Always reports connected, so commands never stop on a link check.
            return 1;
        }

        public void Reply(byte[] frame)
        {
            lock (replies)
                foreach (byte b in frame)
                    replies.Enqueue(b);
        }

        /// <summary>
        /// Returns everything sent since the last call and empties the record, so each assertion
        /// sees one exchange only.
        /// </summary>
        public byte[] TakeSent()
        {
            lock (sent)
            {
                byte[] r = sent.ToArray();
                sent.Clear();
                return r;
            }
        }

        public override unsafe int TxBuf(byte* data, uint len)
        {
            lock (sent)
                for (uint i = 0; i < len; i++)
                    sent.Add(data[i]);
            // Reports the whole buffer as transmitted, as a real link would after a complete
            // write.
            m_txActual = len;
            return 1;
        }

        public override unsafe int RxBuf(byte* data, uint maxlen)
        {
            uint n = 0;
            lock (replies)
                while (n < maxlen && replies.Count > 0)
                    data[n++] = replies.Dequeue();
            m_rxActual = n;
            // Returns 1 only when maxlen bytes were available. A short or empty queue returns 0
            // with m_rxActual set to what was copied, which surfaces as the receive timeout in the
            // retry test.
            return n == maxlen ? 1 : 0;
        }
    }

    /// <summary>A connected link on which the reader never answers; CancelIo ends a pending receive.</summary>
    internal class SilentCom : LoopCom
    {
        /// <summary>
        /// Set by the cancelling thread and read by the thread waiting in RxBuf, hence volatile.
        /// </summary>
        private volatile bool canceled;

        protected override int CancelIo()
        {
            canceled = true;
            return 1;
        }

        /// <summary>
        /// Without a cancel, this waits about 5 s (100 × 50 ms) and then returns 0 with nothing
        /// received.
        /// </summary>
        public override unsafe int RxBuf(byte* data, uint maxlen)
        {
            for (int i = 0; i < 100 && !canceled; i++)
                System.Threading.Thread.Sleep(50);
            m_rxActual = 0;
            return 0;
        }
    }

    /// <summary>A link on which each transmitted frame is answered by the next scripted reply.</summary>
    internal class ScriptCom : LoopCom
    {
        private readonly Queue<byte[]> script = new Queue<byte[]>();

        public ScriptCom(params byte[][] replies)
        {
            foreach (byte[] r in replies)
                script.Enqueue(r);
        }

        /// <summary>
        /// The reply is queued before the frame is recorded, so it is already waiting when the
        /// reader reads. Every transmit, including a retransmit, uses up one scripted reply, and
        /// once the script is empty nothing more is queued.
        /// </summary>
        public override unsafe int TxBuf(byte* data, uint len)
        {
            if (script.Count > 0)
                Reply(script.Dequeue());
            return base.TxBuf(data, len);
        }
    }

    // The FCS kind (GlobalVar.fcsType) is one global: tests that run reader commands share this collection.
    [Collection("ReaderFcsMode")]
    public class ReaderFrameTests
    {
        // The stand-in's frames and its bit-by-bit CRC (not the library's table).
        private static byte[] HandFrame(byte addr, byte type, byte[] data, bool checksum) =>
            ReaderDeviceServer.HandFrameBytes(addr, type, data, !checksum);

        /// <summary>
        /// tot is the total number of fragments and frag is this fragment's number. A null type
        /// builds a continuation fragment with no type byte.
        /// </summary>
        private static byte[] FingerFrame(byte addr, int tot, int frag, byte? type, byte[] data) =>
            ReaderDeviceServer.FingerFrameBytes(addr, tot, frag, type, data, true);

        [Fact]
        public unsafe void Fcs_CrcCheckValueAndNegatedSum()
        {
            var fcs = new CEldeniaFCS();
            // The common nine-digit check input, whose known CRC is the 0x31C3 asserted below.
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            fixed (byte* p = check)
                fcs.Update(p, (uint)check.Length);
            Assert.Equal(0x31C3, fcs.CRC());
            Assert.Equal(0x31, fcs.HiByte());
            Assert.Equal(0xC3, fcs.LoByte());
            // Checksum is the plain byte sum cut to 8 bits: 0x31 through 0x39 add up to 477, which
            // gives 221 (0xDD).
            Assert.Equal((byte)check.Sum(b => b), fcs.Checksum());
            fcs.Clear();
            fcs.Update((byte)0x01);
            Assert.Equal(Fcs.Crc(new byte[] { 0x01 }), fcs.CRC());
        }

        [Fact]
        public void HandStatus_FrameAndReplyInBothFcsModes()
        {
            // Set to 0 so the status frame below carries the two CRC bytes.
            GlobalVar.fcsType = 0;
            var com = new LoopCom();
            var rdr = new CEldeniaHandReader(com, 3);

            // LoopCom never answers by itself, so the reply is queued before the command is sent.
            com.Reply(HandFrame(3, 0x30, new byte[] { 0x21, 0x10, 0x84 }, false));
            var st = new ELDENIA_STATUS();
            Assert.Equal(1, rdr.CmdGetStatus(st));
            ushort crc = Fcs.Crc(new byte[] { 3, 0x44, 0 });
            // The CRC covers the address, command and length bytes and is sent low byte first,
            // between the frame's 0xFF markers.
            Assert.Equal(new byte[] { 0xFF, 0x0A, 3, 0x44, 0, (byte)crc, (byte)(crc >> 8), 0xFF }, com.TakeSent());
            Assert.Equal(0x21, st.sysStat0);
            Assert.Equal(0x10, st.sysStat1);
            Assert.Equal(0x84, st.monStat);

            com.Reply(HandFrame(3, 0x30, new byte[] { 0, 0x10, 0 }, true));
            var st2 = new ELDENIA_STATUS();
            Assert.Equal(1, rdr.CmdGetStatus_Checksum(st2));
            // In checksum mode, one byte replaces the CRC: −(3 + 0x3B) = −62, which is 194 (0xC2),
            // so address, command and checksum add up to 0 modulo 256.
            Assert.Equal(new byte[] { 0xFF, 0x0A, 3, 0x3B, 0, unchecked((byte)-(3 + 0x3B)), 0xFF }, com.TakeSent());
            Assert.Equal(0x10, st2.sysStat1);
        }

        [Fact]
        public void HandDataBank_LongFrameCarriesHighLengthByte()
        {
            GlobalVar.fcsType = 0;
            var com = new LoopCom();
            var rdr = new CEldeniaHandReader(com, 1);
            com.Reply(HandFrame(1, 0x30, new byte[] { 0, 0, 0 }, false));
            Assert.Equal(1, rdr.LibCmdPutDataBank(new CEldeniaDataBank()));
            byte[] sent = com.TakeSent();
            // A default CEldeniaDataBank is sent as 4096 bytes of 0xFF.
            byte[] bank = Enumerable.Repeat((byte)0xFF, 4096).ToArray();
            Assert.Equal(HandFrame(1, 0x47, bank, false), sent);
            // On a long frame, the type byte has its high bit set: 0x47 | 0x80 = 0xC7.
            Assert.Equal(0x47 | 0x80, sent[3]);
            Assert.Equal(0x00, sent[4]);
            // The length 4096 = 0x1000 is sent low byte first, as 0x00 and then 0x10.
            Assert.Equal(0x10, sent[5]);
        }

        [Fact]
        public void HandScan_RefusesBadFcsWrongAddressAndFailures()
        {
            var com = new LoopCom();
            var rdr = new CEldeniaHandReader(com, 5);
            com.Reply(HandFrame(5, 0x30, new byte[] { 0, 0, 0 }, false));
            // CmdGetStatus accepts a null destination. This call only primes the exchange, and its
            // sent bytes are thrown away.
            Assert.Equal(1, rdr.CmdGetStatus(null));
            com.TakeSent();
            var st = new ELDENIA_STATUS();

            byte[] bad = HandFrame(5, 0x30, new byte[] { 1, 2, 3 }, false);
            // Flips one bit in the byte just before the closing 0xFF, which is part of the FCS, so
            // the frame is rejected with -1 and ELDENIA_ERROR_RESPONSE.
            bad[bad.Length - 2] ^= 0x01;
            com.Reply(bad);
            Assert.Equal(-1, rdr.LibScanResponse(com, new CEldeniaStatus(st)));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE, rdr.GetError());

            // A frame from address 6 is refused by the reader at address 5.
            com.Reply(HandFrame(6, 0x30, new byte[] { 1, 2, 3 }, false));
            Assert.Equal(-1, rdr.LibScanResponse(com, new CEldeniaStatus(st)));

            // Stray 0xFF bytes ahead of a valid frame are skipped, and the frame that follows is
            // parsed.
            com.Reply(new byte[] { 0xFF, 0xFF });
            com.Reply(HandFrame(5, 0x30, new byte[] { 1, 2, 3 }, false));
            Assert.Equal(1, rdr.LibScanResponse(com, new CEldeniaStatus(st)));
            Assert.Equal(2, st.sysStat1);

            // A type-0x58 reply with no data yields 0, and so does a status whose sysStat1 has bit
            // 0x08 set.
            com.Reply(HandFrame(5, 0x58, new byte[0], false));
            Assert.Equal(0, rdr.LibScanResponse(com, new CEldeniaStatus(st)));
            com.Reply(HandFrame(5, 0x30, new byte[] { 0, 0x08, 0 }, false));
            Assert.Equal(0, rdr.LibScanResponse(com, new CEldeniaStatus(st)));

            // A command whose reply never comes ends with a receive timeout after the retries.
            rdr.LibSetRetries(1);
            Assert.Equal(0, rdr.CmdGetStatus(st));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_RXTIMEOUT, rdr.GetError());
            // With one retry the status request goes out twice, and each copy is the 8-byte frame
            // checked earlier.
            Assert.Equal(2 * 8, com.TakeSent().Length);
        }

        [Fact]
        public void HandCommand_RetryAfterDamagedReplySucceeds()
        {
            GlobalVar.fcsType = 0;
            byte[] bad = HandFrame(4, 0x30, new byte[] { 0, 0x10, 0 }, false);
            bad[bad.Length - 2] ^= 0x01;
            // The first transmit is answered with the damaged frame and the retransmit with the
            // good one.
            var com = new ScriptCom(bad, HandFrame(4, 0x30, new byte[] { 0, 0x10, 0 }, false));
            var rdr = new CEldeniaHandReader(com, 4);
            var st = new ELDENIA_STATUS();
            Assert.Equal(1, rdr.CmdGetStatus(st));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_NONE, rdr.GetError());
            Assert.Equal(0x10, st.sysStat1);
            // The success came on the second attempt, so exactly one retransmission is counted and
            // no error is left behind.
            Assert.Equal(1, rdr.GetNetwork().GetRetransCount());
        }

        [Fact]
        public void HandCommand_CancelEndsTheWait()
        {
            foreach (uint options in new uint[] { 1, 0 })             // 0: no notice to the application, the wait ends all the same
            {
                // A new SilentCom for each pass, so the canceled flag starts false.
                var com = new SilentCom();
                var rdr = new CEldeniaHandReader(com, 1);
                rdr.GetNetwork().SetNotifyOptions(options);
                // -1 only changes if the command actually returns on the thread. The thread is
                // background so that a stuck wait cannot keep the test process alive.
                int rc = -1;
                var t = new System.Threading.Thread(() => rc = rdr.CmdGetStatus(new ELDENIA_STATUS())) { IsBackground = true };
                t.Start();
                // Gives the command time to reach the wait inside RxBuf before the cancel is
                // issued.
                System.Threading.Thread.Sleep(300);
                Assert.Equal(1, rdr.GetNetwork().LibCancelCommand(3000));
                // Without the cancel, SilentCom's receive would last about 5 s, longer than this 3
                // s join, so a passing join shows the cancel cut the wait short.
                Assert.True(t.Join(3000));
                Assert.Equal(0, rc);
                Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_ABORTED, rdr.GetError());
            }
        }

        [Fact]
        public void Events_WaitAnyUpToTheFirstNull()
        {
            var ev = new CEldeniaEvent(true);
            // With a count of 2 and a null second entry, only ev is waited on. It is unset, so the
            // wait times out after 10.
            Assert.Equal(System.Threading.WaitHandle.WaitTimeout, CEldeniaEvent.WaitAny(new[] { ev, null }, 2, 10));
            ev.Set();
            Assert.Equal(0, CEldeniaEvent.WaitAny(new[] { ev, null }, 2, 10));
            // An empty array with count 0 has nothing to wait on and reports a timeout.
            Assert.Equal(System.Threading.WaitHandle.WaitTimeout, CEldeniaEvent.WaitAny(new CEldeniaEvent[0], 0, 10));
        }

        [Fact]
        public void FingerStatus_HexFrameFragmentsAndNak()
        {
            var com = new LoopCom();
            var rdr = new CEldeniaFingerReader(com, 2);
            // Set after the reader is built but before the command, which is when the frame is
            // encoded.
            GlobalVar.fcsType = 0;

            com.Reply(FingerFrame(2, 1, 1, 0x30, new byte[] { 0x01, 0x02, 0x04 }));
            var st = new ELDENIA_FK_STATUS();
            Assert.Equal(1, rdr.CmdGetStatus(st));
            byte[] sent = com.TakeSent();
            // The CRC is computed over the raw header bytes and the raw payload bytes, even though
            // the payload goes out as ASCII hex.
            ushort crc = Fcs.Crc(new byte[] { 0x0C, 0x0A, 0x3E, 2, 0x31, 0x31, 0, 1, 0x30 });
            Assert.Equal(new byte[] { 0xFF, 0x0C, 0x0A, 0x3E, 2, 0x31, 0x31 }, sent.Take(7).ToArray());
            // After the seven raw bytes, the payload and the CRC travel as uppercase ASCII hex,
            // with the CRC as four digits, up to the closing 0xFF.
            Assert.Equal("000130" + crc.ToString("X4"), Encoding.ASCII.GetString(sent, 7, sent.Length - 8));
            Assert.Equal(0xFF, sent[sent.Length - 1]);
            Assert.Equal(0x02, st.sysStat1);
            // The single-fragment reply is recorded as fragment 1.
            Assert.Equal(1, rdr.LibGetRxFragmentNum());
            byte[] hex = new byte[5];                                  // the first byte kept, two more as hex
            Assert.Equal(5, CEldeniaComBase.ToAsciiHex(hex, new byte[] { 0x41, 0x3C, 0x0F }, 1, 3));
            Assert.Equal("A3C0F", Encoding.ASCII.GetString(hex));

            // Fragment 2 of 2 carries no type byte: LEN counts the data only.
            com.Reply(FingerFrame(2, 2, 2, null, new byte[] { 0xAB, 0xCD }));
            Assert.Equal(1, rdr.LibScanResponse(com, null));
            Assert.Equal(2, rdr.LibGetRxFragmentNum());
            unsafe
            {
                // The data buffer now holds the data bytes of fragment 2.
                Assert.Equal(0xAB, rdr.GetDataBuf()[0]);
                Assert.Equal(0xCD, rdr.GetDataBuf()[1]);
            }

            byte[] bad = FingerFrame(2, 1, 1, 0x30, new byte[] { 1, 2, 3 });
            bad[bad.Length - 2] ^= 0x01;                               // a CRC hex digit damaged
            com.Reply(bad);
            Assert.Equal(-1, rdr.LibScanResponse(com, null));

            // A type-0x15 reply is a NAK. Its two data bytes give the refused command and the
            // reason that GetNAKedCommand and GetNAKReason report.
            com.Reply(FingerFrame(2, 1, 1, 0x15, new byte[] { 0x30, 0x02 }));
            Assert.Equal(0, rdr.CmdGetStatus(st));
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_FK_NAK, rdr.GetError());
            Assert.Equal(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SEND_STATUS_CRC, rdr.GetNAKedCommand());
            Assert.Equal(ELDENIA_FK_NAK_REASON.FK_NAK_WhatFieldInvalid, rdr.GetNAKReason());
        }

        [Fact]
        public unsafe void BcdId_RoundTrip()
        {
            var id = new ELDENIA_ID();
            // Ten digits pack two to a byte into five BCD bytes.
            Assert.True(id.SetID("1234567890"));
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90 }, Enumerable.Range(0, 5).Select(i => id.pBCD[i]).ToArray());
            Assert.Equal("1234567890", id.GetID());
            Assert.True(id.SetID("4711"));
            // A shorter ID is padded with leading zeros to ten digits. GetID(true) drops them
            // again.
            Assert.Equal("0000004711", id.GetID());
            Assert.Equal("4711", id.GetID(true));
            Assert.Equal(4711L, (long)id);
            // Eleven digits do not fit the five BCD bytes, so SetID refuses them.
            Assert.False(id.SetID("12345678901"));
            // An odd digit count gets a leading zero nibble, so "12345" becomes 0x01 0x23 0x45 and
            // converts back as "012345".
            Assert.Equal(new byte[] { 0x01, 0x23, 0x45 }, CEldeniaReader.StringToBCD("12345"));
            Assert.Equal("012345", new string(CEldeniaReader.BCDtoCharArray(new byte[] { 0x01, 0x23, 0x45 })));
        }

        [Fact]
        public void TimeZoneTable_SetAndGetZones1And60()
        {
            var tzt = new ELDENIA_TIME_ZONE_TABLE();
            tzt.SetTimeZoneInterval(1, 0, 10, 20, 0x3E);
            tzt.SetTimeZoneInterval(60, 0, 30, 40, 0x41);
            // Zones are numbered 1 to 60 and stored at indexes 0 to 59, so 0 and 61 find no
            // element.
            Assert.Same(tzt.timeZone[0], tzt.GetTimezoneElement(1));
            Assert.Same(tzt.timeZone[59], tzt.GetTimezoneElement(60));
            Assert.Null(tzt.GetTimezoneElement(0));
            Assert.Null(tzt.GetTimezoneElement(61));
        }

        [Fact]
        public void QueueAndHashMap_OrderAndLookup()
        {
            var q = new CEldeniaQueue();
            Assert.True(q.IsEmpty());
            q.Enqueue("a");
            q.Enqueue("b");
            q.Enqueue("c");
            Assert.Equal(3, q.GetCount());
            // First in, first out: Peek shows "a" without removing it.
            Assert.Equal("a", q.Peek());
            Assert.Equal("a", q.Dequeue());
            Assert.Equal("b", q.Dequeue());
            Assert.Equal(1, q.GetCount());

            var map = new CEldeniaHashMap();
            map.Add("r1", 1);
            map.Add("r2", 2);
            Assert.True(map.Contains("r2"));
            Assert.Equal(2, map.GetAt("r2"));
            // A missing key gives null rather than throwing.
            Assert.Null(map.GetAt("r3"));
            map.RemoveAt("r1");
            Assert.False(map.Contains("r1"));
            Assert.Equal(1, map.GetCount());
            CEldeniaEnumerator e = map.GetEnumerator();
            map.Add("r3", 3);                                          // a change after GetEnumerator does not break it
            Assert.True(e.MoveNext());
            Assert.Equal("r2", e.GetCurrentKey());
            // The enumerator yields only r2, the one key present when it was created, and not the
            // r3 added later.
            Assert.False(e.MoveNext());
        }

        /// <summary>
        /// Copies the first nine bytes of b, so callers must pass at least nine.
        /// </summary>
        private static unsafe ELDENIA_TEMPLATE Template(params byte[] b)
        {
            var t = new ELDENIA_TEMPLATE();
            for (int i = 0; i < 9; i++)
                t.str[i] = b[i];
            return t;
        }

        [Fact]
        public unsafe void Template_ScoreAndAverage()
        {
            var a = Template(100, 100, 100, 100, 100, 100, 100, 100, 100);
            var b = Template(103, 103, 103, 103, 103, 103, 103, 103, 103);
            Assert.Equal(0, a.Score(a));
            // Every one of the nine bytes is 3 higher in b, and the score is 12.
            Assert.Equal(12, b.Score(a));
            Assert.Equal(2222, Template(100, 100, 100, 100, 100, 100, 100, 100, 130).Score(a));
            // A difference of 30 or of 110 in a single byte gives the same 2222.
            Assert.Equal(2222, Template(100, 100, 100, 100, 100, 100, 100, 100, 210).Score(a));
            // The expected value is written as 8 * 8 / 9 for first bytes 2 and 250, which are 8
            // apart going round through 255 and 0.
            Assert.Equal(8 * 8 / 9, Template(2, 100, 100, 100, 100, 100, 100, 100, 100).Score(Template(250, 100, 100, 100, 100, 100, 100, 100, 100)));
            Assert.Equal(3000, a.Score(Template(250, 255, 0, 0, 0, 0, 0, 0, 0)));

            var avg = new ELDENIA_TEMPLATE();
            // With no templates collected, no average can be set, and the call returns 0.
            Assert.Equal(0, avg.SetAvgEnrollmentTemplate());
            avg.InitAvgTmplArray(3);
            avg.AppendToAvgTmplArray(Template(100, 10, 10, 10, 10, 10, 10, 10, 10));
            avg.AppendToAvgTmplArray(Template(101, 20, 10, 10, 10, 10, 10, 10, 10));
            avg.AppendToAvgTmplArray(Template(101, 30, 10, 10, 10, 10, 10, 10, 10));
            // Byte 0 comes from 100, 101, 101 as 101, and byte 1 from 10, 20, 30 as 20. The bytes
            // that were all 10 stay 10.
            Assert.Equal(1, avg.SetAvgEnrollmentTemplate());
            Assert.Equal(101, avg.str[0]);
            Assert.Equal(20, avg.str[1]);
            Assert.Equal(10, avg.str[2]);
            avg.InitAvgTmplArray(2);                                   // a new array starts empty
            // Removing from the new, empty array returns 0.
            Assert.Equal(0, avg.RemoveFromAvgTmplArray(0));
            Assert.Equal(1, avg.AppendToAvgTmplArray(a));
            Assert.Equal(0, avg.RemoveFromAvgTmplArray(1));            // no entry 1: nothing removed
            // Only the one appended template remains counted.
            Assert.Equal(1, avg.nAvgTmplSet);
        }
    }
}

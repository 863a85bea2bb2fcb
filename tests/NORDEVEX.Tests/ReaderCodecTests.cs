/*
 * Round-trips the reader protocol classes of DalnoVan.RdrAccess through raw memory. Command
 * classes write with ToBinary, and Encode guards the buffer to prove exactly GetLen bytes are
 * written. Response classes read with FromBinary via the ReplyBytes.Decode extension. The tests
 * pin byte layouts and lengths, packed-BCD ids, byte order, flag decoding, response-type checks,
 * data bank iteration and the fragmenting of finger-user uploads.
 */
using System;
using System.Linq;
using System.Text;
using DalnoVan.RdrAccess;
using Xunit;

namespace NORDEVEX.Tests
{
    internal static class ReplyBytes
    {
        /// <summary>FromBinary over the bytes as a reply of their length (FromBinaryArray cuts them to the class's len).</summary>
        public static unsafe int Decode(this CEldeniaRspData rsp, byte[] reply)
        {
            // The reply length is set to the array length before parsing, as the summary above
            // requires.
            rsp.rspLen = (ushort)reply.Length;
            // Pinning keeps the array from moving while the decoder reads through the raw pointer.
            fixed (byte* p = reply)
                return rsp.FromBinary(p);
        }
    }

    public class ReaderCodecTests
    {
        /// <summary>ToBinary into a buffer with guard bytes: it must write exactly GetLen() bytes.</summary>
        private static unsafe byte[] Encode(CEldeniaCmdData cmd)
        {
            int len = cmd.GetLen();
            // Eight guard bytes of 0xEE follow the expected length, so any write beyond GetLen()
            // changes one of them and fails the next assert.
            byte[] buf = Enumerable.Repeat((byte)0xEE, len + 8).ToArray();
            fixed (byte* p = buf)
                Assert.Equal(1, cmd.ToBinary(p));
            Assert.All(buf.Skip(len), b => Assert.Equal(0xEE, b));
            return buf.Take(len).ToArray();
        }

        /// <summary>
        /// Fills unmanaged buffers such as a message's mpData, which have no managed array to copy
        /// into.
        /// </summary>
        private static unsafe void SetBytes(byte* p, params byte[] b)
        {
            for (int i = 0; i < b.Length; i++)
                p[i] = b[i];
        }

        /// <summary>
        /// Copies n bytes from unmanaged memory into an array so it can be compared with
        /// Assert.Equal.
        /// </summary>
        private static unsafe byte[] Bytes(byte* p, int n)
        {
            return Enumerable.Range(0, n).Select(i => p[i]).ToArray();
        }

        [Fact]
        public unsafe void EachResponseDecodesWhatItsCommandEncodes()
        {
            var td = new ELDENIA_TIME_DATE { second = 5, minute = 4, hour = 3, day = 2, month = 1, year = 26 };
            var td2 = new ELDENIA_TIME_DATE();
            // The six fields are written one byte each in the order second, minute, hour, day,
            // month, year.
            Assert.Equal(new byte[] { 5, 4, 3, 2, 1, 26 }, Encode(new CEldeniaTimeDate(td)));
            // td2 is the target of the decoding instance, so the decoded fields land in it.
            Assert.Equal(1, new CEldeniaTimeDate(td2).Decode(Encode(new CEldeniaTimeDate(td))));
            Assert.True(td2.IsEquivalentTo(td));

            var ur = new ELDENIA_EXT_USER_RECORD();
            ur.pID.SetID("1234567890");
            ur.pTemplateVector.Set(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
            ur.authorityLevel = ELDENIA_AUTHORITY_LEVEL.ELDENIA_AUTHORITY_SETUP;
            ur.timeZone = 7;
            // Only interval 2 is filled and its minute_end is left unset, so it decodes as 0.
            ur.pXUD.pTI[2].hour_beg = 23;
            ur.pXUD.pTI[2].minute_beg = 59;
            ur.pXUD.pTI[2].hour_end = 8;
            ur.pXUD.pTI[2].dow = 0x3E;
            ur.pXUD.fkmask = 0x0201;
            ur.pXUD.pName.Set("Ann");
            // The value -2 is stored at position 5 of the user data field and read back there with
            // GetLong(5).
            ur.pXUD.pUDF.SetLong(-2, 5);
            ur.pXUD.standoffEnd = 0x01020304;
            byte[] urBytes = Encode(new CEldeniaExtUserRecord(ur));
            Assert.Equal(77, urBytes.Length);
            // The ten-digit id packs two digits per byte into 5 bytes (0x12 … 0x90). The 9
            // template bytes follow, then authority level SETUP as 2, then time zone 7. That makes
            // the 16-byte basic record the extended form starts with.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 1, 2, 3, 4, 5, 6, 7, 8, 9, 2, 7 }, urBytes.Take(16).ToArray());
            // The basic-record command writes only those 16 bytes, identical to the head of the
            // 77-byte extended record.
            Assert.Equal(urBytes.Take(16), Encode(new CEldeniaUserRecord(ur)));
            var ur2 = new ELDENIA_EXT_USER_RECORD();
            new CEldeniaExtUserRecord(ur2).Decode(urBytes);
            Assert.Equal("1234567890", ur2.pID.GetID());
            Assert.True(ur2.pTemplateVector.IsEquivalentTo(ur.pTemplateVector));
            Assert.Equal(ELDENIA_AUTHORITY_LEVEL.ELDENIA_AUTHORITY_SETUP, ur2.authorityLevel);
            Assert.Equal(new byte[] { 23, 59, 8, 0, 0x3E }, new[] { ur2.pXUD.pTI[2].hour_beg, ur2.pXUD.pTI[2].minute_beg,
                ur2.pXUD.pTI[2].hour_end, ur2.pXUD.pTI[2].minute_end, ur2.pXUD.pTI[2].dow });
            Assert.Equal(0x0201, ur2.pXUD.fkmask);
            Assert.True(ur2.pXUD.pName.IsEquivalentTo(ur.pXUD.pName));
            Assert.Equal(-2, ur2.pXUD.pUDF.GetLong(5));
            Assert.Equal(0x01020304u, ur2.pXUD.standoffEnd);

            var host = new ELDENIA_PUSH_HOST_INFO { pushEnable = 1, pushHostIPaddr1 = 127, pushHostIPaddr4 = 1, pushHostPort = 3001, pushTransportProtocol = 2 };
            byte[] hostBytes = Encode(new CEldeniaPushHostInfo(host));
            Assert.Equal(new byte[] { 1, 127, 0, 0, 1, 0xB9, 0x0B, 0, 0, 0, 2 }, hostBytes);
            var caret = new ELDENIA_CARET();
            // The caret reply is parsed from the same bytes and reads the same port and protocol.
            new CEldeniaCaret(caret).Decode(hostBytes);
            Assert.Equal(3001, caret.pushHostPort);
            Assert.Equal(2, caret.pushTransportProtocol);

            var idx = new ELDENIA_SET_DATALOG_INDEX { head = 0x1234 };
            // 0x1234 is written low byte first.
            Assert.Equal(new byte[] { 0x34, 0x12 }, Encode(new CEldeniaSetDatalogIndex(idx)));

            // datalog: address, time (s, m, h, d, m, y), format 1 (enrolled), operand and operator BCD ids
            byte[] dlBytes = { 3, 0, 0, 12, 0, 0, 0, 1, 0, 0, 0, 0, 0x42, 0, 0, 0, 0, 0x07 };
            // After the address byte, the hour lands at index 3, the format at index 7, and then
            // two 5-byte BCD ids follow. A last id byte of 0x42 therefore reads as the ten digits
            // "0000000042".
            var dl2 = new ELDENIA_DATALOG();
            new CEldeniaDatalog(dl2).Decode(dlBytes);
            Assert.Equal(12, dl2.pTimestamp.hour);
            Assert.Equal("0000000042", dl2.pOperand.GetID());
            Assert.Equal("0000000007", dl2.pOperator.GetID());
            var pushed = new ELDENIA_PUSHED_DATALOG();
            // The pushed form has two extra leading bytes, the first of which becomes tID 9, and
            // the rest decodes like the plain datalog.
            new CEldeniaPDatalog(pushed).Decode(new byte[] { 9, 0 }.Concat(dlBytes).ToArray());
            Assert.Equal(9, pushed.tID);
            Assert.Equal(ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_ENROLLED, pushed.format);
            Assert.Equal("0000000042", pushed.pOperand.GetID());
            // format 30 (extended): event bits 11 (cold boot) and 18 (lock setup changed), reset cause, boot status
            dlBytes = new byte[] { 3, 0, 0, 12, 0, 0, 0, 30, 0x00, 0x08, 0x04, 0x00, 0, 0, 0, 0, 0x5A, 0 };
            // Bytes 8–11 read low byte first form 0x00040800, which has exactly bits 11 and 18
            // set. Byte 16 supplies boot status 0x5A.
            new CEldeniaDatalog(dl2).Decode(dlBytes);
            Assert.Equal(1, dl2.coldBoot);
            Assert.Equal(1, dl2.lockSetupChanged);
            Assert.Equal(0, dl2.warmBoot);
            Assert.Equal(0x5A, dl2.bootStatus);

            var fk = new ELDENIA_FK_SETUP();
            fk.passwords[4].Set("99887766");
            fk.threshold = 0x0102;
            fk.readyStr.Set("HELLO");
            fk.ipAddress[0] = 192;
            fk.ipAddress[3] = 7;
            fk.pCardInFmts.pCardFmt[4] = 0x0A0B;
            fk.expiry = 0x11223344;
            fk.piClassApp16Screen.pScreen[15] = 0x77;
            fk.lockOpenTimeout = 0xBEEF;
            byte[] fkBytes = Encode(new CEldeniaFKSetup(fk));
            // The setup block is 256 bytes, and the threshold 0x0102 sits at offset 57, high byte
            // first.
            Assert.Equal(256, fkBytes.Length);
            Assert.Equal(new byte[] { 0x01, 0x00 }, fkBytes.Take(2).ToArray());
            Assert.Equal(new byte[] { 0x01, 0x02 }, fkBytes.Skip(57).Take(2).ToArray());
            var fk2 = new ELDENIA_FK_SETUP();
            new CEldeniaFKSetup(fk2).Decode(fkBytes);
            // All fields survive the round trip, including the password, ready string, IP bytes,
            // card format, expiry, screen byte and lock timeout.
            Assert.True(fk2.IsEquivalentTo(fk));
            Assert.Equal(7, fk2.ipAddress[3]);

            var wf = new ELDENIA_FK_WIEGAND_FORMAT { formatNum = 0x0102, bitCount = 26 };
            wf.pFormatName.Set("W26");
            wf.SetMapping(new byte[] { 9, 8, 7 });
            byte[] wfBytes = Encode(new CEldeniaFKWiegandFormat(wf));
            // The Wiegand format block is 194 bytes, and its name and mapping survive decoding.
            Assert.Equal(194, wfBytes.Length);
            var wf2 = new ELDENIA_FK_WIEGAND_FORMAT();
            new CEldeniaFKWiegandFormat(wf2).Decode(wfBytes);
            Assert.Equal(0x0102, wf2.formatNum);
            Assert.Equal(26, wf2.bitCount);
            Assert.Equal(wf.GetMapping(), wf2.GetMapping());

            var udf = new ELDENIA_UDF();
            udf.SetWord(0xABCD, 11);
            var udf2 = new ELDENIA_UDF();
            new CEldeniaUserDataField(udf2).Decode(Encode(new CEldeniaUserDataField(udf)));
            Assert.Equal(0xABCD, udf2.GetWord(11));

            var msg = new CEldeniaFKTestMsg(4);
            // The test message payload lives in unmanaged memory, so it is filled through the
            // pointer.
            SetBytes(msg.mpData, 1, 2, 3, 4);
            var echo = new CEldeniaFKTestMsg(4);
            echo.Decode(Encode(msg));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, Bytes(echo.mpData, 4));
            echo.Dispose();
            echo.Dispose();                                            // a second Dispose frees nothing again

            // Byte 1 is never set, so the expected value is taken from raw.GetData(1) rather than
            // assumed.
            var raw = new CEldeniaRawData(16, 3);
            raw.SetData(0, 0x11);
            raw.SetData(2, 0x33);
            var raw2 = new CEldeniaRawData(16, 0);
            // A decoder made with a count of 0 still returns the three encoded bytes.
            raw2.Decode(Encode(raw));
            Assert.Equal(new byte[] { 0x11, raw.GetData(1), 0x33 }, raw2.GetRespDataAsByteArray());

            // Command-only classes: their payload sizes and byte order.
            var fid = new ELDENIA_FK_ID { algorithm = 2 };
            fid.SetID("AB");
            // The id is written as ASCII with a terminating zero, and the algorithm byte sits at
            // offset 26.
            Assert.Equal(new byte[] { 0x41, 0x42, 0 }, Encode(new CEldeniaFingerKeyID(fid)).Take(3).ToArray());
            Assert.Equal(2, Encode(new CEldeniaFingerKeyID(fid))[26]);
            // 300 = 0x012C is written high byte first.
            Assert.Equal(new byte[] { 0x01, 0x2C }, Encode(new CEldeniaFKCardFormatNum(300)));
            // cardCount 0x0102 follows the first byte high byte first, and dayCount 16 fills the
            // last two bytes as 0x00 0x10.
            Assert.Equal(new byte[] { 1, 0x01, 0x02, 0, 0x10 }, Encode(new CEldeniaFKSmartCardAutoUpdates(new ELDENIA_FK_SMARTCARD_AUTO_UPDATES { cardCount = 0x102, dayCount = 16 })));
            // With true, the special 16-bit value is written high byte first; without it, low byte
            // first.
            Assert.Equal(new byte[] { 0x01, 0x2C }, Encode(new CEldeniaCmdDataSpecial((ushort)300, true)));
            Assert.Equal(new byte[] { 0x2C, 0x01 }, Encode(new CEldeniaCmdDataSpecial((ushort)300)));
            var bells = new ELDENIA_BELL_SCHEDULE_TABLE();
            bells.bell[99].dowMask = 0x7F;
            // The mask of bell 99 lands at byte 399, which equals 99 × 4 + 3.
            Assert.Equal(0x7F, Encode(new CEldeniaBellScheduleTable(bells))[399]);
            var um = new ELDENIA_USER_MESSAGE();
            um.pID.SetID("5");
            um.pMsg.Set("Hi");
            // The id "5" packs into BCD as 00 00 00 00 05, followed by "Hi" and a zero byte.
            Assert.Equal(new byte[] { 0, 0, 0, 0, 5, (byte)'H', (byte)'i', 0 }, Encode(new CEldeniaUserMessage(um)).Take(8).ToArray());
            var dm = new ELDENIA_DISPLAY_MESSAGE { userSpecific = 1 };
            dm.pUserSpecificUnion.pID.SetID("9");
            // The userSpecific flag byte comes first, then the BCD id 9.
            Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 9 }, Encode(new CEldeniaDisplayMessage(dm)).Take(6).ToArray());
            Assert.Equal(29, Encode(new CEldeniaIDandUserDataField(um.pID, udf)).Length);
            // 66 is the 5-byte id plus the 61 bytes that separate the 77-byte extended record from
            // the 16-byte basic one.
            Assert.Equal(66, Encode(new CEldeniaIDandExtUserData(um.pID, ur.pXUD)).Length);

            // Most commands pass no target: every reply then still decodes.
            CEldeniaRspData[] nullTargets = { CEldeniaStatus.GetNewInstance(), CEldeniaStatusWithScanData.GetNewInstance(),
                CEldeniaPDatalog.GetNewInstance(), CEldeniaPStatus.GetNewInstance(), CEldeniaCaret.GetNewInstance(),
                CEldeniaGetDatalogIndex.GetNewInstance(), CEldeniaDatalog.GetNewInstance(), CEldeniaExtSetup.GetNewInstance(),
                CEldeniaSetup.GetNewInstance(), CEldeniaTimeZoneTable.GetNewInstance(), CEldeniaUserRecord.GetNewInstance(),
                CEldeniaSetDatalogIndex.GetNewInstance(), CEldeniaPushHostInfo.GetNewInstance(), CEldeniaTimeDate.GetNewInstance(),
                CEldeniaFKReaderInfo.GetNewInstance(), CEldeniaReaderInfo.GetNewInstance(), CEldeniaFKSetup.GetNewInstance(),
                CEldeniaFKWiegandFormat.GetNewInstance(), CEldeniaUserDataField.GetNewInstance(), CEldeniaExtUserData.GetNewInstance(),
                CEldeniaExtUserRecord.GetNewInstance(), CEldeniaCalibrationData.GetNewInstance(), CEldeniaLastTemplate.GetNewInstance(),
                CEldeniaOemCode.GetNewInstance(), CEldeniaResults.GetNewInstance(), CEldeniaFKStatus.GetNewInstance() };
            // Each reply class is built through GetNewInstance and must return 1 on a 4096-byte
            // all-zero reply.
            Assert.All(nullTargets, r => Assert.Equal(1, r.Decode(new byte[4096])));
        }

        [Fact]
        public unsafe void ReplyDecodersReadTheirFields()
        {
            var st = new ELDENIA_STATUS_WITH_DATA();
            byte[] reply = new byte[36];
            // Bytes 0–2 carry the status flags and byte 4 the scan length 4. The four scan bytes
            // start at byte 5, so byte 8 holds their last value, 0xDD.
            reply[0] = 0x41; reply[1] = 0x18; reply[2] = 0x84; reply[3] = 26; reply[4] = 4; reply[5] = 0xAA; reply[8] = 0xDD;
            new CEldeniaStatusWithScanData(st).Decode(reply);
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 0 }, new[] { st.h_read, st.aux_out1, st.failed_cmd, st.dlog_rdy, st.door_st, st.lock_st, st.led1 });
            Assert.Equal(4, st.scanLenInBytes);
            Assert.Equal(new byte[] { 0xAA, 0, 0, 0xDD }, Bytes(st.scanData, 4));

            var fs = new ELDENIA_FK_STATUS();
            // The decoder is built to expect type 0x35, so a reply typed 0x30 yields 0 and the
            // same bytes typed 0x35 yield 1.
            var fsr = new CEldeniaFKStatus(fs, 0x35) { rspType = 0x30 };
            Assert.Equal(0, fsr.Decode(new byte[] { 0x14, 1, 0 }));
            fsr.rspType = 0x35;
            Assert.Equal(1, fsr.Decode(new byte[] { 0x14, 1, 0 }));
            // Status byte 0x14 sets tamper, dbase_empty and cmd_bsy, and leaves dbase_full clear.
            Assert.True(fs.tamper && fs.dbase_empty && fs.cmd_bsy && !fs.dbase_full);

            var info = new ELDENIA_FK_READER_INFO();
            byte[] ri = new byte[30];
            // Byte 1 gives the info length 113 and byte 2 gives model 7, DX_2000.
            ri[1] = 113; ri[2] = 7;
            // The text "02.15" at offset 4 is read as flash version 215.
            Encoding.ASCII.GetBytes("02.15").CopyTo(ri, 4);
            new CEldeniaFKReaderInfo(info).Decode(ri);
            Assert.Equal(113, info.readerInfoLen);
            Assert.Equal(ELDENIA_FK_MODEL.ELDENIA_FK_DX_2000, info.fkModel);
            Assert.Equal(215, info.pPromDate.GetFlashVersion());
            Assert.Equal(0u, info.serialNumber);
        }

        [Fact]
        public unsafe void DataBank_Decodes4096ByteBank()
        {
            // Filling with 0xFF lets the first byte of the third 16-byte slot end the user list
            // after two records.
            byte[] bank = Enumerable.Repeat((byte)0xFF, 4096).ToArray();
            // Each record is a 5-byte BCD id, 9 template bytes, an authority byte and a time-zone
            // byte. Here 00 00 00 12 34 with authority 3 and zone 61 give id "1234", MANAGEMENT
            // and 61.
            new byte[] { 0x00, 0x00, 0x00, 0x12, 0x34, 1, 2, 3, 4, 5, 6, 7, 8, 9, 3, 61 }.CopyTo(bank, 0);
            new byte[] { 0x00, 0x00, 0x00, 0x00, 0x77, 9, 9, 9, 9, 9, 9, 9, 9, 9, 0, 1 }.CopyTo(bank, 16);
            var db = new CEldeniaDataBank();
            Assert.Equal(1, db.Decode(bank));
            db.ResetUserIterator(ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY);
            Assert.Equal(2, db.CurrentBasicUserCount());
            Assert.True(db.HasNextUser());
            ELDENIA_USER_RECORD u = db.GetCurrentBasicUser();
            // GetID(true) drops the leading zeros that GetID() keeps, as in "0000000042" earlier.
            Assert.Equal("1234", u.pID.GetID(true));
            Assert.Equal(ELDENIA_AUTHORITY_LEVEL.ELDENIA_AUTHORITY_MANAGEMENT, u.authorityLevel);
            Assert.Equal(61, u.timeZone);
            Assert.True(db.HasNextUser());
            Assert.Equal("77", db.GetCurrentBasicUser().pID.GetID(true));
            Assert.False(db.HasNextUser());

            // The appended user goes into the third slot at offset 32 and copies the first record
            // byte for byte.
            Assert.True(db.AppendBasicUser(u));
            Assert.Equal(bank.Take(16), db.Get().Skip(32).Take(16));
            Assert.Equal(3, db.CurrentBasicUserCount());
            Assert.Equal(0, db.CurrentExtendedUserCount());
            Assert.False(db.AppendExtendedUser(new ELDENIA_EXT_USER_RECORD()));   // not a HandPunch bank: nothing stored
        }

        [Fact]
        public unsafe void FingerUser_BuildsItsFragments()
        {
            var user = new ELDENIA_FK_USER();
            ELDENIA_FK_USER_HEADER h = user.pUserHeader;
            h.seqNum = 0x1234;
            h.pID.SetID("ALICE");
            h.pID.algorithm = 1;
            h.bIsNoFingerEnroll = true;
            h.threshold = 5;
            h.timezone = 2;
            h.pExpires.SetDateTime(new DateTime(2030, 12, 31, 23, 59, 0));
            // The two 800-byte templates plus the 46-byte header make 1646 bytes to send in
            // fragments of at most 722.
            user.pUserTemplate[0].Set(Enumerable.Range(0, 800).Select(i => (byte)i).ToArray());
            user.pUserTemplate[1].Set(Enumerable.Range(0, 800).Select(i => (byte)(255 - i)).ToArray());

            var tx = new CEldeniaFKUser(user, 0, 722);
            tx.BuildMessage();
            // The 1646 bytes split as 721 + 722 + 203.
            Assert.Equal(3, tx.mTotalFragments);
            var sizes = new System.Collections.Generic.List<int>();
            byte[] first = null;
            // Each pass encodes the current fragment and then advances mFragmentNum until the
            // message reports itself fully sent.
            while (!tx.IsCompletelyTransmitted())
            {
                byte[] frag = Encode(tx);
                first = first ?? frag;
                sizes.Add(frag.Length);
                tx.mFragmentNum++;
            }
            Assert.Equal(new[] { 721, 722, 203 }, sizes);
            // seqNum 0x1234 is written high byte first, and the ASCII id follows it.
            Assert.Equal(new byte[] { 0x12, 0x34, (byte)'A' }, first.Take(3).ToArray());
            // The expiry at offset 40 is year 2030 = 0x07EE high byte first, then month, day, hour
            // and minute.
            Assert.Equal(new byte[] { 0x07, 0xEE, 12, 31, 23, 59 }, first.Skip(40).Take(6).ToArray());

            // Built with 1 in place of 0, the message is the 46-byte header alone in one fragment,
            // and disposing it twice is allowed.
            var hdr = new CEldeniaFKUser(user, 1, 722);
            hdr.BuildMessage();
            Assert.Equal(1, hdr.mTotalFragments);
            Assert.Equal(46, Encode(hdr).Length);
            Assert.True(hdr.IsCompletelyTransmitted());
            hdr.Dispose();
            hdr.Dispose();

            var req = new CEldeniaFKUserReq(h.pID, 0, 0);
            byte[] reqBytes = Encode(req);
            // The 27-byte id ends with its algorithm byte.
            Assert.Equal(27, reqBytes.Length);
            Assert.Equal(1, reqBytes[26]);
            // With a null id and the user passed, the request is three bytes: the user's seqNum
            // 0x1234 high byte first, then 1.
            Assert.Equal(new byte[] { 0x12, 0x34, 1 }, Encode(new CEldeniaFKUserReq(null, 0, 1, 1, user)));
        }
    }
}

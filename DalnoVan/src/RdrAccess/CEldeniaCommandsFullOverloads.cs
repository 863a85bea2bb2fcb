using System;

namespace DalnoVan.RdrAccess
{
    public abstract partial class CEldeniaCommands
    {
        /// <summary>Beeps num times, each len units long: payload len, num (words).</summary>
        public int CmdBeep(UInt16 len, UInt16 num, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial((uint)(len | (num << 16)));
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_BEEP, cData, rStat);
        }

        /// <summary>Shows one of the reader's coded access messages for time seconds: payload code, time.</summary>
        public int CmdDisplaySelectedAccessMessage(ELDENIA_MESSAGE_CODE code, byte time, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial((ushort)((byte)code | (time << 8)));
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_DISPLAY_CODED_MESSAGE, cData, rStat);
        }

        /// <summary>Verifies the hand on the reader against a template from the host: payload prompt, 9 template bytes.</summary>
        unsafe public int CmdVerifyWithHostTemplate(ELDENIA_PROMPT aPrompt, ELDENIA_TEMPLATE aTemplate, ELDENIA_STATUS rsp)
        {
            byte* buf = stackalloc byte[1 + ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE];
            buf[0] = (byte)aPrompt;
            for (int i = 0; i < ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE; i++)
                buf[1 + i] = aTemplate.str[i];
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(buf, (ushort)(1 + ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE));
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_VERIFY_USER_EXTERNAL, cData, rStat);
        }

        /// <summary>
        /// Makes the reader log numRecords entries: for each, the clock is set to the starting
        /// record's time plus i * deltaTimestampSecs and the ID startingSequenceNumber + i is handed
        /// to it as card reader output, which the reader logs. 1 when all went through.
        /// </summary>
        public int CmdGenerateLogRecords(ELDENIA_DATALOG startingLogRecord, int deltaTimestampSecs, int startingSequenceNumber, int numRecords)
        {
            ELDENIA_TIME_DATE t0 = startingLogRecord.pTimestamp;
            DateTime start = new DateTime(2000 + t0.year, Math.Max((int)t0.month, 1), Math.Max((int)t0.day, 1), t0.hour, t0.minute, t0.second);
            int rc = 1;
            for (int i = 0; i < numRecords && rc == 1; i++)
            {
                DateTime t = start.AddSeconds((double)deltaTimestampSecs * i);
                ELDENIA_TIME_DATE td = new ELDENIA_TIME_DATE();
                td.second = (byte)t.Second;
                td.minute = (byte)t.Minute;
                td.hour = (byte)t.Hour;
                td.day = (byte)t.Day;
                td.month = (byte)t.Month;
                td.year = (byte)(t.Year % 100);
                rc = CmdPutTime(td);
                if (rc == 1)
                    rc = CmdSendCardReaderOutput((startingSequenceNumber + i).ToString());
            }
            return rc;
        }
    }

    public abstract partial class CEldeniaFingerCommands
    {
        public int CmdDeleteCardFormat(ushort sFormatNum, ELDENIA_FK_STATUS srRsp)
        {
            CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_DELETE_CARD_FMT);
            CEldeniaFKCardFormatNum cmd = new CEldeniaFKCardFormatNum(sFormatNum);
            return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_DELETE_CARD_FMT, cmd, rsp);
        }
    }
}

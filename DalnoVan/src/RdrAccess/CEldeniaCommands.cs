/*
 * Turns each reader command into one call to the abstract DoCommand, which receives a command
 * type, an optional outgoing payload object and a response object that the reply is delivered
 * into. Most commands come in up to three forms. The shortest passes null for the status
 * structure. A string-ID form parses the ID with ELDENIA_ID.SetID and returns 0 without sending
 * anything if parsing fails. The full form wraps the caller's structures in the matching CEldenia*
 * objects before calling DoCommand. A return code of 1 is treated as success wherever this class
 * chains or checks results. The status requests also set the shared GlobalVar.fcsType before they
 * run.
 */
using System;
using DalnoVan.RdrAccess;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
    public abstract partial class CEldeniaCommands : CEldeniaReader
    {
        /// <summary>
        /// Every command method in this class ends here. cmdData is null for commands that carry no
        /// payload. rspData is the object the reply is delivered into. The int result is returned
        /// to the caller unchanged, except in CmdPutDataBank, CmdGetUser and CmdGetExtUser, which
        /// only continue or keep the result when it equals 1.
        /// </summary>
        protected abstract int DoCommand(ELDENIA_COMMAND_TYPE cmdType, CEldeniaCmdData cmdData, CEldeniaRspData rspData);

        /// <summary>
        /// Hands the serial communication handle and the reader address to the base reader, so
        /// DoCommand implementations can reach this reader over that link.
        /// </summary>
        public CEldeniaCommands(CEldeniaComHandle com, byte addr) : base(com, addr)
        {
        }

        /// <summary>
        /// Same as the handle constructor, but the reader is reached through a CEldeniaNetwork
        /// object at the given address.
        /// </summary>
        public CEldeniaCommands(CEldeniaNetwork net, byte addr) : base(net, addr)
        {
        }

        /// <summary>
        /// Leaves all connection setup to the base class's parameterless constructor.
        /// </summary>
        public CEldeniaCommands()
        {
        }

        /// <summary>
        /// Releases base resources first, then suppresses finalization, because the object's
        /// cleanup has already been done explicitly.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            GC.SuppressFinalize(this);
        }

        #region command methods

        public int CmdAbort()
        {
            // Passes null for the status structure, so the caller gets only the int that DoCommand
            // returns.
            return CmdAbort(null);
        }

        public int CmdAbort(ELDENIA_STATUS rsp)
        {
            // The caller's status structure, which may be null, is wrapped as the response object.
            // Abort sends no payload, so cmdData is null.
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_ABORT, null, rStat);
        }

        public int CmdBeep(UInt16 len, UInt16 num)
        {
            // Passes null for the status structure and forwards the beep length and count
            // unchanged to the overload that also takes a status.
            return CmdBeep(len, num, null);
        }

        public int CmdCalibrate()
        {
            return CmdCalibrate(null);
        }

        public int CmdCalibrate(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Calibrate follows the same no-payload pattern as abort: only a status reply is
            // expected.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_CALIBRATE, null, rStat);
        }

        public int CmdClearUserDatabase()
        {
            return CmdClearUserDatabase(null);
        }

        public int CmdClearUserDatabase(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Clearing the user database sends no payload. The only reply is a status wrapped from
            // rsp.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_CLEAR_USER_DATABASE, null, rStat);
        }

        public int CmdDisplaySelectedAccessMessage(ELDENIA_MESSAGE_CODE code, byte time)
        {
            // Forwards the message code and display time with a null status structure.
            return CmdDisplaySelectedAccessMessage(code, time, null);
        }

        public int CmdSendCardReaderOutput(string psID)
        {
            return CmdSendCardReaderOutput(psID, null);
        }

        public int CmdSendCardReaderOutput(string psID, ELDENIA_STATUS rsp)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // SetID reports whether the text could be turned into an ID. On false, rc keeps its
            // initial 0 and no command is sent, so 0 here can mean either a parse failure or a 0
            // from DoCommand.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdSendCardReaderOutput(id, rsp);
            }
            return rc;
        }

        public int CmdSendCardReaderOutput(ELDENIA_ID pID)
        {
            return CmdSendCardReaderOutput(pID, null);
        }

        unsafe public int CmdSendCardReaderOutput(ELDENIA_ID pID, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // The payload is the ID's BCD bytes, exactly ELDENIA_LEN_ID of them, read through a
            // pointer, which is why the method is unsafe. The command type sent is
            // ELDENIA_CMD_EMIT_KEYPAD_TEST_DATA.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_EMIT_KEYPAD_TEST_DATA, cData, rStat);
        }

        public int CmdEnrollUser(ELDENIA_PROMPT aPrompt)
        {
            return CmdEnrollUser(aPrompt, null);
        }

        public int CmdEnrollUser(ELDENIA_PROMPT aPrompt, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // The prompt enum is cast to a 16-bit value and sent as a two-byte special payload.
            // The reply is only a status.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial((UInt16)aPrompt);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_ENROLL_USER, cData, rStat);
        }

        public int CmdEnterIdleMode()
        {
            return CmdEnterIdleMode(null);
        }

        public int CmdEnterIdleMode(ELDENIA_STATUS rsp)
        {
            // Enters idle mode with no payload. CmdExitIdleMode sends ELDENIA_CMD_RESUME to leave
            // it.
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_ENTER_IDLE_MODE, null, rStat);
        }

        public int CmdEnterIdleMode2()
        {
            return CmdEnterIdleMode2(null);
        }

        public int CmdEnterIdleMode2(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // A second idle-mode command, ELDENIA_CMD_ENTER_IDLE_MODE_2. It has the same shape as
            // CmdEnterIdleMode but a different command type.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_ENTER_IDLE_MODE_2, null, rStat);
        }

        public int CmdPutTimeZones(ELDENIA_TIME_ZONE_TABLE pTZT)
        {
            return CmdPutTimeZones(pTZT, null);
        }

        public int CmdPutTimeZones(ELDENIA_TIME_ZONE_TABLE pTZT, ELDENIA_STATUS rsp)
        {
            // The caller's time zone table is wrapped so it can be sent as the payload. The same
            // wrapper type serves as the response object in CmdGetTimeZones.
            CEldeniaTimeZoneTable tztData = new CEldeniaTimeZoneTable(pTZT);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_ARE_TIME_ZONES, tztData, rStat);
        }

        public int LibCmdPutBankNumber(UInt16 bankNum)
        {
            return LibCmdPutBankNumber(bankNum, null);
        }

        public int LibCmdPutBankNumber(UInt16 bankNum, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Sends only the 16-bit bank number. CmdPutDataBank calls this first, then sends the
            // bank contents with LibCmdPutDataBank.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(bankNum);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_BANK_NUMBER, cData, rStat);
        }

        public int LibCmdPutDataBank(CEldeniaDataBank pDataBank)
        {
            return LibCmdPutDataBank(pDataBank, null);
        }

        public int LibCmdPutDataBank(CEldeniaDataBank pDataBank, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // The data bank object is passed straight through as the payload without a wrapper.
            // The reply is a status.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_DATA_BANK, pDataBank, rStat);
        }

        public int CmdPutDataBank(UInt16 bankNum, CEldeniaDataBank pDataBank)
        {
            return CmdPutDataBank(bankNum, pDataBank, null);
        }

        public int CmdPutDataBank(UInt16 bankNum, CEldeniaDataBank pDataBank, ELDENIA_STATUS rsp)
        {
            // Two commands in order: the bank number first, then the bank contents. The contents
            // are only sent if the first call returned 1. For example, if the bank-number call
            // returns 0, the data bank is never sent and 0 is returned. The same rsp is passed to
            // both calls, so after a full success it reflects the second command's status.
            int rc = LibCmdPutBankNumber(bankNum, rsp);
            if (1 == rc)
            {
                rc = LibCmdPutDataBank(pDataBank, rsp);
            }
            return rc;
        }

        public int CmdPutBellSchedule(ELDENIA_BELL_SCHEDULE_TABLE pBST)
        {
            return CmdPutBellSchedule(pBST, null);
        }

        public int CmdPutBellSchedule(ELDENIA_BELL_SCHEDULE_TABLE pBST, ELDENIA_STATUS rsp)
        {
            // Wraps the bell schedule table as the payload. The reply is a status.
            CEldeniaBellScheduleTable bstData = new CEldeniaBellScheduleTable(pBST);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_BELL_SCHEDULE, bstData, rStat);
        }

        public int CmdPutFkeyData(CEldeniaFkeyData pFkeyData)
        {
            return CmdPutFkeyData(pFkeyData, null);
        }

        public int CmdPutFkeyData(CEldeniaFkeyData pFkeyData, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // The Fkey data object goes out as the payload as it is, without a wrapper.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_FKEY_DATA, pFkeyData, rStat);
        }

        public int CmdPutDisplayMessage(ELDENIA_DISPLAY_MESSAGE msg)
        {
            return CmdPutDisplayMessage(msg, null);
        }

        public int CmdPutDisplayMessage(ELDENIA_DISPLAY_MESSAGE pMsg, ELDENIA_STATUS rsp)
        {
            // Wraps the display message structure as the payload. Only a status comes back.
            CEldeniaDisplayMessage msgData = new CEldeniaDisplayMessage(pMsg);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_DISPLAY_MESSAGE, msgData, rStat);
        }

        public int CmdPutExtSetup(ELDENIA_EXT_SETUP_DATA setup)
        {
            return CmdPutExtSetup(setup, null);
        }

        public int CmdPutExtSetup(ELDENIA_EXT_SETUP_DATA pExtSetup, ELDENIA_STATUS rsp)
        {
            // Extended setup is sent as a wrapped payload. CmdGetExtSetup reads it back using the
            // same wrapper type as its response object.
            CEldeniaExtSetup extSetData = new CEldeniaExtSetup(pExtSetup);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_EXT_SETUP, extSetData, rStat);
        }

        public int CmdPutSetup(ELDENIA_SETUP_DATA setup)
        {
            return CmdPutSetup(setup, null);
        }

        public int CmdPutSetup(ELDENIA_SETUP_DATA pSetup, ELDENIA_STATUS rsp)
        {
            // Basic setup uses the same put pattern. CmdGetSetup reads it back with the same
            // wrapper type.
            CEldeniaSetup setData = new CEldeniaSetup(pSetup);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_SETUP, setData, rStat);
        }

        public int CmdPutTime(ELDENIA_TIME_DATE dateTime)
        {
            return CmdPutTime(dateTime, null);
        }

        public int CmdPutTime(ELDENIA_TIME_DATE pTimeDate, ELDENIA_STATUS rsp)
        {
            // Wraps the time and date to set. CmdGetTime uses the same wrapper type to receive the
            // reader's time.
            CEldeniaTimeDate tData = new CEldeniaTimeDate(pTimeDate);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_TIME, tData, rStat);
        }

        public int CmdPutUserRecord(ELDENIA_USER_RECORD user)
        {
            return CmdPutUserRecord(user, null);
        }

        public int CmdPutUserRecord(ELDENIA_USER_RECORD pUser, ELDENIA_STATUS rsp)
        {
            // The user record is wrapped and sent with ELDENIA_CMD_HERE_IS_USER_RECORD.
            // CmdPutUserRecordOnSmartcard wraps it the same way but sends
            // ELDENIA_CMD_PROGRAM_USER_SMARTCARD.
            CEldeniaUserRecord userData = new CEldeniaUserRecord(pUser);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_USER_RECORD, userData, rStat);
        }

        public int CmdSetDatalogIndex(ELDENIA_SET_DATALOG_INDEX user)
        {
            return CmdSetDatalogIndex(user, null);
        }

        public int CmdSetDatalogIndex(ELDENIA_SET_DATALOG_INDEX pUser, ELDENIA_STATUS rsp)
        {
            // Sends the datalog index structure as the payload. CmdGetDatalogIndex reads an index
            // with a separate structure type.
            CEldeniaSetDatalogIndex userData = new CEldeniaSetDatalogIndex(pUser);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_SET_DATALOG_INDEX, userData, rStat);
        }

        public int CmdHereIsPushHostInfo(ELDENIA_PUSH_HOST_INFO user)
        {
            return CmdHereIsPushHostInfo(user, null);
        }

        public int CmdHereIsPushHostInfo(ELDENIA_PUSH_HOST_INFO pUser, ELDENIA_STATUS rsp)
        {
            // Push host information is wrapped and sent as the payload. The reply is a status.
            CEldeniaPushHostInfo userData = new CEldeniaPushHostInfo(pUser);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_PUSH_HOST_INFO, userData, rStat);
        }

        public int CmdPutUserRecordOnSmartcard(ELDENIA_USER_RECORD user)
        {
            return CmdPutUserRecordOnSmartcard(user, null);
        }

        public int CmdPutUserRecordOnSmartcard(ELDENIA_USER_RECORD user, ELDENIA_STATUS rsp)
        {
            // Same wrapper as CmdPutUserRecord, but the command type sends the record to a
            // smartcard instead of the reader's user store.
            CEldeniaUserRecord userData = new CEldeniaUserRecord(user);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_PROGRAM_USER_SMARTCARD, userData, rStat);
        }

        public int CmdLEDControl(ELDENIA_LED_CONTROL ctrl)
        {
            return CmdLEDControl(ctrl, null);
        }

        public int CmdLEDControl(ELDENIA_LED_CONTROL ledCtrl, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // The output enum is narrowed to a single byte for the payload, so only its low eight
            // bits reach the reader.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial((Byte)ledCtrl);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_LED_CONTROL, cData, rStat);
        }

        public int CmdNextMessageIsBellScheduleTable()
        {
            return CmdNextMessageIsBellScheduleTable(null);
        }

        public int CmdNextMessageIsBellScheduleTable(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Sent on its own with no payload. Its reply is only a status.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_NEXT_MESSAGE_BELL_SCHEDULE, null, rStat);
        }

        public int CmdNextMessageIsTimeZones()
        {
            return CmdNextMessageIsTimeZones(null);
        }

        public int CmdNextMessageIsTimeZones(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Like the bell schedule announcement, this carries no data itself; the reply is a
            // status.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_NEXT_MESSAGE_IS_TIME_ZONES, null, rStat);
        }

        public int CmdOutputControl(ELDENIA_OUTPUT_STATE state)
        {
            return CmdOutputControl(state, null);
        }

        public int CmdOutputControl(ELDENIA_OUTPUT_STATE outState, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Same one-byte narrowing as CmdLEDControl, here for the output state enum.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial((Byte)outState);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_OUTPUT_CONTROL, cData, rStat);
        }

        public int CmdPrinterPassThrough(string str)
        {
            return CmdPrinterPassThrough(str, null);
        }

        unsafe public int CmdPrinterPassThrough(string pString, ELDENIA_STATUS rsp)
        {
            // The string is copied into unmanaged memory as ANSI bytes with a terminating zero
            // byte. The payload is built from a raw pointer into that buffer.
            IntPtr str_ptr = Marshal.StringToHGlobalAnsi(pString);
            sbyte* aString = (sbyte*)str_ptr.ToPointer();
            sbyte* p = aString;
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            while (*p != '\0') p++;
            // The length is counted up to the first zero byte, so the terminator is not sent. For
            // example, "ABC" gives len 3.
            int len = (int)(p - aString);
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial((byte*)aString, (UInt16)len);
            int rc = DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_PRINTER_PASS_THROUGH, cData, rStat);
            // The unmanaged copy is freed only after DoCommand has returned, because the payload
            // points into that buffer.
            Marshal.FreeHGlobal(str_ptr);
            return rc;
        }

        public int CmdRemoveUser(string psID)
        {
            return CmdRemoveUser(psID, null);
        }

        public int CmdRemoveUser(string psID, ELDENIA_STATUS rsp)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // Same parse gate as the other string-ID overloads: an unparseable ID returns 0
            // without contacting the reader.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdRemoveUser(id, rsp);
            }
            return rc;
        }

        public int CmdRemoveUser(ELDENIA_ID pID)
        {
            return CmdRemoveUser(pID, null);
        }

        unsafe public int CmdRemoveUser(ELDENIA_ID pID, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // The ID's ELDENIA_LEN_ID BCD bytes form the payload. Only a status comes back.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_REMOVE_USER_RECORD, cData, rStat);
        }

        public int CmdExitIdleMode()
        {
            return CmdExitIdleMode(null);
        }

        public int CmdExitIdleMode(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Leaving idle mode is sent as ELDENIA_CMD_RESUME.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_RESUME, null, rStat);
        }

        public int CmdGetCalibrationData(ELDENIA_CALIBRATION_DATA pCalData)
        {
            // In the get commands, the caller's structure is wrapped as the response object so
            // DoCommand can deliver the reply into it. No payload is sent.
            CEldeniaCalibrationData calData = new CEldeniaCalibrationData(pCalData);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_CALIBRATION_DATA, null, calData);
        }
        public int CmdGetCalibration2Data(ELDENIA_CALIBRATION_DATA pCalData)
        {
            CEldeniaCalibrationData calData = new CEldeniaCalibrationData(pCalData);
            // Same as CmdGetCalibrationData but with ELDENIA_CMD_SEND_CALIBRATION2_DATA. The reply
            // uses the same structure type.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_CALIBRATION2_DATA, null, calData);
        }

        public int CmdGetDataBank(UInt16 bank, CEldeniaDataBank pDataBank)
        {
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(bank);
            // The bank number is the payload. The caller's data bank object is the response object
            // directly, with no wrapper.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_DATA_BANK, cData, pDataBank);
        }

        public int CmdGetDatalog(ELDENIA_DATALOG pDatalog)
        {
            CEldeniaDatalog datalog = new CEldeniaDatalog(pDatalog);
            // Asks for a datalog record. CmdGetPreviousDatalog uses the same wrapper type with
            // ELDENIA_CMD_SEND_PREV_DATALOG.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_DATALOG, null, datalog);
        }

        public int CmdGetExtSetup(ELDENIA_EXT_SETUP_DATA pExtSetup)
        {
            CEldeniaExtSetup setupData = new CEldeniaExtSetup(pExtSetup);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_EXT_SETUP, null, setupData);
        }

        public int CmdGetInternalErrorLog(CEldeniaRawData pRawElement)
        {
            // The raw data object is the response object as passed in. No payload is sent.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_INTERNAL_ERROR_LOG, null, pRawElement);
        }

        public int CmdGetLastUser(ELDENIA_USER_RECORD pUser)
        {
            CEldeniaUserRecord user = new CEldeniaUserRecord(pUser);
            // Requests the last user record into the caller's structure. No ID is sent, unlike
            // CmdGetUser.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_LAST_USER_RECORD, null, user);
        }

        public int CmdGetOEMCode(ELDENIA_OEM_CODE pOEMCode)
        {
            CEldeniaOemCode code = new CEldeniaOemCode(pOEMCode);
            // The OEM code reply is delivered through a wrapper around the caller's structure.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_OEM_CODE, null, code);
        }

        public int CmdGetPreviousDatalog(ELDENIA_DATALOG pDatalog)
        {
            CEldeniaDatalog datalog = new CEldeniaDatalog(pDatalog);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_PREV_DATALOG, null, datalog);
        }

        public int CmdGetReaderInfo(ELDENIA_READER_INFO pReaderInfo)
        {
            CEldeniaReaderInfo info = new CEldeniaReaderInfo(pReaderInfo);
            // Reader information is delivered into the caller's structure through its wrapper.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_READER_INFO, null, info);
        }

        public int CmdGetResults()
        {
            // Passes null for the results structure.
            return CmdGetResults(null);
        }

        public int CmdGetResults(ELDENIA_RESULTS rsp)
        {
            // The results structure is wrapped the same way the status structure is in the other
            // commands.
            CEldeniaResults results = new CEldeniaResults(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_RESULTS, null, results);
        }

        public int CmdGetSetup(ELDENIA_SETUP_DATA pSetup)
        {
            CEldeniaSetup setData = new CEldeniaSetup(pSetup);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_SETUP, null, setData);
        }

        public int CmdGetStatus()
        {
            return CmdGetStatus(null);
        }

        public int CmdGetStatus(ELDENIA_STATUS rsp)
        {
            // GlobalVar.fcsType is set to 0 here and to 1 in CmdGetStatus_Checksum, always before
            // DoCommand runs. Keep this assignment ahead of the call if the order of steps
            // changes.
            GlobalVar.fcsType = 0;
            CEldeniaStatus statusData = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_STATUS_CRC, null, statusData);
        }


        public int CmdGetStatusWithData()
        {
            // A fresh structure is created locally and never handed back, so any scan data in the
            // reply is dropped. The caller gets only the return code.
            ELDENIA_STATUS_WITH_DATA rsp = new ELDENIA_STATUS_WITH_DATA();
            return CmdGetStatusWithData(rsp);
        }

        public int CmdGetStatusWithData(ELDENIA_STATUS_WITH_DATA rsp)
        {

            // The scan-data variant of the status request. Unlike CmdGetStatus and
            // CmdGetStatus_Checksum, it does not set GlobalVar.fcsType.
            CEldeniaStatusWithScanData statusData = new CEldeniaStatusWithScanData(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_STATUS_WITH_SCAN_DATA, null, statusData);
        }


        public int CmdGetStatus_Checksum(ELDENIA_STATUS pRsp)
        {
            // This sets GlobalVar.fcsType to 1 before the checksum variant of the status request.
            // CmdGetStatus sets it to 0 for the CRC variant.
            GlobalVar.fcsType = 1;
            CEldeniaStatus statusData = new CEldeniaStatus(pRsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_STATUS_CHECKSUM, null, statusData);
        }

        public int CmdGetTemplate(ELDENIA_LAST_TEMPLATE pTemplate)
        {
            // The caller's template structure receives the reader's template reply through this
            // wrapper.
            CEldeniaLastTemplate template = new CEldeniaLastTemplate(pTemplate);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_TEMPLATE, null, template);
        }

        public int CmdGetTime(ELDENIA_TIME_DATE pTimeDate)
        {
            CEldeniaTimeDate tData = new CEldeniaTimeDate(pTimeDate);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_TIME, null, tData);
        }

        public int CmdGetTimeZones(ELDENIA_TIME_ZONE_TABLE pTZT)
        {
            CEldeniaTimeZoneTable tzTable = new CEldeniaTimeZoneTable(pTZT);
            // Reads the time zone table back into the caller's structure, using the same wrapper
            // type that CmdPutTimeZones sends.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_TIME_ZONES, null, tzTable);
        }

        public int CmdGetUser(string psID, ELDENIA_USER_RECORD pUser)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // The string form fails fast: if SetID returns false, 0 is returned and no request is
            // made.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdGetUser(id, pUser);
            }
            return rc;
        }

        unsafe public int CmdGetUser(ELDENIA_ID pID, ELDENIA_USER_RECORD pUser)
        {
            // The requested ID's BCD bytes are sent as the payload, and the reply is delivered
            // into the caller's user record.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            CEldeniaUserRecord user = new CEldeniaUserRecord(pUser);
            int rc = DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_USER_RECORD, cData, user);
            int i = 0;
            // A reported success is only kept if the record that came back carries the requested
            // ID.
            if (1 == rc)
            {
                // Byte-by-byte comparison of the returned ID against the requested one. rc enters
                // the loop as 1, so it changes only on a mismatch. For example, a difference at
                // byte 2 sets rc to 0, and the check below stops the loop there.
                for (i = 0; i < ELDENIA_ID.ELDENIA_LEN_ID; i++)
                {
                    if (pUser.pID.pBCD[i] != pID.pBCD[i])
                    {
                        rc = 0;
                    }
                    if (1 != rc)
                    {
                        break;
                    }
                }
            }
            return rc;
        }

        public int LibCmdUpdateNVRAM()
        {
            return LibCmdUpdateNVRAM(null);
        }

        public int LibCmdUpdateNVRAM(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Asks the reader to update NVRAM. No payload is sent and the reply is a status.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_UPDATE_NV_RAM, null, rStat);
        }

        public int CmdVerifyWithHostTemplate(ELDENIA_PROMPT aPrompt, ELDENIA_TEMPLATE aTemplate)
        {
            // Forwards the prompt and template with a null status structure.
            return CmdVerifyWithHostTemplate(aPrompt, aTemplate, null);
        }

        public int CmdVerifyWithReaderTemplate(string psID)
        {
            return CmdVerifyWithReaderTemplate(psID, null);
        }

        public int CmdVerifyWithReaderTemplate(string psID, ELDENIA_STATUS rsp)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // An unparseable ID returns 0 and skips the verify request.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdVerifyWithReaderTemplate(id, rsp);
            }
            return rc;
        }

        public int CmdVerifyWithReaderTemplate(ELDENIA_ID pID)
        {
            return CmdVerifyWithReaderTemplate(pID, null);
        }

        unsafe public int CmdVerifyWithReaderTemplate(ELDENIA_ID pID, ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Verification against the reader's stored template sends only the ID bytes. The
            // outcome comes back as a status.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_VERIFY_USER_INTERNAL, cData, rStat);
        }

        public int CmdSpecialCommand(CEldeniaRawData specialCmd, CEldeniaRawData specialResponse)
        {
            // Both the command and the response are raw data objects passed through unchanged.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SPECIAL_COMMAND, specialCmd, specialResponse);
        }

        public int CmdEthernetCommand(CEldeniaRawData specialCmd, CEldeniaRawData specialResponse)
        {
            // Same raw pass-through as CmdSpecialCommand, but sent as
            // ELDENIA_CMD_ETHERNET_COMMAND.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_ETHERNET_COMMAND, specialCmd, specialResponse);
        }

        public int CmdSetUserDataField(string psID, ELDENIA_UDF pUserDataField)
        {
            return CmdSetUserDataField(psID, pUserDataField, null);
        }

        public int CmdSetUserDataField(string psID, ELDENIA_UDF pUserDataField, ELDENIA_STATUS rsp)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // Parses the ID first. On failure, 0 is returned and no data field is written.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdSetUserDataField(id, pUserDataField, rsp);
            }
            return rc;
        }

        public int CmdSetUserDataField(ELDENIA_ID pID, ELDENIA_UDF pUserDataField)
        {
            return CmdSetUserDataField(pID, pUserDataField, null);
        }

        public int CmdSetUserDataField(ELDENIA_ID pID, ELDENIA_UDF pUserDataField, ELDENIA_STATUS rsp)
        {
            // The ID and the user data field travel together in one combined payload.
            CEldeniaIDandUserDataField idAnd = new CEldeniaIDandUserDataField(pID, pUserDataField);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SET_USER_DATA, idAnd, rStat);
        }

        public int CmdSetExtUserData(string psID, ELDENIA_EXT_USER_DATA pExtUserData)
        {
            return CmdSetExtUserData(psID, pExtUserData, null);
        }

        public int CmdSetExtUserData(string psID, ELDENIA_EXT_USER_DATA pExtUserData, ELDENIA_STATUS rsp)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // Same parse gate as the other string-ID overloads.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdSetExtUserData(id, pExtUserData, rsp);
            }
            return rc;
        }

        public int CmdSetExtUserData(ELDENIA_ID pID, ELDENIA_EXT_USER_DATA pExtUserData)
        {
            return CmdSetExtUserData(pID, pExtUserData, null);
        }

        public int CmdSetExtUserData(ELDENIA_ID pID, ELDENIA_EXT_USER_DATA pExtUserData, ELDENIA_STATUS rsp)
        {
            // The ID and the extended user data are combined into one payload for
            // ELDENIA_CMD_SET_EXT_USER_DATA.
            CEldeniaIDandExtUserData idAndExt = new CEldeniaIDandExtUserData(pID, pExtUserData);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SET_EXT_USER_DATA, idAndExt, rStat);
        }

        public int CmdPutExtUser(ELDENIA_EXT_USER_RECORD pExtUser)
        {
            return CmdPutExtUser(pExtUser, null);
        }

        public int CmdPutExtUser(ELDENIA_EXT_USER_RECORD pExtUser, ELDENIA_STATUS rsp)
        {
            // The extended user record is wrapped and sent as the payload. CmdGetExtUser reads
            // records back using the same wrapper type.
            CEldeniaExtUserRecord extUserData = new CEldeniaExtUserRecord(pExtUser);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_HERE_IS_EXT_USER_RECORD, extUserData, rStat);
        }

        public int CmdGetExtUser(string psID, ELDENIA_EXT_USER_RECORD pExtUser)
        {
            int rc = 0;
            ELDENIA_ID id = new ELDENIA_ID();
            // An unparseable ID returns 0 before any request is made.
            bool setRc = id.SetID(psID);
            if (setRc)
            {
                rc = CmdGetExtUser(id, pExtUser);
            }
            return rc;
        }

        unsafe public int CmdGetExtUser(ELDENIA_ID pID, ELDENIA_EXT_USER_RECORD pExtUser)
        {
            // The requested ID's BCD bytes are the payload. The reply is delivered into the
            // caller's extended record.
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            CEldeniaExtUserRecord extUser = new CEldeniaExtUserRecord(pExtUser);
            int rc = DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_SEND_EXT_USER_RECORD, cData, extUser);
            int i = 0;
            if (1 == rc)
            {
                // Same ID check as CmdGetUser: the first byte that differs from the requested ID
                // turns a success of 1 into 0 and ends the loop.
                for (i = 0; i < ELDENIA_ID.ELDENIA_LEN_ID; i++)
                {
                    if (pExtUser.pID.pBCD[i] != pID.pBCD[i])
                    {
                        rc = 0;
                    }
                    if (1 != rc)
                    {
                        break;
                    }
                }
            }
            return rc;
        }

        public int CmdAddUserMessage(string psID, string psMessage)
        {
            return CmdAddUserMessage(psID, psMessage, null);
        }

        public int CmdAddUserMessage(string psID, string psMessage, ELDENIA_STATUS rsp)
        {
            ELDENIA_USER_MESSAGE userMsg = new ELDENIA_USER_MESSAGE();
            // SetID's result is not checked here, so the message command is sent whether or not
            // the ID parsed.
            userMsg.pID.SetID(psID);
            // The message text is stored in the structure before the structure is wrapped below as
            // the payload.
            userMsg.pMsg.Set(psMessage);
            CEldeniaUserMessage msgData = new CEldeniaUserMessage(userMsg);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_ADD_USER_MESSAGE, msgData, rStat);
        }

        public int CmdRemoveUserMessages(string psID)
        {
            return CmdRemoveUserMessages(psID, null);
        }

        unsafe public int CmdRemoveUserMessages(string psID, ELDENIA_STATUS rsp)
        {
            ELDENIA_ID id = new ELDENIA_ID();
            // As in CmdAddUserMessage, SetID's result is not checked, and the ID bytes are sent as
            // they stand.
            id.SetID(psID);
            CEldeniaCmdData cData = new CEldeniaCmdDataSpecial(id.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_REMOVE_USER_MESSAGES, cData, rStat);
        }

        public int CmdClearAllUserMessages()
        {
            return CmdClearAllUserMessages(null);
        }

        public int CmdClearAllUserMessages(ELDENIA_STATUS rsp)
        {
            CEldeniaStatus rStat = new CEldeniaStatus(rsp);
            // Clears all user messages with no payload; the reply is a status.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_CLEAR_USER_MESSAGES, null, rStat);
        }

        public int CmdGetDatalogWithIndex(ELDENIA_PUSHED_DATALOG pRsp)
        {
            CEldeniaPDatalog pDatalog = new CEldeniaPDatalog(pRsp);
            // The pushed datalog reply is delivered into the caller's structure through this
            // wrapper.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_GET_PUSHED_DATALOG, null, pDatalog);
        }

        public int CmdCaret(ELDENIA_CARET pRsp)
        {
            CEldeniaCaret caret = new CEldeniaCaret(pRsp);
            // Sent with no payload. The reply is delivered into the caller's caret structure.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_CARET, null, caret);
        }

        public int CmdGetPushStatus(ELDENIA_PUSH_STATUS pRsp)
        {
            CEldeniaPStatus pStatus = new CEldeniaPStatus(pRsp);
            // Push status is read into the caller's structure. No payload is sent.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_GET_PUSH_STATUS, null, pStatus);
        }

        public int CmdGetDatalogIndex(ELDENIA_GET_DATALOG_INDEX pRsp)
        {
            CEldeniaGetDatalogIndex getDatalogIndex = new CEldeniaGetDatalogIndex(pRsp);
            // Reads the datalog index into the caller's structure. CmdSetDatalogIndex writes one
            // using a different structure type.
            return DoCommand(ELDENIA_COMMAND_TYPE.ELDENIA_CMD_GET_DATALOGINDEX, null, getDatalogIndex);
        }

        public int CmdGenerateLogRecords(ELDENIA_DATALOG startingLogRecord)
        {
            // Fills in the defaults: 10 for deltaTimestampSecs, 10000 for the starting sequence
            // number and 1 for the last argument.
            return CmdGenerateLogRecords(startingLogRecord, 10, 10000, 1);
        }

        public int CmdGenerateLogRecords(ELDENIA_DATALOG startingLogRecord, int deltaTimestampSecs)
        {
            // Keeps the caller's timestamp step and uses the defaults of 10000 for the starting
            // sequence number and 1 for the last argument.
            return CmdGenerateLogRecords(startingLogRecord, deltaTimestampSecs, 10000, 1);
        }

        public int CmdGenerateLogRecords(ELDENIA_DATALOG startingLogRecord, int deltaTimestampSecs, int startingSequenceNumber)
        {
            // Keeps the caller's timestamp step and starting sequence number, and passes 1 for the
            // last argument.
            return CmdGenerateLogRecords(startingLogRecord, deltaTimestampSecs, startingSequenceNumber, 1);
        }
        #endregion
    }
}

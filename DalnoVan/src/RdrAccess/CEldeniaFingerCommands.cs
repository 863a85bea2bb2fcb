/*
 * Maps each reader command to one call of the abstract DoCommand. Each call pairs a command-type
 * value with a wrapper for the outgoing data, or null when nothing is sent, and a wrapper that
 * receives the reply. Most commands come as a pair of overloads: the short one forwards null for
 * the status argument, and the long one wraps the caller's status in a CEldeniaFKStatus tagged
 * with that command's type. CmdGetUserByID, CmdGetNextUser and CmdPutUser instead call DoCommand
 * once per fragment, stop at the first result other than 1, and keep the largest tick count net
 * reports. They write that count back to net only when every fragment succeeded.
 */
using System;

using RalroVik;

namespace DalnoVan.RdrAccess
{
  public abstract partial class CEldeniaFingerCommands : CEldeniaReader
  {
    /// <summary>
    /// Receive-side fragment counters; in this class only mRxFragmentNum is read, through
    /// LibGetRxFragmentNum, and neither field is assigned here.
    /// </summary>
    protected byte mTotalRxFragments; /* total number of Rx fragments */
    protected byte mRxFragmentNum; /* Rx fragment number */
    /// <summary>
    /// Every command goes through this one call: the derived class sends cmdType with cmdData (null
    /// for commands with no payload) and fills rspData. Each Cmd method returns its int result
    /// unchanged, and the fragment loops treat 1 as success.
    /// </summary>
    protected abstract int DoCommand(ELDENIA_FK_COMMAND_TYPE cmdType, CEldeniaCmdData cmdData, CEldeniaRspData rspData);


    /// <summary>
    /// Each constructor only forwards to the matching CEldeniaReader constructor, with either a com
    /// handle or a network plus the reader address byte.
    /// </summary>
    public CEldeniaFingerCommands(CEldeniaComHandle com, byte addr) : base(com, addr) { }
    public CEldeniaFingerCommands(CEldeniaNetwork net, byte addr) : base(net, addr) { }
    public CEldeniaFingerCommands() : base() { }

    public override void Dispose()
    {
      base.Dispose();
      GC.SuppressFinalize(this);
    }

    public byte LibGetRxFragmentNum()
    {
      return mRxFragmentNum;
    }

    #region FingerCommands
    public int CmdGetStatus(ELDENIA_FK_STATUS srRsp)
    {
      // The command type given to each CEldeniaFKStatus is different for every command, so copy it with
      // care when adding a new one.
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SEND_STATUS_CRC);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SEND_STATUS_CRC, null, rsp);
    }

    /// <summary>
    /// The clear-code enum is passed to CEldeniaCmdDataSpecial as a single byte.
    /// </summary>
    public int CmdStatusClear(ELDENIA_FK_STATUS_CLEAR_CODE sClearCode, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_STATUS_CLEAR);
      CEldeniaCmdDataSpecial cmd = new CEldeniaCmdDataSpecial((byte)sClearCode);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_STATUS_CLEAR, cmd, rsp);
    }

    /// <summary>
    /// Short overload: forwards null for srRsp, so the caller has no status object to read back;
    /// the other short overloads below follow the same pattern.
    /// </summary>
    public int CmdDeleteUserByID(ELDENIA_FK_ID sID)
    {
      return (CmdDeleteUserByID(sID, null));
    }
    public int CmdDeleteUserByID(ELDENIA_FK_ID sID, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_DELETE_USER_BY_ID);
      // The ID travels as command data; CmdEnrollUser uses the same CEldeniaFingerKeyID wrapper.
      CEldeniaFingerKeyID cmd = new CEldeniaFingerKeyID(sID);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_DELETE_USER_BY_ID, cmd, rsp);
    }

    public int CmdClearUserDB()
    {
      return (CmdClearUserDB(null));
    }

    public int CmdClearUserDB(ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_CLEAR_USER_DB);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_CLEAR_USER_DB, null, rsp);
    }

    public int CmdSetIdleMode(UInt16 sSeconds)
    {
      return (CmdSetIdleMode(sSeconds, null));
    }

    public int CmdSetIdleMode(UInt16 sSeconds, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SET_IDLE_MODE);
      // Uses the two-argument CEldeniaCmdDataSpecial constructor with true, while
      // CmdMifareStdScanMad passes its UInt16 alone, so the two payloads are built by different
      // constructors.
      CEldeniaCmdDataSpecial cmd = new CEldeniaCmdDataSpecial(sSeconds, true);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SET_IDLE_MODE, cmd, rsp);
    }

    public int CmdResume()
    {
      return (CmdResume(null));
    }

    public int CmdResume(ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_RESUME);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_RESUME, null, rsp);
    }

    /// <summary>
    /// The same CEldeniaFKSetup wrapper is the reply here and the command data in CmdPutSetup;
    /// CEldeniaTimeDate is used the same way by CmdGetTime and CmdSetTime.
    /// </summary>
    public int CmdGetSetup(ELDENIA_FK_SETUP srRsp)
    {
      CEldeniaFKSetup rsp = new CEldeniaFKSetup(srRsp);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_SETUP, null, rsp);
    }

    public int CmdPutSetup(ELDENIA_FK_SETUP sSetup)
    {
      return CmdPutSetup(sSetup, null);
    }

    public int CmdPutSetup(ELDENIA_FK_SETUP sSetup, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_SETUP);
      CEldeniaFKSetup cmd = new CEldeniaFKSetup(sSetup);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_SETUP, cmd, rsp);
    }

    /// <summary>
    /// Reader info and time reads send no command data and fill the caller's object directly, so
    /// they have no status overload.
    /// </summary>
    public int CmdGetReaderInfo(ELDENIA_FK_READER_INFO srRsp)
    {
      CEldeniaFKReaderInfo rsp = new CEldeniaFKReaderInfo(srRsp);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_READER_INFO, null, rsp);
    }

    public int CmdGetTime(ELDENIA_TIME_DATE srRsp)
    {
      CEldeniaTimeDate rsp = new CEldeniaTimeDate(srRsp);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_TIME, null, rsp);
    }

    public int CmdSetTime(ELDENIA_TIME_DATE sTime)
    {
      return CmdSetTime(sTime, null);
    }

    public int CmdSetTime(ELDENIA_TIME_DATE sTime, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SET_TIME);
      CEldeniaTimeDate cmd = new CEldeniaTimeDate(sTime);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SET_TIME, cmd, rsp);
    }

    public int CmdBeeperCtrl(ELDENIA_FK_BEEPER_CTRL sBeeperCtrl)
    {
      return CmdBeeperCtrl(sBeeperCtrl, null);
    }

    public int CmdBeeperCtrl(ELDENIA_FK_BEEPER_CTRL sBeeperCtrl, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_BEEPER_CTRL);
      CEldeniaFKBeeperCtrl cmd = new CEldeniaFKBeeperCtrl(sBeeperCtrl);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_BEEPER_CTRL, cmd, rsp);
    }

    public int CmdLEDCtrl(ELDENIA_FK_LED_CTRL sLEDCtrl)
    {
      return CmdLEDCtrl(sLEDCtrl, null);
    }

    public int CmdLEDCtrl(ELDENIA_FK_LED_CTRL sLEDCtrl, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LED_CTRL);
      CEldeniaFKLedCtrl cmd = new CEldeniaFKLedCtrl(sLEDCtrl);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LED_CTRL, cmd, rsp);
    }

    /// <summary>
    /// This form reads the reply into a second test message; the next form reads it into a status
    /// tagged with the test-message type.
    /// </summary>
    public int CmdSendTestMsg(CEldeniaFKTestMsg sCmd, CEldeniaFKTestMsg sResp)
    {
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_TEST_MSG, sCmd, sResp);
    }

    public int CmdSendTestMsg(CEldeniaFKTestMsg sCmd, ELDENIA_FK_STATUS sStatus)
    {
      CEldeniaFKStatus status = new CEldeniaFKStatus(sStatus, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_TEST_MSG);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_TEST_MSG, sCmd, status);
    }

    public int CmdGetUserByID(ELDENIA_FK_ID sID, ELDENIA_FK_USER sUser)
    {
      return CmdGetUserByID(sID, sUser, 0);
    }

    /// <summary>
    /// Fetches one user record that may span several fragments; sHeaderOnly goes to both the reply
    /// and the request wrapper, and the short overload passes 0.
    /// </summary>
    public int CmdGetUserByID(ELDENIA_FK_ID sID, ELDENIA_FK_USER sUser, int sHeaderOnly)
    {
      int flashVer = GetFlashVersion();
      int maxMsgLen;
      // Example: flash version 20 or lower gives 1460-byte messages, so (1460 - 15) / 2 = 722
      // after integer division; version 21 and up gives (1280 - 15) / 2 = 632.
      // GetFKMsgFragMaxDataLen computes the same figure.
      if (flashVer <= 20)
        maxMsgLen = 1460;
      else
        maxMsgLen = 1280;

      int maxNumTlvs = (maxMsgLen - 15) / 2;
      CEldeniaFKUser user = new CEldeniaFKUser(sUser, sHeaderOnly, maxNumTlvs);
      CEldeniaFKUserReq request = new CEldeniaFKUserReq(sID, sHeaderOnly, 0);
      int rtnVal = 1; /* 1 ELDENIA_FK_OK */
      int lastCmdTicks = 0;
      // If the reply object already reports complete, no command is sent, but rtnVal is still 1,
      // so DecodeMessage runs and net's tick count is set to 0.
      if (!user.IsCompletelyReceived())
      {
        do
        {
          // Stops at the first failed exchange; the first pass always proceeds because rtnVal
          // starts at 1.
          if (rtnVal != 1) break;
          // While the request has fragments beyond its current number, both counters advance after
          // the call so the next pass asks for and stores the next fragment; otherwise the call
          // repeats with counters unchanged until the reply reports complete.
          if (request.mTotalFragments > request.mFragmentNum)
          {
            rtnVal = DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_USER_BY_ID, request, user);
            // Keeps the largest tick count over all fragments, not the last one; for example,
            // fragments taking 40, 95 and 60 leave lastCmdTicks at 95.
            int ticks = net.GetLastCommandTicks();
            if (ticks > lastCmdTicks)
              lastCmdTicks = ticks;
            request.mFragmentNum++;
            user.mFragmentNum++;
          }
          else
          {
            rtnVal = DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_USER_BY_ID, request, user);
            int ticks = net.GetLastCommandTicks();
            if (ticks > lastCmdTicks)
              lastCmdTicks = ticks;
          }
        }
        while (!user.IsCompletelyReceived());
      }
      // A failed fragment skips both DecodeMessage and SetLastCommandTicks.
      if (rtnVal == 1)
      {
        user.DecodeMessage();
        net.SetLastCommandTicks(lastCmdTicks);
      }
      return rtnVal;
    }


    public int CmdGetNextUser(ELDENIA_FK_USER sUser)
    {
      return CmdGetNextUser(sUser, 0, 0);
    }

    public int CmdGetNextUser(ELDENIA_FK_USER sUser, int sHeaderOnly)
    {
      return CmdGetNextUser(sUser, sHeaderOnly, 0);
    }

    /// <summary>
    /// Same fragment loop as CmdGetUserByID, but the reply wrapper gets 1 where that method passes
    /// the flash-based limit, the request carries no ID but sModifiedOnly and sUser, and the flash
    /// version is not read.
    /// </summary>
    public int CmdGetNextUser(ELDENIA_FK_USER sUser, int sHeaderOnly, int sModifiedOnly)
    {
      CEldeniaFKUser user = new CEldeniaFKUser(sUser, sHeaderOnly, 1);
      CEldeniaFKUserReq request = new CEldeniaFKUserReq(null, sHeaderOnly, sModifiedOnly, 1, sUser);

      int rtnVal = 1; /* 1 ELDENIA_FK_OK */
      int lastCmdTicks = 0;

      if (!user.IsCompletelyReceived())
      {
        do
        {
          if (rtnVal != 1) break;
          if (request.mTotalFragments > request.mFragmentNum)
          {
            rtnVal = DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_NEXT_USER, request, user);
            int ticks = net.GetLastCommandTicks();
            if (ticks > lastCmdTicks)
              lastCmdTicks = ticks;
            // Advanced together so the request and the reply stay on the same fragment number.
            request.mFragmentNum++;
            user.mFragmentNum++;
          }
          else
          {
            rtnVal = DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_GET_NEXT_USER, request, user);
            int ticks = net.GetLastCommandTicks();
            if (ticks > lastCmdTicks)
              lastCmdTicks = ticks;
          }
        }
        while (!user.IsCompletelyReceived());
      }
      if (rtnVal == 1)
      {
        user.DecodeMessage();
        net.SetLastCommandTicks(lastCmdTicks);
      }
      return rtnVal;
    }

    public int CmdPutUser(ELDENIA_FK_USER sUser)
    {
      return (CmdPutUser(sUser, 0, null));
    }

    public int CmdPutUser(ELDENIA_FK_USER sUser, int sHeaderOnly)
    {
      return CmdPutUser(sUser, sHeaderOnly, null);
    }

    /// <summary>
    /// Sends a user record in fragments; unlike the reads, the user wrapper is the command data and
    /// the replies are acknowledgements.
    /// </summary>
    public int CmdPutUser(ELDENIA_FK_USER sUser, int sHeaderOnly, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_USER);

      int flashVer = GetFlashVersion();
      int maxMsgLen;
      if (flashVer <= 20)
	maxMsgLen = 1460;
      else
	maxMsgLen = 1280;
      int maxNumTlvs = (maxMsgLen - 15) / 2;
      // Same flash-based limit as CmdGetUserByID: 722 up to version 20, 632 after.
      CEldeniaFKUser user = new CEldeniaFKUser(sUser, sHeaderOnly, maxNumTlvs);

      int rtnVal = 1; /* 1 = ELDENIA_FK_OK */
      int lastCmdTicks = 0;

      // The outgoing message is built once, before IsCompletelyTransmitted and the fragment
      // counters are read.
      user.BuildMessage();
      if (!user.IsCompletelyTransmitted())
      {
        do
        {
          if (rtnVal != 1) break;
          // Copied before the call so the acknowledgement gets the number of the fragment being
          // sent, before mFragmentNum is advanced.
          byte totalFragments = user.mTotalFragments;
          byte fragmentNum = user.mFragmentNum;
          if (totalFragments > fragmentNum)
          {
            // Intermediate fragments are answered into a CEldeniaFKFragmentAck built from this
            // reader and the current counts; only the final send uses rsp, so srRsp reflects just
            // the last exchange.
            CEldeniaFKFragmentAck fragAck = new CEldeniaFKFragmentAck(this, totalFragments, fragmentNum);
            rtnVal = DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_USER, user, fragAck);
            int ticks = net.GetLastCommandTicks();
            if (ticks > lastCmdTicks)
              lastCmdTicks = ticks;
            user.mFragmentNum++;
          }
          else
          {
            rtnVal = DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_USER, user, rsp);
            int ticks = net.GetLastCommandTicks();
            if (ticks > lastCmdTicks)
              lastCmdTicks = ticks;
          }
        }
        while (!user.IsCompletelyTransmitted());
      }
      // Tick write-back happens only on full success, the same rule as the reads.
      if (rtnVal == 1)
        net.SetLastCommandTicks(lastCmdTicks);

      return rtnVal;
    }

    public int CmdPutCardFormat(ELDENIA_FK_WIEGAND_FORMAT sWiegandFormat)
    {
      return CmdPutCardFormat(sWiegandFormat, null);
    }

    public int CmdPutCardFormat(ELDENIA_FK_WIEGAND_FORMAT sWiegandFormat, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_CARD_FMT);
      CEldeniaFKWiegandFormat cmd = new CEldeniaFKWiegandFormat(sWiegandFormat);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_PUT_CARD_FMT, cmd, rsp);
    }

    public int CmdClearCardFormatDB()
    {
      return (CmdClearCardFormatDB(null));
    }

    public int CmdClearCardFormatDB(ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_CLEAR_CARD_FMT_DB);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_CLEAR_CARD_FMT_DB, null, rsp);
    }

    public int CmdDeleteCardFormat(ushort sFormatNum)
    {
      return CmdDeleteCardFormat(sFormatNum, null);
    }

    /// <summary>
    /// Returns the same per-fragment limit the user loops compute, using the reader's current flash
    /// version.
    /// </summary>
    public int GetFKMsgFragMaxDataLen()
    {
      return GetFKMsgFragMaxDataLen(GetFlashVersion());
    }

    public int GetFKMsgFragMaxDataLen(int sFlashVersion)
    {
      if (sFlashVersion <= 20)
        return ((1460 - 15) / 2); /* equivalent to 722 */
      else
        return ((1280 - 15) / 2); /* equivalent to 632 */
    }

    /// <summary>
    /// One less than GetFKMsgFragMaxDataLen for the same flash version.
    /// </summary>
    public int GetFKMsgFirstFragMaxDataLen(int sFlashVersion)
    {
      if (sFlashVersion <= 20)
        return (((1460 - 15) / 2) - 1); /* equivalent to 721 */
      else
        return (((1280 - 15) / 2) - 1); /* equivalent to 631 */
    }

    public int CmdPutIClassKey(ELDENIA_FK_ICLASS_KEY sIClassKey)
    {
      return CmdPutIClassKey(sIClassKey, null);
    }

    public int CmdPutIClassKey(ELDENIA_FK_ICLASS_KEY sIClassKey, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LOAD_ICLASS_KEY);
      CEldeniaFKiClassKey cmd = new CEldeniaFKiClassKey(sIClassKey);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LOAD_ICLASS_KEY, cmd, rsp);
    }

    public int CmdSetSmartCardAutoUpdates(ELDENIA_FK_SMARTCARD_AUTO_UPDATES sAutoUpdates)
    {
      return (CmdSetSmartCardAutoUpdates(sAutoUpdates, null));
    }

    public int CmdSetSmartCardAutoUpdates(ELDENIA_FK_SMARTCARD_AUTO_UPDATES sAutoUpdates, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SET_SMARTCARD_AUTO_UPDATES);
      CEldeniaFKSmartCardAutoUpdates cmd = new CEldeniaFKSmartCardAutoUpdates(sAutoUpdates);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_SET_SMARTCARD_AUTO_UPDATES, cmd, rsp);
    }

    public int CmdPutDESFireKey(ELDENIA_FK_DESFIRE_KEY sDESFireKey)
    {
      return (CmdPutDESFireKey(sDESFireKey, null));
    }

    public int CmdPutDESFireKey(ELDENIA_FK_DESFIRE_KEY sDESFireKey, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LOAD_DESFIRE_KEY);
      CEldeniaFKDESFireKey cmd = new CEldeniaFKDESFireKey(sDESFireKey);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LOAD_DESFIRE_KEY, cmd, rsp);
    }

    public int CmdPutMifareKey(ELDENIA_FK_MIFARE_KEY sMifareKey)
    {
      return (CmdPutMifareKey(sMifareKey, null));
    }

    public int CmdPutMifareKey(ELDENIA_FK_MIFARE_KEY sMifareKey, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LOAD_MIFARE_KEY);
      CEldeniaFKMifareKey cmd = new CEldeniaFKMifareKey(sMifareKey);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_LOAD_MIFARE_KEY, cmd, rsp);
    }

    public int CmdMifareStdScanMad(UInt16 timeout)
    {
      return (CmdMifareStdScanMad(timeout, null));
    }

    public int CmdMifareStdScanMad(UInt16 timeout, ELDENIA_FK_STATUS srRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(srRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_MIFARE_SCAN_MAD);
      CEldeniaCmdDataSpecial cmd = new CEldeniaCmdDataSpecial(timeout);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_MIFARE_SCAN_MAD, cmd, rsp);
    }

    /// <summary>
    /// The MAD is read into the caller's raw buffer with no command data; CmdMifareStdPutMad sends
    /// a raw buffer the other way.
    /// </summary>
    public int CmdMifareStdGetMad(CEldeniaRawData spBuf)
    {
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_MIFARE_GET_MAD, null, spBuf);
    }

    public int CmdMifareStdPutMad(CEldeniaRawData spBuf)
    {
      // The status is built from a fresh local object, so the caller gets only the int result and
      // cannot read the status back.
      ELDENIA_FK_STATUS sStatus = new ELDENIA_FK_STATUS();
      CEldeniaFKStatus status = new CEldeniaFKStatus(sStatus, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_MIFARE_PUT_MAD);

      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_MIFARE_PUT_MAD, spBuf, status);
    }

    public int CmdEnrollUser(ELDENIA_FK_ID sID)
    {
      return CmdEnrollUser(sID, null);
    }

    public int CmdEnrollUser(ELDENIA_FK_ID sID, ELDENIA_FK_STATUS pRsp)
    {
      CEldeniaFKStatus rsp = new CEldeniaFKStatus(pRsp, (byte)ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_ENROLL_USER);
      CEldeniaFingerKeyID cmd = new CEldeniaFingerKeyID(sID);
      return DoCommand(ELDENIA_FK_COMMAND_TYPE.ELDENIA_FK_CMD_ENROLL_USER, cmd, rsp);
    }
    #endregion

    /// <summary>
    /// Only suppresses finalization; unlike Dispose, it does not run base cleanup.
    /// </summary>
    public void Destroy()
    {
      GC.SuppressFinalize(this);
    }
  }
}

/*
 * Carries one finger-key user through a fragmented exchange, using an unmanaged message buffer
 * allocated in Ctor. To send, BuildMessage encodes the user and works out the fragment count. Each
 * ToBinary then copies the next GetLen bytes and advances mBytesTransferred until
 * IsCompletelyTransmitted is true. To receive, each FromBinary appends a fragment until
 * IsCompletelyReceived is true, and then DecodeMessage fills the user from the buffer. Both
 * directions share mOverallMsgLen and mBytesTransferred, and BuildMessage resets them.
 */
using System;

namespace DalnoVan.RdrAccess
{
    public class CEldeniaFKUser : CEldeniaRspData
    {
        #region Member_Variables

        private ELDENIA_FK_USER mUser;

        /// <summary>
        /// When true, only the header is encoded, decoded and expected as the message length.
        /// </summary>
        private bool mbHeaderOnly;

        private bool mbMessageBuilt;

        private bool mbGetNext;

        /// <summary>
        /// Unmanaged buffer of ELDENIA_LEN_FK_USER + 2 bytes, owned by this object and released in
        /// Dispose.
        /// </summary>
        unsafe private byte* mMsgBuf;

        /// <summary>
        /// Total message bytes. It is 0 until BuildMessage runs or the first fragment arrives, and
        /// the completeness checks treat 0 as not done.
        /// </summary>
        private int mOverallMsgLen;

        private int mBytesTransferred;

        /// <summary>
        /// Data bytes per fragment. Fragment 1 carries one byte fewer, in both GetLen and the
        /// fragment count.
        /// </summary>
        private int mFKMsgFragMaxDataLen;

        #endregion

        #region Constructor_and_Destructor

        public CEldeniaFKUser(ELDENIA_FK_USER sUser, int sHeaderOnly, int sGetNext, int sFKMsgFragMaxDataLen) :
            base(0)
        {
            bool constructorIsOK = false;
            try
            {
                Ctor(sUser, sHeaderOnly, sGetNext, sFKMsgFragMaxDataLen);
                constructorIsOK = true;
            }
            finally
            {
                if (!constructorIsOK)
                {
                    //call destructor for the members constructed
                    Dispose();
                }
            }

        }

        public CEldeniaFKUser(ELDENIA_FK_USER sUser, int sHeaderOnly, int sFKMsgFragMaxDataLen) :
            base(0)
        {
            bool constructorIsOK = false;
            try             {
                Ctor(sUser, sHeaderOnly, 0, sFKMsgFragMaxDataLen);
                constructorIsOK = true;
            }
            finally
            {
                if (!constructorIsOK)
                {
                    //call destructor for the members constructed
                    Dispose();
                }
            }
        }

        public unsafe void Dispose()
        {
            if (this.mMsgBuf != null)
            {
                eldenia_custom.EldeniaCustom.delete(this.mMsgBuf);
                this.mMsgBuf = null;
            }
            GC.SuppressFinalize(this);
        }

        public override void Verify()
        {
            // mUser must be set here; a null user throws a NullReferenceException when its header
            // is read.
            eldenia_custom.EldeniaCustom.VerifyFKID(this.mUser.pUserHeader.pID);
        }

        public bool IsCompletelyTransmitted()
        {
            int msgLen = this.mOverallMsgLen;
            if ((0 != msgLen) && (this.mBytesTransferred >= msgLen)) return true; else return false;
        }

        public bool IsCompletelyReceived()
        {
            int msgLen = this.mOverallMsgLen;
            if ((0 != msgLen) && (this.mBytesTransferred >= msgLen)) return true; else return false;
        }

        public override ushort GetLen()
        {
            int retVal;
            int maxLen;
            int dataLeft;
            byte fragmentNumber = this.mFragmentNum;

            // Example with a fragment size of 100 and a 250-byte message: fragment 1 gets 99 bytes
            // and fragment 2 gets 100. On fragment 3 only 51 bytes are left, which is less than
            // 100, so 51 is returned.
            if (1 == fragmentNumber)
            {
                maxLen = this.mFKMsgFragMaxDataLen;
                maxLen = maxLen - 1;
            }
            else
            {
                maxLen = this.mFKMsgFragMaxDataLen;
            }

            dataLeft = this.mOverallMsgLen - this.mBytesTransferred;
            if (dataLeft < maxLen)
            {
                retVal = dataLeft;
            }
            else
            {
                // A full fragment: one byte short of the maximum for fragment 1, otherwise the
                // maximum.
                if (1 == fragmentNumber) retVal = this.mFKMsgFragMaxDataLen - 1; else retVal = this.mFKMsgFragMaxDataLen;
            }

            return ((ushort)retVal);
        }

        /// <summary>
        /// Encodes the user, big-endian, into the message buffer: the 46-byte header (sequence
        /// number, the 26 ID bytes and the algorithm, a flags byte with bit 0 dirty, bit 1
        /// no-finger enroll and bit 2 second finger is duress, template count, threshold,
        /// authority, time zone, then the effective and expiry dates as year (2), month, day,
        /// hour, minute), then both 800-byte templates unless header only; and counts the
        /// fragments it takes.
        /// </summary>
        public unsafe void BuildMessage()
        {
            if (this.mUser == null)
            {
                return;
            }
            ELDENIA_FK_USER_HEADER h = this.mUser.pUserHeader;
            this.Init(this.mMsgBuf);
            this.PutBE(h.seqNum);
            this.Put(h.pID.pStr, ELDENIA_FK_ID.ELDENIA_FK_LEN_ID);
            this.Put(h.pID.algorithm);
            this.Put((byte) ((h.bIsDirty ? 1 : 0) | (h.bIsNoFingerEnroll ? 2 : 0) | (h.bSecondFingerIsDuress ? 4 : 0)));
            this.Put(h.templateCount);
            this.Put(h.threshold);
            this.Put(h.authority);
            this.Put(h.timezone);
            this.Put(h.pEffective.pArray, 6);
            this.Put(h.pExpires.pArray, 6);
            if (!this.mbHeaderOnly)
            {
                for (int i = 0; i < ELDENIA_FK_USER.ELDENIA_NUM_TEMPLATES; i++)
                {
                    this.Put(this.mUser.pUserTemplate[i].str, ELDENIA_FK_TEMPLATE.ELDENIA_LEN_FK_TEMPLATE);
                }
            }
            // The count that the Put calls leave after Init on mMsgBuf becomes the message length.
            this.mOverallMsgLen = (int) this.count;
            this.mBytesTransferred = 0;
            int rest = this.mOverallMsgLen - (this.mFKMsgFragMaxDataLen - 1);
            // One fragment takes fragment size minus 1 bytes, and the rest is rounded up in
            // full-size fragments. For example, 250 bytes with size 100 gives rest 151 and 1 +
            // 250/100 = 3 fragments.
            this.mTotalFragments = (byte) (rest <= 0 ? 1 : 1 + (rest + this.mFKMsgFragMaxDataLen - 1) / this.mFKMsgFragMaxDataLen);
            this.mFragmentNum = 1;
            this.mbMessageBuilt = true;
        }

        /// <summary>
        /// Decodes the received message into the user, the reverse of BuildMessage; the seconds
        /// and weekday of the two dates are not sent and read as 0.
        /// </summary>
        public unsafe void DecodeMessage()
        {
            if (this.mUser == null)
            {
                return;
            }
            ELDENIA_FK_USER_HEADER h = this.mUser.pUserHeader;
            this.Init(this.mMsgBuf);
            h.seqNum = this.GetWordBE();
            this.Get(h.pID.pStr, ELDENIA_FK_ID.ELDENIA_FK_LEN_ID);
            h.pID.algorithm = this.GetByte();
            byte flags = this.GetByte();
            h.bIsDirty = (flags & 1) != 0;
            h.bIsNoFingerEnroll = (flags & 2) != 0;
            h.bSecondFingerIsDuress = (flags & 4) != 0;
            h.templateCount = this.GetByte();
            h.threshold = this.GetByte();
            h.authority = this.GetByte();
            h.timezone = this.GetByte();
            this.Get(h.pEffective.pArray, 6);
            // Bytes 6 and 7 of each date array are cleared because the message carries only 6
            // bytes per date.
            h.pEffective.pArray[6] = h.pEffective.pArray[7] = 0;
            this.Get(h.pExpires.pArray, 6);
            h.pExpires.pArray[6] = h.pExpires.pArray[7] = 0;
            if (!this.mbHeaderOnly)
            {
                for (int i = 0; i < ELDENIA_FK_USER.ELDENIA_NUM_TEMPLATES; i++)
                {
                    this.Get(this.mUser.pUserTemplate[i].str, ELDENIA_FK_TEMPLATE.ELDENIA_LEN_FK_TEMPLATE);
                }
            }
        }

        /// <summary>
        /// Appends one received fragment (rspLen data bytes) to the message; an empty fragment is
        /// refused, so a transfer cannot stall.
        /// </summary>
        public override unsafe int FromBinary(byte* b)
        {
            if (0 == this.mOverallMsgLen)
            {
                // The first fragment sets the expected total from the header-only flag.
                this.mOverallMsgLen = this.mbHeaderOnly ? ELDENIA_FK_USER_HEADER.ELDENIA_LEN_FK_USER_HEADER : ELDENIA_FK_USER.ELDENIA_LEN_FK_USER;
            }
            // Free space is measured against the full user length whatever the header-only flag
            // says, and a longer rspLen is clipped to it.
            int room = ELDENIA_FK_USER.ELDENIA_LEN_FK_USER - this.mBytesTransferred;
            int n = this.rspLen < room ? this.rspLen : room;
            if (n <= 0)
            {
                return 0;
            }
            Buffer.MemoryCopy(b, this.mMsgBuf + this.mBytesTransferred, room, n);
            this.mBytesTransferred += n;
            return 1;
        }

        /// <summary>
        /// Sends the next GetLen bytes of the built message.
        /// </summary>
        public override unsafe int ToBinary(byte* b)
        {
            // Before BuildMessage, both counters are 0, so with a fragment size above 1 GetLen
            // returns 0 and nothing is copied.
            int n = this.GetLen();
            Buffer.MemoryCopy(this.mMsgBuf + this.mBytesTransferred, b, n, n);
            this.mBytesTransferred += n;
            return 1;
        }

        unsafe private void Ctor(ELDENIA_FK_USER sUser, int sHeaderOnly, int sGetNext, int sFKMsgFragMaxDataLen)
        {
            this.mUser = sUser;
            // Only the exact value 1 turns a flag on; any other int means false.
            this.mbHeaderOnly = 1 == sHeaderOnly ? true : false;
            this.mbGetNext = 1 == sGetNext ? true : false;
            this.mbMessageBuilt = false;

            this.mMsgBuf = (byte*) eldenia_custom.EldeniaCustom.@new((uint)ELDENIA_FK_USER.ELDENIA_LEN_FK_USER + 2);
            this.mOverallMsgLen = 0;
            this.mBytesTransferred = 0;
            this.mFKMsgFragMaxDataLen = sFKMsgFragMaxDataLen;
        }

        #endregion
   }
}

using System;

namespace DalnoVan.RdrAccess
{
    /// <summary>
    /// Builds or receives one user as a sequence of fragments, tracking the overall length and how
    /// many bytes have been transferred.
    /// </summary>
    public class CEldeniaFKUser : CEldeniaRspData
    {
        #region Member_Variables

        private ELDENIA_FK_USER mUser;

        private bool mbHeaderOnly;

        private bool mbMessageBuilt;

        private bool mbGetNext;

        unsafe private byte* mMsgBuf;

        private int mOverallMsgLen;

        private int mBytesTransferred;

        private int mFKMsgFragMaxDataLen;

        #endregion

        #region Constructor_and_Destructor

        public CEldeniaFKUser(ELDENIA_FK_USER sUser, int sHeaderOnly, int sGetNext, int sFKMsgFragMaxDataLen) :
            base((ushort) 0)
        {
            // Ctor allocates the message buffer; if it throws, Dispose frees whatever was already
            // set.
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
            base((ushort)0)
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
                eldenia_custom.EldeniaCustom.delete((void*)this.mMsgBuf);
            }
            GC.SuppressFinalize(this);
        }

        public void Verify()
        {
            eldenia_custom.EldeniaCustom.os(this.mUser.pUserHeader.pID);
        }

        /// <summary>
        /// While the overall length is still 0, the message counts as unfinished, whatever has been
        /// transferred.
        /// </summary>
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

        /// <summary>
        /// Returns this fragment's data length. Fragment 1 carries one byte less than the others.
        /// Example: with a maximum of 64 and 100 bytes left, fragment 1 carries 63 and later
        /// fragments carry 64. The final fragment carries whatever remains.
        /// </summary>
        public override ushort GetLen()
        {
            int retVal;
            int maxLen;
            int dataLeft;
            byte fragmentNumber = this.mFragmentNum;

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
                if (1 == fragmentNumber) retVal = this.mFKMsgFragMaxDataLen - 1; else retVal = this.mFKMsgFragMaxDataLen;
            }

            return ((ushort)retVal);
        }

        unsafe private void Ctor(ELDENIA_FK_USER sUser, int sHeaderOnly, int sGetNext, int sFKMsgFragMaxDataLen)
        {
            this.mUser = sUser;
            // Only the value 1 counts as true; 2 or -1 mean false.
            int headerOnly = 1 == sHeaderOnly ? 1 : 0;
            this.mbHeaderOnly = headerOnly > 0 ? true : false;
            int getNext = 1 == sGetNext ? 1 : 0;
            this.mbGetNext = getNext > 0 ? true : false;
            this.mbMessageBuilt = false;

            // Two bytes more than the fixed user length, leaving room beyond the record itself.
            byte* buf = (byte*) eldenia_custom.EldeniaCustom.@new((uint)ELDENIA_FK_USER.ELDENIA_LEN_FK_USER + 2);
            this.mMsgBuf = buf;
            this.mOverallMsgLen = 0;
            this.mBytesTransferred = 0;
            this.mFKMsgFragMaxDataLen = sFKMsgFragMaxDataLen;
        }

        #endregion
   }
}

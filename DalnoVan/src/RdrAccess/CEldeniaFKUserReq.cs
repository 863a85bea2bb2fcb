/*
 * Builds the request for a finger-key user. By ID it is 27 bytes (26 ID bytes plus the algorithm);
 * as get-next it is 3 bytes (a two-byte sequence number plus a modified-only flag). Only fragment
 * 1 has content: GetLen, ToBinary and GetAsciiTotalFragments report nothing beyond it.
 */
namespace DalnoVan.RdrAccess
{
    public class CEldeniaFKUserReq : CEldeniaCmdData
    {
        #region instance_variables
        ELDENIA_FK_ID mID;

        bool mbHeaderOnly;

        bool mbModifiedOnly;

        bool mbGetNext;

        /// <summary>
        /// Read only for its header's sequence number in a get-next request.
        /// </summary>
        ELDENIA_FK_USER mUser;
        #endregion

        #region public_constants
        public const int ELDENIA_FK_GET_USER_CMD_LEN = 27;

        public const int ELDENIA_FK_GET_NEXT_USER_CMD_LEN = 3;
        #endregion

        #region public_methods
        public CEldeniaFKUserReq(ELDENIA_FK_ID sID, int sHeaderOnly, int sGetNext)
        {
            Ctor(sID, sHeaderOnly, 0, sGetNext, null);
        }

        public CEldeniaFKUserReq(ELDENIA_FK_ID sID, int sHeaderOnly, int sModifiedOnly, int sGetNext, ELDENIA_FK_USER sUser)
        {
            Ctor(sID, sHeaderOnly, sModifiedOnly, sGetNext, sUser);
        }

        /// <summary>
        /// Fragment 1 only, big-endian. Get user: the 26 ID bytes and the algorithm. Get next: the
        /// sequence number of sUser's header (0xFFFF without one) and 1 for modified users only.
        /// </summary>
        public override unsafe int ToBinary(byte* b)
        {
            this.Init(b);
            // Fragments after the first write nothing but still report success.
            if (1 != this.mFragmentNum)
            {
                return 1;
            }
            if (!mbGetNext)
            {
                // A null ID is passed to Put as a null array with the full ID length, and the
                // algorithm byte is written as 0.
                this.Put(mID == null ? null : mID.pStr, ELDENIA_FK_ID.ELDENIA_FK_LEN_ID);
                this.Put(mID == null ? (byte) 0 : mID.algorithm);
            }
            else
            {
                this.PutBE(mUser == null ? (ushort) 0xFFFF : mUser.pUserHeader.seqNum);
                this.Put((byte) (mbModifiedOnly ? 1 : 0));
            }
            return 1;
        }

        public override ushort GetLen()
        {
            ushort length = 0;
            if (1 == this.mFragmentNum)
            {
                length = mbGetNext == false ? (ushort)ELDENIA_FK_GET_USER_CMD_LEN : (ushort)(ELDENIA_FK_GET_NEXT_USER_CMD_LEN);
            }
            return length;
        }

        public override byte GetAsciiTotalFragments()
        {
            // Returns the ASCII digit character, not a number: '1' on fragment 1 and '0'
            // otherwise.
            return (byte)((1 == this.mFragmentNum) ? '1' : '0');
        }

        private void Ctor(ELDENIA_FK_ID sID,
                      int sHeaderOnly,
                      int sModifiedOnly,
                      int sGetNext,
                      ELDENIA_FK_USER sUser)
        {
            this.mID = sID;
            this.mbHeaderOnly = 1 == sHeaderOnly ? true : false;
            this.mbModifiedOnly = 1 == sModifiedOnly ? true : false;
            this.mbGetNext = 1 == sGetNext ? true : false;
            this.mUser = sUser;
            // Records 3 fragments for a full user and 1 for a header-only request. The request
            // itself always fits in one.
            this.mTotalFragments = mbHeaderOnly == false ? (byte)3 :(byte)1;
            this.mFragmentNum = 1;
        }
        #endregion
    }
}

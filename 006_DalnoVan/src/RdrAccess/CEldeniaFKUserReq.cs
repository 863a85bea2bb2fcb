namespace DalnoVan.RdrAccess
{
    /// <summary>
    /// A request for a user. A header-only request uses one fragment, a full request uses three.
    /// </summary>
    public class CEldeniaFKUserReq : CEldeniaCmdData
    {
        #region instance_variables
        ELDENIA_FK_ID mID;

        bool mbHeaderOnly;

        bool mbModifiedOnly;

        bool mbGetNext;

        ELDENIA_FK_USER mUser;
        #endregion

        #region public_constants
        public const int ELDENIA_FK_GET_USER_CMD_LEN = 27;

        public const int ELDENIA_FK_GET_NEXT_USER_CMD_LEN = 3;
        #endregion

        #region public_methods
        /// <summary>
        /// Only fragment 1 carries command bytes: 27 for a get-user request, 3 for a get-next
        /// request. Every later fragment has length 0.
        /// </summary>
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
            // Returns an ASCII digit, not a number: '1' on the first fragment, '0' on every other.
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
            this.mTotalFragments = mbHeaderOnly == false ? (byte)3 :(byte)1;
            this.mFragmentNum = 1;
        }
        #endregion
    }
}

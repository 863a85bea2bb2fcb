/*
 * Acknowledgement for one fragment of a finger-key transfer. It carries no payload and counts as
 * matched when the reader's received fragment number is the next one after this fragment.
 */
namespace DalnoVan.RdrAccess
{
    public class CEldeniaFKFragmentAck : CEldeniaRspData
    {
        #region Instance_variables

        private CEldeniaFingerCommands mFingerReader;

        #endregion

        public CEldeniaFKFragmentAck(CEldeniaFingerCommands sReader, int sTotalFragments, int sFragmentNum) :
            base(0)
        {
            bool constructorIsOK = false;
            try
            {
                // Both values are cast to byte, so numbers above 255 wrap.
                this.mTotalFragments = (byte)sTotalFragments;
                this.mFragmentNum = (byte)sFragmentNum;
                this.mFingerReader = sReader;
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

        unsafe public override int FromBinary(byte* sBuf)
        {
             int retVal = 0;
             // The buffer is ignored. For example, acknowledging fragment 2 succeeds only when
             // LibGetRxFragmentNum returns 3.
             if (mFingerReader.LibGetRxFragmentNum() == mFragmentNum + 1)
             {
                  retVal = 1;
             }
             return retVal;
        }
    }
}

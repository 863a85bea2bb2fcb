using System;

namespace DalnoVan.RdrAccess
{
    public class CEldeniaFKTestMsg : CEldeniaRspData
    {
        #region Instance_Variables

        public unsafe byte* mpData;
        public int mDataLength;

        #endregion

        /// <summary>
        /// Allocates a native data buffer of sDataLength bytes, which Dispose frees.
        /// </summary>
        public unsafe CEldeniaFKTestMsg(int sDataLength) :
            base((ushort)sDataLength)
	        {
		          bool constructorIsOK = false;
		          try
		          {
			          this.mDataLength = sDataLength;
			          mpData = (byte*)eldenia_custom.EldeniaCustom.@new((uint)sDataLength);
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

        /// <summary>
        /// This method hides the base Dispose instead of overriding it, so a call made through a
        /// base-class reference does not free mpData.
        /// </summary>
        public unsafe void Dispose()
        {
             if (this.mpData != null)
             {
                  eldenia_custom.EldeniaCustom.delete((void*)this.mpData);
             }
             GC.SuppressFinalize(this);
        }
    }
}

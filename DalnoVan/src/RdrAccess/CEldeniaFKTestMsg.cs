/*
 * Test message whose payload is an unmanaged buffer of the given length, allocated in the
 * constructor and freed by Dispose. ToBinary sends the whole buffer, and FromBinary copies a reply
 * into it.
 */
using System;

namespace DalnoVan.RdrAccess
{
    public class CEldeniaFKTestMsg : CEldeniaRspData
    {
        #region Instance_Variables

        public unsafe byte* mpData;
        public int mDataLength;

        #endregion

        public unsafe CEldeniaFKTestMsg(int sDataLength) :
            base((ushort)sDataLength)
	        {
		          bool constructorIsOK = false;
		          try
		          {
			          this.mDataLength = sDataLength;
			          // The length is also passed to the base as a ushort, so a length above 65535
			          // gives the base a wrapped value while this buffer keeps the full size.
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
        /// The reply, rspLen bytes at most mDataLength, goes to mpData.
        /// </summary>
        public override unsafe int FromBinary(byte* b)
        {
            // Copies the smaller of rspLen and the buffer size. For example, a 10-byte reply into
            // a 64-byte buffer copies 10 bytes and leaves the other 54 as they were.
            int n = this.rspLen < this.mDataLength ? this.rspLen : this.mDataLength;
            Buffer.MemoryCopy(b, this.mpData, this.mDataLength, n);
            return 1;
        }

        public override unsafe int ToBinary(byte* b)
        {
            // Always copies mDataLength bytes, whatever rspLen is, so b must have room for all of
            // them.
            Buffer.MemoryCopy(this.mpData, b, this.mDataLength, this.mDataLength);
            return 1;
        }

        public unsafe void Dispose()
        {
             // The pointer is set to null after it is freed, so a second Dispose call does
             // nothing.
             if (this.mpData != null)
             {
                  eldenia_custom.EldeniaCustom.delete(this.mpData);
                  this.mpData = null;
             }
             GC.SuppressFinalize(this);
        }
    }
}

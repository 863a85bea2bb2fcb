/*
 * Holds a payload in an unmanaged buffer of maxbuf bytes from Marshal.AllocHGlobal and moves bytes
 * between it, the reply and managed arrays. FromBinary copies up to rspLen reply bytes in, and
 * ToBinary copies the first GetLen bytes (userCmdLen) out; each copy is clipped to mMaxBufLen. The
 * other members read and write the buffer by index with bounds checks, copy it into managed
 * arrays, or fill it from arrays of exactly 4096 or 97 bytes. Reset moves the base cursor back to
 * the buffer start.
 */
#define UNSAFE
#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// CEldeniaRawData class. See <SOCKETUDFMAD.H>
	/// </summary>
	public class CEldeniaRawData : CEldeniaRspData
	{
		unsafe public byte *data=null;

		/// <summary>
		/// Allocated size of data; every copy, index check and returned array is clipped to it.
		/// </summary>
		public ushort mMaxBufLen = 0;
		/// <summary>
		/// Returned by GetLen, so it sets how many bytes ToBinary sends, not the buffer size.
		/// </summary>
		public ushort userCmdLen = 0;
		/// <summary>
		/// The only array length SetMadData accepts.
		/// </summary>
		public const ushort ELDENIA_FK_LEN_MIFARE_MAD_SECTOR = 97;

		unsafe public CEldeniaRawData(
			ushort maxbuf,
			ushort userLen)
			: base(maxbuf)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				userCmdLen = userLen;
				// AllocHGlobal does not zero memory, so bytes never written or received hold
				// whatever the allocation held.
				data = (byte *) Marshal.AllocHGlobal(maxbuf).ToPointer();
				mMaxBufLen = maxbuf;
				// Starts the base cursor at the buffer start, the same state Reset restores.
				p = data;
				count = 0;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		}

		public override ushort GetLen()
		{
			return userCmdLen;
		}

		/// <summary>
		/// Copies the reply, rspLen bytes at most mMaxBufLen, into data.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			// Example: rspLen 120 with mMaxBufLen 100 copies 100 bytes, and the rest of the reply
			// is dropped.
			int n = this.rspLen < this.mMaxBufLen ? this.rspLen : this.mMaxBufLen;
			Buffer.MemoryCopy(b, this.data, this.mMaxBufLen, n);
			return 1;
		}

		/// <summary>
		/// Sends the first GetLen bytes of data.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			// Example: userCmdLen 10 with a 64-byte buffer sends 10 bytes; userCmdLen 80 would
			// send only 64.
			int n = this.GetLen() < this.mMaxBufLen ? this.GetLen() : this.mMaxBufLen;
			Buffer.MemoryCopy(this.data, b, n, n);
			return 1;
		}

		public unsafe void Reset()
		{
			this.p = this.data;
			this.count = 0;
		}

		public unsafe byte[] GetRespDataAsByteArray()
		{
		      byte[] bytesToReturn;
		      // Sized from the last reply's length rather than the buffer, clipped so it never
		      // reads past the allocation.
		      ushort sLength = rspLen;
		      if (sLength > this.mMaxBufLen)
		      {
		            sLength = this.mMaxBufLen;
		      }
		      
		      bytesToReturn = new byte[sLength];
		      
		      for (int i=0; i < sLength; i++)
		      {
		          bytesToReturn[i] = this.data[i];
		      }
		      return bytesToReturn;      
		}

		public unsafe byte[] GetDataAsByteArray(ushort sLengthOfReturnedArray)
		{
		      int i;
		      ushort lengthOfArray;
		      ushort sLength;
		      byte [] bytes;
		      
		      // Unlike GetRespDataAsByteArray, this ignores rspLen and returns the smaller of the
		      // requested length and mMaxBufLen.
		      sLength = this.mMaxBufLen;
		      
		      if (sLengthOfReturnedArray < sLength)
		      {
		            lengthOfArray = sLengthOfReturnedArray;
		      }
		      else
		      {
		            lengthOfArray = sLength;
		      }
		      bytes = new byte[lengthOfArray];
		      for (i = 0; i < lengthOfArray; i++)
		      {
		            bytes[i] = this.data[i];
		      }
		      return bytes;
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetData(int index, byte sData)
		{
			bool status = false;

			// An index outside 0..mMaxBufLen-1 returns false and leaves the buffer unchanged.
			if ((index >= 0) && (index < this.mMaxBufLen))
			{
				data[index] = sData;
				status = true;
			}
			return (status);
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetData(byte[] sData)
		{
		     int i;
		     bool returnValue = false;
		     
		     // Any array length other than 4096, or a buffer smaller than 4096, returns false
		     // without writing anything.
		     if (sData.Length == 4096 && this.mMaxBufLen >= 4096)
		     {
		           for (i = 0; i < 4096; i++)
		           {
		                 this.data[i] = sData[i];
		           }
		           returnValue = true;
		     }
		     return returnValue;
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetMadData(byte[] sData)
		{
		     int i;
		     bool returnValue = false;
		     
		     // Same all-or-nothing rule as the 4096-byte overload, for arrays of exactly 97 bytes.
		     if (sData.Length == ELDENIA_FK_LEN_MIFARE_MAD_SECTOR && this.mMaxBufLen >= ELDENIA_FK_LEN_MIFARE_MAD_SECTOR)
		     {
		           for (i = 0; i < ELDENIA_FK_LEN_MIFARE_MAD_SECTOR; i++)
		           {
		                 this.data[i] = sData[i];
		           }
		           returnValue = true;
		     }
		     return returnValue;
		}

		public unsafe byte GetData(int index)
		{
			byte b = 0;

			// An out-of-range index returns 0, which a caller cannot tell apart from a stored
			// zero.
			if ((index >= 0) && (index < this.mMaxBufLen))
			{
				b = data[index];
			}
			return (b);
		}
		
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class
} // namespace
#pragma warning restore 1591

using System;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// A fingerprint "ID" here (ELDENIA_FK_ID) is defined as a NTBS
	/// (NULL Terminated Byte String - a sequence
	/// of bytes, always in memory addresses validly accessible that are either a NULL "\x00"
	/// or one less than the allocated memory block, these are kindof an abuse of the term Padding.
	/// </summary>
	/// 
	#region All the other types I need HEre---ELDENIA_FK_BEEPER_CTRL, etc
	public class ELDENIA_FK_ID
	{
		// calling this the "prefix" for more obvious usage clarity
		public const int ELDENIA_FK_LEN_ID = 26;
		/// <summary>
		/// One byte is always kept for the terminating zero, so at most 25 characters are stored.
		/// </summary>
		public static int ELDENIA_FK_LEN_ID_MAX = ELDENIA_FK_LEN_ID - 1;

		public unsafe byte *pStr;

		/// <summary>
		/// The ID algorithm, 0 to ELDENIA_FK_LAST_ID_ALG; sent after the 26 ID bytes.
		/// </summary>
		public byte algorithm;

		/// <summary>
		/// The buffer is zeroed so an unset ID reads as an empty string.
		/// </summary>
		public unsafe ELDENIA_FK_ID() //constructor
		{
			int i;
			void *p = Module1.@new(ELDENIA_FK_LEN_ID);
			this.pStr = (byte *)p;
			i = 0;
			do 
			{
				*((sbyte *)p + i) = 0;
				i++;
			} while ( i < ELDENIA_FK_LEN_ID );
		}

		[return : MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetID(string spStr)
		{
			int i;
			sbyte *p;
			bool result = false;
			if(spStr != null)
			{
				System.IntPtr ip = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(spStr);
				p = (sbyte *)ip.ToPointer();
				i = 0;
				if(0 < spStr.Length)
				{
					while ( true ) 
					{
						// Longer input is cut off at ELDENIA_FK_LEN_ID_MAX characters; for example a
						// 30-character string keeps 25 characters, with the zero at index 25.
						if(i >= ELDENIA_FK_LEN_ID_MAX)
						{
							break;
						}
						*(this.pStr + i) = (byte)*(p + i);
						i++;
						if(i >= spStr.Length)
						{
							break;
						}
					}
				}
				// This check always holds because i never exceeds ELDENIA_FK_LEN_ID_MAX, so a non-null
				// string always returns true and null returns false.
				if ( i < ELDENIA_FK_LEN_ID )
				{
					*((sbyte *)this.pStr + i) = 0;
					result = true;
				}
				IntPtr freeSt = new System.IntPtr(p);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(freeSt);
			}
			return result;
		}
		public unsafe ELDENIA_FK_ID Clone()
		{
			int i;
			ELDENIA_FK_ID result = new ELDENIA_FK_ID();
			i = 0;
			byte * target = result.pStr;
			// All ELDENIA_FK_LEN_ID bytes are copied, including any past the terminator, so the clone
			// is byte-identical.
			do 
			{
				target[i] = this.pStr[i];
				i++;
			} while ( i < ELDENIA_FK_LEN_ID );
			result.algorithm = this.algorithm;
			return result;
		}

		public unsafe void Copy(ELDENIA_FK_ID pID)
		{
			// A null source leaves this ID unchanged.
			if ( pID != null )
			{
				int i = 0;
				do 
				{
					this.pStr[i] = pID.pStr[i];
					i++;
				} while ( i < ELDENIA_FK_LEN_ID );
				this.algorithm = pID.algorithm;
			}
		}

		public unsafe void Dispose()
		{
			byte *t = this.pStr;
			if(t != null)
			{
				Module1.delete(t);
				this.pStr = null;
			}
			GC.SuppressFinalize(this);
		}

	}

	public class ELDENIA_FK_BEEPER_CTRL
	{
        public const int ELDENIA_LEN_FK_BEEPER_CTRL = 2;
        public byte beepDuration;
        public byte numBeeps;
	}




	///<summary>
	///functions used by development and diagnostic test utility programs
	///</summary>
	public class ELDENIA_FK_LED_CTRL
	{
        public const int ELDENIA_LEN_FK_LED_CTRL = 3;
		/* sets the condition of the indicator LED on the chip board*/
		public ELDENIA_FK_LED_OPER_TYPE LEDOper;
		/* defines how fast the LEDs should flash (modulate with a 50% duty cycle) */
		public byte flashRateUnits;
		/* defines how long, in seconds, to flash the LEDs before reverting to idle mode. */
		public byte maxDurationSec;
	}




	public class ELDENIA_FK_STATUS
	{
		public byte sysStat0;
		public byte sysStat1;
		public byte sysStat2;

		public bool fpt_coldBoot;
		/* whether a cold software reset occurred (one received from host only). */
		public bool fpt_hostLocked;
		/* whether host Lock is engaged (i.e. no more commands from host may be executed). */
		public bool tamper;
		/* whether unit has been tampered with since last reset. */
		public bool dbase_full;
		/* whether unit can hold any more users without overwriting one. */
		public bool dbase_empty;
		/* whether there are no users enrolled. */
		public bool user_rec_mod;
		/* whether the user record (host Lock status and the database) have been modified). */
		public bool duress_detected;
		/* whether a duress has been detected during a verification or identification. */
		public bool setups_modified;
		/* whether any of the parameters have been modified since last reset. */
		public bool cmd_bsy;
		/* whether an enrollment or scan is in process. */
	}

	// this makes it easier to pass necessary length for input or output buffers
	public class ELDENIA_FK_MAC_ADDR
	{
		/// <summary>
		/// Bytes are stored in network order, with pAddr[0] as the most significant.
		/// </summary>
		public const int ELDENIA_FK_MAC_ADDR_LEN = 6; // this is a hard limit, the MAC addr is by definition 6 bytes.

		/* pAddr[0] holds the MSB, and pAddr[5] holds the LSB. */
		public unsafe byte *pAddr;
		/// <summary>
		/// constructor
		/// </summary>
		public unsafe ELDENIA_FK_MAC_ADDR()
		{
			int i;
			void *p = Module1.@new(ELDENIA_FK_MAC_ADDR_LEN);
			this.pAddr = (byte *)p; 
			i = 0;
			do 
			{
				*((sbyte *)p + i) = 0;
				i++;
			} while ( i < ELDENIA_FK_MAC_ADDR_LEN );
		}

		public unsafe void Dispose()
		{
			byte *t = this.pAddr;
			if(t != null)
			{
				Module1.delete(t);
				this.pAddr = null;
			}
			GC.SuppressFinalize(this);
		}
	}

	public class ELDENIA_FK_PROM_DATE
	{
		public const int ELDENIA_FK_PROM_DATE_LEN = 21;
		public unsafe byte *pStr;
		/// <summary>
		/// constructor.
		/// </summary>
		public unsafe ELDENIA_FK_PROM_DATE()
		{
			int i = 0;
			void *p = Module1.@new(ELDENIA_FK_PROM_DATE_LEN);
			this.pStr = (byte *)p; 
			do 
			{
				*((sbyte *)p + i) = 0;
				i++;
			} while ( i < ELDENIA_FK_PROM_DATE_LEN );
		}

		public unsafe void Dispose()
		{
			byte *t = this.pStr;
			if(t != null)
			{
				Module1.delete(t);
				this.pStr = null;
			}
			GC.SuppressFinalize(this);
		}

		//
		//returns the version read from xx.xx as (whole part * 100 + fraction part) (not  exposed to API)
		//

		public unsafe int GetFlashVersion()
		{
			// Reads at most the first five bytes, stopping at a zero. Digits before the '.' form
			// the whole part and digits after it the fraction; non-digits are skipped. For example
			// "02.15" gives 215, while "2.5" gives 205 because the fraction is read as a plain
			// number.
			int b;
			int index;
			int hundredths;
			int retVal = 0;
			hundredths = 0;
			bool hitDecimalPoint = false; // init

			b = 255; /* != 0 */
			index = 0;

			while(b!= 0)
			{
				b = *(byte *)(pStr + index);
				if ( b == 46 ) // is a '.'
				{
					hitDecimalPoint = true;
				}
				else if ( (byte)(b - 48) <= 9u ) //is b a digit '0'-'9'
				{
					if ( !hitDecimalPoint )
					{
						retVal = b + retVal * 10 - 48;
					}
					else
					{
						hundredths = b + hundredths * 10 - 48;
					}
				}
				++index;
				// only the first five characters (xx.xx) are examined
				if(index >= 5)
				{
					break;
				}
			}
			return retVal * 100 + hundredths;
		}
	}

	public class ELDENIA_FK_MODEL_NAME
	{
		public unsafe byte *pStr;
		public const int ELDENIA_FK_MODEL_NAME_LEN = 21;
		// constructor
		public unsafe ELDENIA_FK_MODEL_NAME()
		{
			int i;
			void *p = Module1.@new(ELDENIA_FK_MODEL_NAME_LEN);
			this.pStr = (byte *)p;
			i = 0;
			do 
			{
				*(sbyte *)((byte *)p + i) = 0;
				i++;
			} while ( i < ELDENIA_FK_MODEL_NAME_LEN );
		}

		public unsafe void Set ( string sStr )
		{
			int i;

			if(sStr != null)
			{
				IntPtr ip;
				sbyte *p;
				ip = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(sStr);
				p = (sbyte *)ip.ToPointer();
				i = 0;
				if(0 < sStr.Length)
				{
					while ( true )
					{
						// Input is cut off at 20 characters so index 20 can hold the terminator.
						if(i >= ELDENIA_FK_MODEL_NAME_LEN - 1)
						{
							break;
						}
						*(this.pStr + i) = *(byte *)(p + i);
						i++;
						if(i >= sStr.Length)
						{
							break;
						}
					}
				}
				*((sbyte *)this.pStr + i) = 0;
				IntPtr freePtr = new IntPtr(p);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(freePtr);
			}
		}

		public unsafe void Dispose()
		{
			byte *t = this.pStr;
			if(t != null)
			{
				Module1.delete(t);
				this.pStr = null;
			}
			GC.SuppressFinalize(this);
		}
	}

	public class ELDENIA_FK_VERSION_ID
	{
		public const int ELDENIA_FK_VERSION_ID_LEN = 21;
		public unsafe byte *pStr;
		// constructor
		public unsafe ELDENIA_FK_VERSION_ID()
		{
			int i;
			void *p = Module1.@new(ELDENIA_FK_VERSION_ID_LEN);
			this.pStr = (byte *)p;
			i = 0;
			do 
			{
				*((sbyte *)p + i) = 0;
				i++;
			} while ( i < ELDENIA_FK_VERSION_ID_LEN );
		}

		public unsafe void Set( string sStr )
		{
			int i;
			if( sStr != null )
			{
				IntPtr ip;
				sbyte *p;
				ip = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(sStr);
				p = (sbyte *)ip.ToPointer();
				i = 0;
				if(0 < sStr.Length)
				{
					while ( true ) 
					{
						// Input is cut off at 20 characters so the terminator fits; null input
						// leaves the buffer unchanged.
						if(i >= ELDENIA_FK_VERSION_ID_LEN - 1)
						{
							break;
						}
						*(this.pStr + i) = (byte)*(p + i);
						i++;
						if(i >= sStr.Length)
						{
							break;
						}
					}
				}
				*((sbyte *)this.pStr + i) = 0;
				IntPtr freePtr = new System.IntPtr(p);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(freePtr);
			}
		}

		public unsafe void Dispose()
		{
			byte *t = this.pStr;
			if(t != null)
			{
				Module1.delete(t);
				this.pStr = null;
			}
			GC.SuppressFinalize(this);
		}
	}

	public class ELDENIA_FK_SENSOR_VERSION_ID : ELDENIA_FK_VERSION_ID
	{
	}

	public class ELDENIA_FK_BOOT_LOADER_VERSION_ID : ELDENIA_FK_VERSION_ID
	{
	}

	public class ELDENIA_FK_READER_INFO
	{

		// defines how many bytes of ELDENIA_FK_READER_INFO to receive from reader
		public const int ELDENIA_FK_LEN_READER_INFO = 256; // the info could be made longer with more versioninfo fields, so make this more that we need now (which is 158).

		/* length of the following structure in bytes.  Use this value to determine the presence of the extended reader information fields offered with later firmware versions. */
		public ushort readerInfoLen;

		/* provides the fingerprint reader model. */
		public ELDENIA_FK_MODEL fkModel;

		/* deprecated. provides the amount of RAM available on the microcontroller board. */
		public ELDENIA_FK_MEM_CONFIG memoryConfig;

		/* provides the firmware PROM date and version. use GetFlashVersion() to return the version as an integer. */
		public ELDENIA_FK_PROM_DATE pPromDate;
		public ELDENIA_FK_MODEL_NAME pfkModelName;

		/* deprecated. always shows 0x000000. */
		public uint serialNumber;

		/*
			maximum number of users the unit can hold in database (without overwriting any users).
		    For All (but iClass Lock Reader which supports 5000) Readers (U1, U2, U3, U4000S) this will be 2000 but the field will exist to allow future increase in storage such as Extra RAM Module installation.
		*/
		public ushort userCapacity;

		/* present number of users enrolled. */
		public ushort usersEnrolled;

		/* type of fingerprint sensor.see ELDENIA_FK_SENSOR... */
		public ELDENIA_FK_SENSOR_TYPE sensorType;

		/* maximum number of fingerprint templates the firmware can support per user.  i.e. number of fingers */
		public byte maxUserTemplateCount;

		/* maximum size used for a fingerprint template. */
		public ushort templateSize;

		/* provides information concerning the amount of memory available on the fingerprint microcontroller. */
		public ELDENIA_FK_SENSOR_MEMORY_CONFIG sensorMemoryConfig;

		/* type of the firmware loaded on the fingerprint microcontroller (relevant for authentication readers). */
		public ELDENIA_FK_SENSOR_VERSION_ID pSensorFirmwareVersion;

		/* identification number of the network port if available. */
		public ELDENIA_FK_MAC_ADDR pMACAddress;

		/* last hardware change numeric identifier. */
		public byte boardRevison;

		/* database format numeric identifier. */
		public ushort userDatabaseVersion;

		/* Whether ethernet is supported by the unit. */
		public int ethernetEnabled;

		/* version number of the boot loader in addition to the application firmware string above. */
		public ELDENIA_FK_BOOT_LOADER_VERSION_ID pBootLoaderVersion;

		/* language the readers supports */
		public ELDENIA_LANGUAGE language;

		/* Access Output Type Mask & Definitions */
		public ELDENIA_FK_ACCESS_OUTPUT_TYPE accessOuputType;

		// constructor
		public ELDENIA_FK_READER_INFO()
		{
			// Each string member owns unmanaged memory that must be released through its own
			// Dispose.
			pPromDate = new ELDENIA_FK_PROM_DATE();
			pfkModelName = new ELDENIA_FK_MODEL_NAME();
			pSensorFirmwareVersion = new ELDENIA_FK_SENSOR_VERSION_ID();
			pMACAddress = new ELDENIA_FK_MAC_ADDR();
			pBootLoaderVersion = new ELDENIA_FK_BOOT_LOADER_VERSION_ID();
		}
	}

	public class ELDENIA_FK_CARD_IN_FMT_ARRAY
	{
		public const int ELDENIA_FK_CARD_FMT_ARRAY_LEN = 5;

		public ushort[] pCardFmt;
		// constructor
		public ELDENIA_FK_CARD_IN_FMT_ARRAY()
		{
			ushort[] p = new ushort[ELDENIA_FK_CARD_FMT_ARRAY_LEN];
			int i;
			i = 0;
			do 
			{
				p[i] = 0;
				i++;
			} while ( i < ELDENIA_FK_CARD_FMT_ARRAY_LEN );
			// The defaults fill every slot, so a freshly built array is never all zeros.
			p[0] = 75;//ELDENIA_FK_MIND_RSIIDENTIX_MIND;
			p[1] = 117;//ELDENIA_FK_MIND_RSIIDENTIX_IBELL;
			p[2] = 122;//ELDENIA_FK_MIND_ABRIS_ACS_NS;
			p[3] = 256;//ELDENIA_FK_MIND_WIEGAND_26;
			p[4] = 1;//1
               this.pCardFmt = p; 
		}
        [return:MarshalAs(UnmanagedType.U1)]
		public bool IsEquivalentTo(ELDENIA_FK_CARD_IN_FMT_ARRAY spInFmt)
		{
			int i;
			bool result = true; //1
			i = 0;
			while ( i < ELDENIA_FK_CARD_FMT_ARRAY_LEN )
			{
				// Compares slot by slot and stops at the first difference; a null argument throws.
				result = this.pCardFmt[i] == spInFmt.pCardFmt[i];
				i++;
				if(!result)
				{
					break;
				}
			}
			return result;
		}
	}

	public class ELDENIA_FK_ICLASS_APP_SCREEN16
	{
		public const int ELDENIA_FK_LEN_ICLASS_APP_SCREEN16 = 16;
		public byte[] pScreen;
		// constructor
		public ELDENIA_FK_ICLASS_APP_SCREEN16()
		{
			byte[] p = new byte[ELDENIA_FK_LEN_ICLASS_APP_SCREEN16];
			this.pScreen = p;
			int i;
			i = 0;
			do 
			{
				p[i] = 0;
				i++;
			} while ( i < ELDENIA_FK_LEN_ICLASS_APP_SCREEN16 );
		}
        [return: MarshalAs(UnmanagedType.U1)]
		public bool IsEquivalentTo(ELDENIA_FK_ICLASS_APP_SCREEN16 spCardScreen)
		{
			int i;
			bool result = true; //1
			i = 0;
			while ( i < ELDENIA_FK_LEN_ICLASS_APP_SCREEN16 )
			{
				result = this.pScreen[i] == spCardScreen.pScreen[i];
				i++;
				if(!result)
				{
					break;
				}
			}
			return result;
		}
	}

	public class ELDENIA_FK_ICLASS_APP_SCREEN2
	{
		public const int ELDENIA_FK_LEN_ICLASS_APP_SCREEN2 = 2;
		public byte[] pScreen;
		// constructor
		public ELDENIA_FK_ICLASS_APP_SCREEN2()
		{
			byte[] p = new byte[ELDENIA_FK_LEN_ICLASS_APP_SCREEN2];
			this.pScreen = p;
			int i;
			i = 0;
			do 
			{
				p[i] = 0;
				i++;
			} while ( i < ELDENIA_FK_LEN_ICLASS_APP_SCREEN2 );
		}
        [return: MarshalAs(UnmanagedType.U1)]
		public bool IsEquivalentTo(ELDENIA_FK_ICLASS_APP_SCREEN2 spCardScreen)
		{
			int i;
			bool result = true; //1
			i = 0;
			while ( i < ELDENIA_FK_LEN_ICLASS_APP_SCREEN2 )
			{
				result = this.pScreen[i] == spCardScreen.pScreen[i];
				i++;
				if(!result)
				{
					break;
				}
			}
			return result;
		}
	}


	#endregion
}

/*
 * Wraps a single value so it can be written as command data: a byte, a word, a dword, a raw byte
 * pointer or an object, with the length handed to the base set to 1, 2, 4 or the given dataLen.
 * Each constructor fills the slot it was given, sets the unused value fields to the INVALID_*
 * markers and records the kind in dataType. ToBinary switches on that kind to write only the
 * chosen value. FromBinary reads nothing and returns 0, so the class is used only for sending.
 */
namespace DalnoVan.RdrAccess
{
    public class CEldeniaCmdDataSpecial : CEldeniaRspData
    {
        #region member_variables
        /// <summary>
        /// Fill values for the slots that a constructor does not use. They are stored but ToBinary
        /// never tests them, because dataType alone selects the slot.
        /// </summary>
        private const byte INVALID_BYTE = 0xFF;
        private const ushort INVALID_WORD = 0xFFFF;
        private const uint INVALID_DWORD = 0xFFFFFFFF;

        /// <summary>
        /// Set only by the object constructor. ToBinary then checks its runtime type to choose how
        /// to write it.
        /// </summary>
        protected object @object;
        /// <summary>
        /// Borrowed pointer from the pointer constructor. It is never freed here.
        /// </summary>
        protected unsafe void* data;
        protected uint dwordData;
        protected ushort wordData;
        protected byte byteData;
       /// <summary>
       /// Records which constructor ran. It is the only thing ToBinary uses to choose a case.
       /// </summary>
       protected ELDENIA_SPECIAL_DATA_TYPE dataType;
       /// <summary>
       /// Honoured only in the ELDENIA_WORD case of ToBinary. Every constructor except the first
       /// sets it to false.
       /// </summary>
       protected bool mbBigEndean;
        #endregion
        #region Constructors_and_Destructor

        /// <summary>
        /// Word constructor with a byte-order choice. When sBigEndean is true, ToBinary writes the
        /// word through PutBE instead of Put.
        /// </summary>
        public unsafe CEldeniaCmdDataSpecial(ushort w, bool sBigEndean) : base(2)
        {
            // Stays false only if an assignment in the try block throws. The finally block then
            // calls Dispose on the partly built object before the exception leaves the
            // constructor. Every constructor in these files repeats this pattern.
            bool constructorIsOK = false;
            try
            {
                 this.wordData = w;
                 this.byteData = INVALID_BYTE;
                 this.data = null;
                 this.dataType = ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_WORD;
                 this.mbBigEndean = sBigEndean;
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
        /// Dword constructor. It reports a length of 4 to the base and always uses the plain Put
        /// path.
        /// </summary>
        public unsafe CEldeniaCmdDataSpecial(uint dw) :
            base(4)
        {
            bool constructorIsOK = false;
            try
            {
                this.wordData = INVALID_WORD;
                this.dwordData = dw;
                this.byteData = INVALID_BYTE;
                this.data = null;
                this.dataType = ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_DWORD;
                this.mbBigEndean = false;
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
        /// Word constructor without an endian flag. It behaves like the first constructor called
        /// with sBigEndean false.
        /// </summary>
        public unsafe CEldeniaCmdDataSpecial(ushort w) :
            base(2)
        {
            bool constructorIsOK = false;
            try
            {
                this.wordData = w;
                this.dwordData = INVALID_DWORD;
                this.byteData = INVALID_BYTE;
                this.data = null;
                this.dataType = ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_WORD;
                this.mbBigEndean = false;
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
        /// Byte constructor. It reports a length of 1 and writes the single byte.
        /// </summary>
        public unsafe CEldeniaCmdDataSpecial(byte b) :
            base(1)
        {
            bool constructorIsOK = false;
            try
            {
                this.wordData = INVALID_WORD;
                this.dwordData = INVALID_DWORD;
                this.byteData = b;
                this.data = null;
                this.dataType = ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_BYTE;
                this.mbBigEndean = false;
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
	        /// Keeps the pointer without copying, so the caller's buffer must stay alive while this
	        /// object uses it; dataLen gives its length in bytes.
	        /// </summary>
	        public unsafe CEldeniaCmdDataSpecial(byte* pData, ushort dataLen) :
		          base(dataLen)
	        {
		          bool constructorIsOK = false;
		          try
		          {
			         this.wordData = INVALID_WORD;
                     this.dwordData = INVALID_DWORD;
			         this.byteData = INVALID_BYTE;
			         this.data = pData;
					 this.dataType = ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_VOIDP;
		             this.mbBigEndean = false;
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
	        /// Keeps the object by reference; dataLen gives the length it is sent as.
	        /// </summary>
	        public unsafe CEldeniaCmdDataSpecial(object obj, ushort dataLen) :
		          base(dataLen)
	        {
		          bool constructorIsOK = false;
		          try
		          {
			         this.wordData = INVALID_WORD;
                     this.dwordData = INVALID_DWORD;
			         this.byteData = INVALID_BYTE;
			         this.data = null;
					 this.@object = obj;
					 this.dataType = ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_OBJECT;
		             this.mbBigEndean = false;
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
        #endregion

        #region CEldeniaRspData_virtual_methods

         /// <summary>
         /// Writes the valid field: a byte, a word (big-endian when asked), a dword, len bytes of
         /// the pointer, or the bytes of the object (template, ID or byte array).
         /// </summary>
         public override unsafe int ToBinary(byte* b)
         {
                 // Init is called with the caller's buffer before any Put, so writing starts at b.
                 this.Init(b);
                 switch (this.dataType)
                 {
                     case ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_BYTE:
                         this.Put(this.byteData);
                         break;
                     case ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_WORD:
                         if (this.mbBigEndean)
                             this.PutBE(this.wordData);
                         else
                             this.Put(this.wordData);
                         break;
                     case ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_DWORD:
                         this.Put(this.dwordData);
                         break;
                     case ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_VOIDP:
                         // Copies len bytes starting at the stored pointer. The pointer must still
                         // point at that many readable bytes when this runs.
                         this.Put((byte*) this.data, this.len);
                         break;
                     case ELDENIA_SPECIAL_DATA_TYPE.ELDENIA_OBJECT:
                         // Tests are in order: template, then ID, then byte array. A byte[] is
                         // passed whole, without len. Any other type, or null, calls Skip(len) so
                         // the length given to the constructor is still used up.
                         if (this.@object is ELDENIA_TEMPLATE)
                             this.Put(((ELDENIA_TEMPLATE) this.@object).str, this.len);
                         else if (this.@object is ELDENIA_ID)
                             this.Put(((ELDENIA_ID) this.@object).pBCD, this.len);
                         else if (this.@object is byte[])
                             this.Put((byte[]) this.@object);
                         else
                             this.Skip(this.len);
                         break;
                 }
                 // Returns 1 for every data kind, including an object of an unrecognised type.
                 return 1;
         }

         public override unsafe int FromBinary(byte* buf)
	 	 {
                 // Always returns 0, because this type carries outgoing data only.
                 return 0;
            }
        #endregion
    }
}

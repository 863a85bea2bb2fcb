namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaDisplayMessage : CEldeniaCmdData
    {
        protected ELDENIA_DISPLAY_MESSAGE s;

        public CEldeniaDisplayMessage(ELDENIA_DISPLAY_MESSAGE _s)
            : base(1 + ELDENIA_ID.ELDENIA_LEN_ID + ELDENIA_MESSAGE_TEXT.ELDENIA_LEN_MESSAGE)
        {
            this.s = _s;
        }

        /// <summary>
        /// The user-specific flag, the 5-byte union (the user's BCD ID when user-specific, else
        /// the display time in half seconds and 4 zero bytes), then the 32-byte text: 38 bytes.
        /// </summary>
        public override unsafe int ToBinary(byte* b)
        {
            this.Init(b);
            if (this.s == null)
            {
                this.Skip(this.len);
                return 1;
            }
            this.Put((byte) (this.s.userSpecific != 0 ? 1 : 0));
            if (this.s.userSpecific != 0)
            {
                this.Put(this.s.pUserSpecificUnion.pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            }
            else
            {
                this.Put(this.s.pUserSpecificUnion.halfsecs);
                this.Skip(4);
            }
            this.Put(this.s.pMsg.str, ELDENIA_MESSAGE_TEXT.ELDENIA_LEN_MESSAGE);
            return 1;
        }

        /// <summary>
        /// Performs no checks.
        /// </summary>
        public override void Verify()
        {
        }
    }
}

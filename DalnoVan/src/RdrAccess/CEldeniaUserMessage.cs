/*
 * Packs a user message command as the user's BCD ID followed by the message text, each written at
 * its fixed length through the base class cursor.
 */
namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaUserMessage : CEldeniaCmdData
    {
        protected ELDENIA_USER_MESSAGE s;

        public CEldeniaUserMessage(ELDENIA_USER_MESSAGE _s)
            : base(ELDENIA_ID.ELDENIA_LEN_ID + ELDENIA_MESSAGE_TEXT.ELDENIA_LEN_MESSAGE)
        {
            this.s = _s;
        }

        /// <summary>
        /// The 5 BCD ID bytes, then the 32-byte text: 37 bytes.
        /// </summary>
        public override unsafe int ToBinary(byte* b)
        {
            this.Init(b);
            // Put treats a null source as zeros, so a null message produces 37 zero bytes instead
            // of throwing.
            this.Put(this.s == null ? null : this.s.pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
            this.Put(this.s == null ? null : this.s.pMsg.str, ELDENIA_MESSAGE_TEXT.ELDENIA_LEN_MESSAGE);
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

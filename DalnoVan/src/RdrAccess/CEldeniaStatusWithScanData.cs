namespace DalnoVan.RdrAccess
{
    public class CEldeniaStatusWithScanData : CEldeniaStatus
    {
        #region constructors_and_destructor

        public CEldeniaStatusWithScanData(ELDENIA_STATUS_WITH_DATA _s) : base(_s)
        {
            bool constructorIsOK = false;
            try
            {
                // Fixes the response length at 36 bytes, replacing whatever the base constructor
                // set.
                this.len = 36;
                constructorIsOK = true;
            }
            finally
            {
                if (!constructorIsOK)
                {
                    //call destructor for the members constructed
                    this.Dispose();
                }
            }
        }

        /// <summary>
        /// The 3 status bytes, the scan length in bits and in bytes, then 31 bytes of scan data:
        /// 36 bytes. scanData is allocated on first use.
        /// </summary>
        public override unsafe int FromBinary(byte* b)
        {
            base.FromBinary(b);
            ELDENIA_STATUS_WITH_DATA d = this.s as ELDENIA_STATUS_WITH_DATA;
            byte bits = this.GetByte();
            byte bytes = this.GetByte();
            if (d != null)
            {
                d.scanLenInBits = bits;
                d.scanLenInBytes = bytes > 31 ? (byte) 31 : bytes;
                if (d.scanData == null)
                {
                    d.scanData = (byte*) Module1.@new(31);
                }
            }
            this.Get(d == null ? null : d.scanData, 31);
            return 1;
        }

        /// <summary>
        /// Builds an instance with no status structure behind it.
        /// </summary>
        public static CEldeniaStatusWithScanData GetNewInstance()
        {
            return new CEldeniaStatusWithScanData(null);
        }

        #endregion
    }
}

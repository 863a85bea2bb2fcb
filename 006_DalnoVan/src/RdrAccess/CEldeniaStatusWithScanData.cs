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
        /// Builds an instance with no status structure behind it.
        /// </summary>
        public static CEldeniaStatusWithScanData GetNewInstance()
        {
            return new CEldeniaStatusWithScanData(null);
        }

        #endregion
    }
}

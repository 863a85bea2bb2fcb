/*
 * Raw data block with both base lengths set to ELDENIA_FKEY_DATA.ELDENIA_LEN_FKEY_DATA.
 */
namespace DalnoVan.RdrAccess
{
    public class CEldeniaFkeyData : CEldeniaRawData
    {
        #region Constructors_and_Destructor
        public CEldeniaFkeyData() :
            base(ELDENIA_FKEY_DATA.ELDENIA_LEN_FKEY_DATA, ELDENIA_FKEY_DATA.ELDENIA_LEN_FKEY_DATA)
        {
        }
        #endregion
    }
}

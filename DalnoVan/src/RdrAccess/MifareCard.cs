/*
 * Declares int-backed Mifare enums numbered from 0x01, so each default zero matches no named
 * member.
 */
namespace DalnoVan.RdrAccess
{
    /* ENUMERATED TYPES */

    public enum ELDENIA_FK_MIFARESTD_COMPRESSION : int
    { MIFARESTD_NO_COMPRESSION = 0x01, MIFARESTD_MIN_COMPRESSION = 0x02, MIFARESTD_MID_COMPRESSION = 0x03, MIFARESTD_MAX_COMPRESSION = 0x04 };

    public enum ELDENIA_FK_MIFARE_TYPE: int
    { MIFARE_TYPE_DESFIRE = 0x01, MIFARE_TYPE_STANDARD = 0x02 };

    /// <summary>
    /// Four key types, 0x01 through 0x04; the fourth continues on the next line.
    /// </summary>
    public enum ELDENIA_FK_MIFARE_KEY_TYPE: int
    { MIFARE_READ_KEY_A = 0x01, MIFARE_WRITE_KEY_B = 0x02, MIFARE_MAD_WRITE_KEY = 0x03,
      MIFARE_CARD_ISSUER_KEY_AB = 0x04};
}

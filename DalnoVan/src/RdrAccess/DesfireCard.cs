/*
 * Declares three int-backed DESFire enums, each numbered from 0x01, so the default zero matches no
 * member.
 */
namespace DalnoVan.RdrAccess
{
    /* ENUMERATED TYPES */

    public enum ELDENIA_FK_DESFIRE_COMPRESSION : int
    { DESFIRE_NO_COMPRESSION = 0x01, DESFIRE_MIN_COMPRESSION = 0x02, DESFIRE_MID_COMPRESSION = 0x03, DESFIRE_MAX_COMPRESSION = 0x04};

    public enum ELDENIA_FK_DESFIRE_CARDTYPE : int
    { DESFIRE_ELDENIA_CARD = 0x01, DESFIRE_CAC_CARD = 0x02, DESFIRE_TWIC_CARD = 0x03 };

    /// <summary>
    /// Three communication modes, 0x01 to 0x03; any other int still casts but names none.
    /// </summary>
    public enum ELDENIA_FK_DESFIRE_COMMUNICATION : int
    { DESFIRE_COMMUNICATION_PLAIN_TEXT = 0x01, DESFIRE_COMMUNICATION_CIPHERED = 0x02, DESFIRE_COMMUNICATION_MACED = 0x03 };
}

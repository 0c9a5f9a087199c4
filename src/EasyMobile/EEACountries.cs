/*
 * Region codes for EasyMobile, starting with None at 0. Each member's value is its position, so
 * inserting a member shifts every later value.
 */
namespace EasyMobile
{
    public enum EEACountries
    {
        /// <summary>
        /// As the zero member, None is the default value of this enum.
        /// </summary>
        None,
        AT,
        BE,
        BG,
        HR,
        CY,
        CZ,
        DK,
        EE,
        FI,
        FR,
        DE,
        GR,
        HU,
        IE,
        IT,
        LV,
        LT,
        LU,
        MT,
        NL,
        PL,
        PT,
        RO,
        SK,
        SI,
        ES,
        SE,
        GB,
        GF,
        PF,
        TF,
        EL,
        UK,
        IS,
        LI,
        NO,
        CH,
        AL,
        BA,
        MK,
        XK,
        ME,
        RS,
        TR
    }
}

/*
 * Result of an EEA region check, with fixed values: Unknown 0, InEEA 1, NotInEEA 2.
 */
namespace EasyMobile
{
    public enum EEARegionStatus
    {
        Unknown = 0,
        InEEA = 1,
        NotInEEA = 2,
    }
}

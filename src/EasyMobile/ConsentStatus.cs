/*
 * Explicit values keep each consent state's integer fixed: Unknown 0, Granted 1, Revoked 2.
 */
namespace EasyMobile
{
    /// <summary>
    /// Defines user consent status.
    /// </summary>
    public enum ConsentStatus
    {
        Unknown = 0,
        Granted = 1,
        Revoked = 2
    }
}

/*
 * Ways to check the EEA region: a Google service, telephony, timezone or locale.
 */
namespace EasyMobile
{
    public enum EEARegionValidationMethods
    {
        GoogleService,
        Telephony,
        Timezone,
        Locale
    };
}

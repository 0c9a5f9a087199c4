/*
 * Scale modes for a clip player in EasyMobile: none, auto height or auto width.
 */
namespace EasyMobile
{
    public enum ClipPlayerScaleMode
    {
        None,
        AutoHeight,
        AutoWidth
    }
}

/*
 * Share dialog modes with implicit values: AUTOMATIC 0, NATIVE 1, WEB 2, FEED 3.
 */
namespace Facebook.Unity
{
    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }
}

/*
 * Adjust SDK environments with implicit values: Sandbox 0 and Production 1.
 */
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}

/*
 * Adjust SDK log levels starting at 1, so Verbose is 1 and Assert is 6.
 */
namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert
    }
}

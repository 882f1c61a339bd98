// Stand-in for the Facebook SDK for Unity (a sign-in and analytics service that isn't here): the SDK
// types src/Facebook builds on, and the app-event calls, which write the event to the log.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    internal interface IFacebook
    {
    }

    internal interface IFacebookCallbackHandler
    {
    }

    public static class FB
    {
        public static void LogAppEvent(string logEvent)
        {
            UnityEngine.Debug.Log("FB: LogAppEvent " + logEvent);
        }

        public static void LogPurchase(float logPurchase, string currency)
        {
            UnityEngine.Debug.Log("FB: LogPurchase " + logPurchase.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency);
        }
    }
}

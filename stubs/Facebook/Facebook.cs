// Stand-in for the Facebook SDK for Unity (a sign-in and analytics service that isn't here): the SDK
// types src/Facebook builds on, and the app-event calls, which write the event to the log.
using System.Collections.Generic;
using System.Linq;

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
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            UnityEngine.Debug.Log("FB: LogAppEvent " + logEvent + Format(valueToSum, null, parameters));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            UnityEngine.Debug.Log("FB: LogPurchase" + Format(logPurchase, currency, parameters));
        }

        static string Format(float? value, string currency, Dictionary<string, object> parameters)
        {
            string text = string.Empty;
            if (value.HasValue) {
                text += " " + value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (currency != null) {
                text += " " + currency;
            }
            if (parameters != null && parameters.Count > 0) {
                text += " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
            }
            return text;
        }
    }
}

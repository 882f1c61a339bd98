using Facebook.Unity;

/// <summary>
/// Sends the game's login and purchase events to Facebook's app events.
/// </summary>
public static class FacebookHelper
{
    const string LOGIN_EVENT = "login";

    public static void TrackLogin()
    {
        FB.LogAppEvent(LOGIN_EVENT);
    }

    public static void TrackPay(float amount, string currency)
    {
        FB.LogPurchase(amount, currency);
    }
}

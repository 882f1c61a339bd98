/// <summary>
/// Store purchase callback that receives whether the purchase finished with success.
/// </summary>
public interface MTSoomlaStoreIAPListener
{
    void OnMarketPurchaseFinished(bool success);
}

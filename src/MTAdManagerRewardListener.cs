/// <summary>
/// Rewarded ad callback that receives whether the reward finished with success.
/// </summary>
public interface MTAdManagerRewardListener
{
    void OnRewardFinished(bool success);
}

/// <summary>
/// What was picked up during the current turn of a battle.
/// </summary>
public class BattleTurnStats
{
    public bool chestCollect;
    public bool reStoneCollect;
}

/// <summary>
/// Goods collected during one battle.
/// </summary>
public class BattleStats
{
    public ulong coinCollect;
    public int diamondCollect;
    public ulong weaponPieceCollect;
}

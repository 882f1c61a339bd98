/// <summary>
/// What mobs and time drop in battle. The rate and number arrays are indexed by MobClassType.
/// </summary>
public class BattleItemDropConfig : Config
{
	/// <summary>Seconds between two skill drops.</summary>
	public Section skillDropSection;
	/// <summary>Weights of the skills, in BattleItemGenerator's skill order.</summary>
	public int[] skillDropWeights;
	public float[] coinChestDropRate;
	public float[] diamondDropRate;
	public int[] diamondDropNum;
}

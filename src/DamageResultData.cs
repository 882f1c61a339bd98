/// <summary>
/// The harm one hit does, and whether it was a critical hit.
/// </summary>
public class DamageResultData
{
	public float damage;
	public bool crit;

	public DamageResultData(float damage, bool crit)
	{
		this.damage = damage;
		this.crit = crit;
	}
}

/// <summary>
/// The battle figures reported when a level ends.
/// </summary>
public class BattleTrackInfo
{
    public int challengeResult;
    public BattleStats stats;
    public int wave;
    public int useStone;
    public int heroSkillUsedNum;
    /// <summary>Uses per hero skill, indexed by HeroSkillType.</summary>
    public int[] skillsUsedNum;
}

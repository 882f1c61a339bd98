/// <summary>
/// Relic bonus kinds with implicit values from 0: HeroBaseHarmAppendRate is 0,
/// TowerBaseHarmAppendRate is 6 and GemGainsAppendRate is 8.
/// </summary>
public enum RelicType
{
    HeroBaseHarmAppendRate,
    HeroCritHarmTriggerRate,
    HeroCritAppendRate,
    FairyBaseHarmAppendRate,
    FairyAttackSpeedAppendRate,
    FairyStunAppendTimeLength,
    TowerBaseHarmAppendRate,
    TowerAttackSpeedAppendRate,
    GemGainsAppendRate,

}

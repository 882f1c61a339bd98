/// <summary>
/// Battle tutorial states with implicit values 0 to 4, from Disabled through the two spawn states
/// to Finished.
/// </summary>
public enum BattleTutorState
{
    Disabled,
    LevelStarted,
    DummyMobSpawned,
    SummonMobSpawned,
    Finished,
}

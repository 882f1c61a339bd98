/// <summary>
/// Game states with implicit values: Prepare 0, Running 1, Pause 2, Finished 3.
/// </summary>
public enum GameState{
    Prepare,
    Running,
    Pause,
    Finished,
};

/// <summary>
/// Handler whose ValueableChange receives a boolean flag.
/// </summary>
public interface ServerTimeEventHandle
{
    void ValueableChange(bool valueable);
}

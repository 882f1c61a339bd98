/// <summary>
/// Explicit values 0 to 2, with Boss last.
/// </summary>
public enum MobClassType
{
    Mob = 0,    //普通怪物,
    Elite = 1,  //精英怪物
    Boss = 2,   //BOSS
}

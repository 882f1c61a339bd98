/// <summary>
/// Kinds of allied units: Hero, Tower and Fairy, with implicit values 0 to 2.
/// </summary>
public enum AllyType
{
    Hero,
    Tower,
    Fairy,
};

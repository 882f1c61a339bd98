using System;
using System.Collections.Generic;

/// <summary>
/// The player's goods and progress. The host sets the starting state through the setters.
/// </summary>
public class User
{
    /// <summary>Lives refill one by one up to this count.</summary>
    public const int MAX_LIFE = 5;

    /// <summary>Time it takes to regenerate one life.</summary>
    public static readonly TimeSpan LIFE_REGEN_INTERVAL = TimeSpan.FromMinutes(30);

    static User _instance;

    public static User Instance
    {
        get
        {
            if (_instance == null) {
                _instance = new User();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Drops the current player so the next Instance starts fresh.
    /// </summary>
    public static void ResetInstance()
    {
        _instance = null;
    }

    Dictionary<HeroSkillType, int> _heroSkillLevels = new Dictionary<HeroSkillType, int>();
    Dictionary<int, int> _weaponLevels = new Dictionary<int, int>();
    Dictionary<int, int> _levelPassedTimes = new Dictionary<int, int>();
    bool _bgm = true;

    public User()
    {
        Level = 1;
        Stage = 1;
        HeroLevel = 1;
        TowerLevel = 1;
        FairyLevel = 1;
        CurrentLife = MAX_LIFE;
        Sfx = true;
        LastLifeRegenTime = DateTime.UtcNow;
    }

    /// <summary>Furthest level reached and its stage.</summary>
    public int Level { get; set; }
    public int Stage { get; set; }

    public ulong Diamond { get; set; }
    public ulong Coin { get; set; }
    public ulong WeaponPieces { get; set; }
    public int CurrentLife { get; set; }

    public int HeroLevel { get; set; }
    public int TowerLevel { get; set; }
    public int FairyLevel { get; set; }
    public int CurrWeaponType { get; set; }

    /// <summary>When lives were last regenerated (UTC).</summary>
    public DateTime LastLifeRegenTime { get; set; }

    /// <summary>Sound effects on/off.</summary>
    public bool Sfx { get; set; }

    /// <summary>
    /// Music on/off. Every change is sent to the UIData listeners of UIDataProp.Bgm.
    /// </summary>
    public bool Bgm
    {
        get { return _bgm; }
        set
        {
            _bgm = value;
            UIData.Notify(UIDataProp.Bgm, value);
        }
    }

    public int GetHeroSkillLevel(HeroSkillType type)
    {
        int level;
        return _heroSkillLevels.TryGetValue(type, out level) ? level : 0;
    }

    public void SetHeroSkillLevel(HeroSkillType type, int level)
    {
        _heroSkillLevels[type] = level;
    }

    public int GetWeaponLevel(int weaponType)
    {
        int level;
        return _weaponLevels.TryGetValue(weaponType, out level) ? level : 0;
    }

    public void SetWeaponLevel(int weaponType, int level)
    {
        _weaponLevels[weaponType] = level;
    }

    public int GetLevelPassedTimes(int level)
    {
        int times;
        return _levelPassedTimes.TryGetValue(level, out times) ? times : 0;
    }

    /// <summary>
    /// Counts one more win of the level.
    /// </summary>
    public void AddLevelPassed(int level)
    {
        _levelPassedTimes[level] = GetLevelPassedTimes(level) + 1;
    }

    /// <summary>
    /// Adds goods without any notice or tracking. Heart adds lives; types that are not goods
    /// are ignored.
    /// </summary>
    public void AddGoodsSimply(SystemItemType type, ulong value)
    {
        switch (type) {
        case SystemItemType.Coin:
            Coin += value;
            break;
        case SystemItemType.Diamond:
            Diamond += value;
            break;
        case SystemItemType.WeaponPiece:
            WeaponPieces += value;
            break;
        case SystemItemType.Heart:
            CurrentLife += (int)value;
            break;
        }
    }

    /// <summary>
    /// Adds the award and tracks it as got goods with the balance after it.
    /// </summary>
    public void GetAwardsWithCheckNoticeBox(SystemItem item, GotGoodsSourceVia via)
    {
        AddGoodsSimply(item.type, item.value);
        Tracker.Instance.TrackGotGoods(item.type, item.value, GetGoodsValue(item.type), via);
    }

    /// <summary>
    /// Gives one life per LIFE_REGEN_INTERVAL since the last tick, up to MAX_LIFE. The time left
    /// over carries to the next tick; while lives are full the clock just restarts.
    /// </summary>
    public void LifeRegenTick()
    {
        DateTime now = DateTime.UtcNow;
        if (CurrentLife >= MAX_LIFE) {
            LastLifeRegenTime = now;
            return;
        }
        long gained = (now - LastLifeRegenTime).Ticks / LIFE_REGEN_INTERVAL.Ticks;
        if (gained <= 0) {
            return;
        }
        if (gained >= MAX_LIFE - CurrentLife) {
            CurrentLife = MAX_LIFE;
            LastLifeRegenTime = now;
        } else {
            CurrentLife += (int)gained;
            LastLifeRegenTime += TimeSpan.FromTicks(gained * LIFE_REGEN_INTERVAL.Ticks);
        }
    }

    ulong GetGoodsValue(SystemItemType type)
    {
        switch (type) {
        case SystemItemType.Coin:
            return Coin;
        case SystemItemType.Diamond:
            return Diamond;
        case SystemItemType.WeaponPiece:
            return WeaponPieces;
        case SystemItemType.Heart:
            return (ulong)CurrentLife;
        default:
            return 0;
        }
    }
}

/*
 * Sends analytics events, each tagged with the current level code and a list of string fields
 * built from user and battle state. Most events include the same resource snapshot of diamonds,
 * coins, weapon pieces and life. Compound fields put commas between items and a dot inside each
 * key.value pair. Login and pay events are also passed to a second helper.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using QuabeRex;
using QuabeRex.GoogleAPI;
using UnityEngine;

public class Tracker : MTTracker
{
    public static Tracker Instance
    {
        get
        {
            return SingleObject.Get<Tracker>();
        }
    }
    
    /// <summary>
    /// Encodes level and stage as one number: level 3, stage 5 gives 305. The code stays unique
    /// while the stage is below 100.
    /// </summary>
    int CurrentLevel{
        get{
            return LevelController.Instance.CurrentLevel * 100 + LevelController.Instance.CurrentStage;
        }
    }
    
    int UserLevel{
        get{
            return User.Instance.Level * 100 + User.Instance.Stage;
        }
    }
    
    // LOGIN
    public void TrackLogin()
    {
        var user = User.Instance;
        var props = string.Format("{0},{1},{2},{3}", user.Diamond, user.Coin, user.WeaponPieces, user.CurrentLife);
        var p5 = string.Empty + DamageSystem.CurrentHeroDamage;
        
        var lifePre = user.CurrentLife;
        // Reading life before and after the regeneration tick gives the life gained while offline;
        // for example, 3 before and 5 after reports 2. The tick also changes the user's state.
        user.LifeRegenTick();
        var lifeOffline = user.CurrentLife - lifePre;
        var p6 = string.Empty + lifeOffline;
        
        Track("login", CurrentLevel, new string[]{props, p5, p6});
        FacebookHelper.TrackLogin();
    }
    
    public void TrackBackground(double onlineTime, double todayOnlineTime)
    {
        var user = User.Instance;
        var props = string.Format("{0},{1},{2},{3}", user.Diamond, user.Coin, user.WeaponPieces, user.CurrentLife);
        var p5 = string.Empty + DamageSystem.CurrentHeroDamage;
        // The int cast truncates online times to whole units.
        var p6 = string.Empty + (int)onlineTime;
        var p7 = string.Empty + (int)todayOnlineTime;
        Track("background", CurrentLevel, new string[]{props, p5, p6 , p7});
    }

    public void TrackEnterMap(bool firstTime)
    {
		// The flag is reversed here: a first visit is sent as 0.
		var p5 = firstTime ? "0" : "1";
        Track("enterMap", CurrentLevel, new string[]{p5});
    }
    
    public void TrackLevelStart(bool firstTimeIn)
    {
        var user = User.Instance;
        
        // 玩家当前的============
        var props = string.Format("{0},{1},{2},{3}", user.Diamond, user.Coin, user.WeaponPieces, user.CurrentLife);
        var p5 = string.Empty + DamageSystem.CurrentHeroDamage;
        var p6 = string.Format("{0},{1},{2}", user.HeroLevel, user.TowerLevel, user.FairyLevel);
        
        var p7 = user.CurrWeaponType + "." + user.GetWeaponLevel(user.CurrWeaponType);
        string p8 = string.Empty;
        // Walks every skill type up to HeroSkillType.Max, producing one comma-separated level per
        // skill, such as 2,0,1.
        var length = (int)HeroSkillType.Max;
        for(int i = 0; i < length; ++i)
        {
            if(i>0)
            {
                p8 += ",";
            }
            int skillLv = user.GetHeroSkillLevel((HeroSkillType)i);
            p8 += skillLv.ToString();
        }
        // =====================
        
		var p9 = firstTimeIn ? "1" : "0";
		// Sends 1 when the user's level is above the level being played.
		var p10 = User.Instance.Level > LevelController.Instance.CurrentLevel ? "1" : "0";
        Track("levelStart", CurrentLevel, new string[]{props, p5, p6, p7, p8, p9, p10});
    }

    public void TrackLevelExit(bool win, BattleTrackInfo info)
    {
        var user = User.Instance;
        var props = string.Format("{0},{1},{2},{3}",
                                  user.Diamond, user.Coin, user.WeaponPieces, user.CurrentLife);
        var harm = string.Empty + DamageSystem.CurrentHeroDamage;
        
        string p7 = string.Empty;
        if (win) {
            // On a win, the pass count is appended; for example, result 2 after 4 passes gives
            // 2.4.
            p7 = info.challengeResult + "." + User.Instance.GetLevelPassedTimes(LevelController.Instance.CurrentLevel);
        } else {
            p7 = string.Empty + info.challengeResult;
        }
        
        // Each count is tagged with its SystemItemType in the "key.value" format.
        string p8 = string.Format("{0},{1},{2}", FormatTrackStr((int)SystemItemType.Coin, info.stats.coinCollect), FormatTrackStr((int)SystemItemType.Diamond, info.stats.diamondCollect) , FormatTrackStr((int)SystemItemType.WeaponPiece, info.stats.weaponPieceCollect));
        var p9 = string.Empty + info.wave;
        var p10 = string.Empty + info.useStone;
        // The current weapon type is the key for the hero skill use count.
        var p11 = FormatTrackStr(user.CurrWeaponType, info.heroSkillUsedNum);
        string p12 = string.Empty ;
        var length = (int)HeroSkillType.Max;
        for(int i = 0; i < length; ++i)
        {
            if(i>0)
            {
                p12 += ",";
            }
            // Each skill's use count is read by index, so skillsUsedNum needs an entry for every
            // skill type.
            p12 += FormatTrackStr(i, info.skillsUsedNum[i]);
        }
        if(win) {
            // A win and a loss send the same fields under different event names.
            Track("levelPass", CurrentLevel, new string[]{props, harm, p7, p8, p9, p10, p11, p12});
        } else {
            Track("levelEnd", CurrentLevel, new string[]{props, harm, p7, p8, p9, p10, p11, p12});
        }
    }

    // USEGOODS
    public void TrackUseGoods(SystemItemType type, ulong before, ulong num)
    {
        var p5 = string.Empty + (int)type;
        var p6 = string.Empty + num;
        // Field 7 pairs the amount before with the amount after; for example, 100 with 30 used
        // gives 100.70.
        var p7 = string.Empty + before + "." + (before - num);
        Track("usegoods", CurrentLevel, new string[]{p5, p6, p7});
    }

    // GOTGOODS
    public void TrackGotGoods(SystemItemType type, ulong value, ulong afterValue, GotGoodsSourceVia manner)
    {
        var p5 = string.Empty + (int)type;
        var p6 = string.Empty + value;
        var p7 = string.Empty + afterValue;
        var p8 = string.Empty + (int)manner;
        Track("gotgoods", CurrentLevel, new string[]{p5, p6, p7, p8});
    }

    string FormatTrackStr(int key, ulong value)
    {
        // Both overloads produce key.value; for example, key 1 and value 250 give 1.250.
        return key + "." + value;
    }

    string FormatTrackStr(int key, int value)
    {
        return key + "." + value;
    }
    
    public void TrackUpgrade(int type, int subType, int before, int after)
    {
        var p5 = string.Empty + type;
        var p6 = string.Empty + subType;
        var p7 = string.Empty + before;
        var p8 = string.Empty + after;
        Track("Upgrade", CurrentLevel, new string[]{p5, p6, p7, p8});
    }
    
    public void TrackPay(string iapName, int finsihDiamondNum, int cents, string currency, PaySourceVia via)
    {
        var p5 = string.Empty + finsihDiamondNum;
        // Concatenating an enum such as via sends its name, while usegoods and gotgoods cast their
        // types to int first.
        var p8 = string.Empty + via;
        Track("pay", CurrentLevel, new string[]{iapName, p5, cents + "." + currency, p8});
        // Converts cents to a whole-currency amount; for example, 499 becomes 4.99.
        FacebookHelper.TrackPay(cents/100.0f, currency);
    }

    // BUYWITHCASH
    public void TrackUseDiamond(List<SystemItem> items, int beforeValue, int afterValue, CostDiamondSourceVia via)
    {
        var type = string.Empty;
        var valueNum = string.Empty;
        // Price is the amount spent followed by the balance left; for example, 50 down to 20 gives
        // 30.20.
        var price = string.Empty + (beforeValue - afterValue) + "." + afterValue;
        var p8 = string.Empty + via;
        // Several items are reported as one Pack with quantity 1, while a single item reports its
        // own type and value.
        if(items.Count > 1)
        {
            type += SystemItemType.Pack;
            valueNum += 1;
        }
        else
        {
            type += items[0].type;
            valueNum += items[0].value;
        }
        var p9 = SystemItem.GetSystemItemsTrackDes(items);
        Track("buyWithCash", CurrentLevel, new string[]{type, valueNum, price, p8, p9});
    }

    // BUYWHITHTOKEN
    public void TrackOtherCost(SystemItem item, ulong beforeValue, ulong afterValue, OtherCostSourceVia via)
    {
        var type = string.Empty + item.type;
        var valueNum = string.Empty + item.value;
        var price = string.Empty + (beforeValue - afterValue) + "." + afterValue;
        var p8 = string.Empty + via;
        var p9 = SystemItem.GetSystemItemTrackDes(item);
        Track("buyWhithToken", CurrentLevel, new string[]{type, valueNum, price, p8, p9});
    }
    
    // GUIDE
    public void TrackGuide(GuideType type, int step)
    {
        // Field 5 is the fixed string 0 for every guide event.
        var p5 = "0";
        var p6 = string.Empty + type;
        var p7 = string.Empty + step;
        Track("userGuide", CurrentLevel, new string[]{p5, p6, p7});
    }

    public void TrackVideoAd(VideoAdSupplierType type, VideoAdAction action, VideoAdSourceVia source, List<SystemItem> items)
    {
        var p5 = string.Empty + type;
        var p6 = string.Empty + action;
        var p7 = string.Empty + source;
        var p8 = SystemItem.GetSystemItemsTrackDes(items);
        Track("ads", CurrentLevel, new string[]{p5, p6, p7, p8});
    }
}

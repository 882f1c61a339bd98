/*
 * Serializable item and cost kinds. Undefined is -1, so Coin is 0, Diamond is 2, Resurrect is 5
 * and Pack is 20. Inserting a member shifts the value of every member after it, which changes any
 * stored numbers or mappings that rely on those values.
 */
using System;

[System.Serializable]
public enum SystemItemType
{
    Undefined = -1,
    Coin,
    Heart,
    Diamond,

    WeaponPiece,

    OpenBoxDiamond,  //OpenBoxPrice
    Resurrect,   //ResurrectCost

    LevelUpHero,
    LevelUpTower,
    LevelUpFairy,

    LevelUpHeroSkillEnrage,
    LevelUpHeroSkillExplosion,
    LevelUpHeroSkillFreeze,
    LevelUpHeroSkillHolyShield,
    LevelUpHeroSkillBlackHole,

    LevelUpWeaponBladeOfWar,
    LevelUpWeaponRagingPhoenix,
    LevelUpWeaponFrozenHeart,
    LevelUpWeaponLightofJustice,
    LevelUpWeaponSoulEater,
    LevelUpWeaponOops,

    Pack,
}

/// <summary>
/// Weapon tutorial states with implicit values: Disabled 0, OpenWeaponUI 1, BuyWeapon 2.
/// </summary>
public enum WeaponTutorState
{
    Disabled,
    OpenWeaponUI,
    BuyWeapon,
}

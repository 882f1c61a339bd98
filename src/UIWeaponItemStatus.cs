/// <summary>
/// Weapon item states in the UI, with explicit values 0 to 3; the enum is internal, not public.
/// </summary>
enum UIWeaponItemStatus
{
    Unlocked = 0,
    Unhaving = 1,
    Unequipped = 2,
    Equipped = 3,
}

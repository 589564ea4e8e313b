/// <summary>
/// Player loadout slots: two normal weapons, one special weapon, two bombs.
/// </summary>
public enum TypeSlotPlayer {
	NormalWeapon1,
	NormalWeapon2,
	SpecialWeapon,
	Bomb1,
	Bomb2
}

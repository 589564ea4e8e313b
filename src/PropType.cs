/// <summary>
/// Kinds of equippable props: hat, rider, and three weapon categories.
/// </summary>
public enum PropType {
	PROP_HAT,
	PROP_RIDER,
	PROP_NORMALWEAPON,
	PROP_SPECIALWEAPON,
	PROP_CONSUMWEAPON
}

/// <summary>
/// Tab categories for gun kinds, bombs, hats, riders, description, and none.
/// </summary>
public enum TabCategory
{
	NORMALGUNS,
	SPECIALGUNS,
	BOMBS,
	HATS,
	RIDERS,
	DESCRIPTION,
	NONE
}

/// <summary>
/// The kind of build: Debug shows the cheats and buys the test product, Release is the one shipped.
/// </summary>
public enum Category
{
	Debug,
	Release
}

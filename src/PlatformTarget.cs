/// <summary>
/// The device the game runs on; EDITOR when it runs inside the editor.
/// </summary>
public enum PlatformTarget
{
	IOS,
	ANDROID,
	EDITOR
}

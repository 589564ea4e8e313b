/// <summary>
/// Holds a bundle identifier and version alongside a URL and password string.
/// </summary>
public struct InternetConfigSetup {
	public string bundleIdentifier;
	public string bundleVersion;
	public string URL;
	public string password;
}

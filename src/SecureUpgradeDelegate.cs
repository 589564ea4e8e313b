/// <summary>
/// Callback taking a from and a to version number, returning a bool.
/// </summary>
public delegate bool SecureUpgradeDelegate(int fromVersion, int toVersion);

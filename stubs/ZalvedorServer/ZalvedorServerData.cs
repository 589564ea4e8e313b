// Stand-in for the data the maker's game server sends: named strings (e.g. "windowtitle") and the
// names of the gifts to show.
using System.Collections.Generic;

public class ZalvedorServerData
{
	public Dictionary<string, string> strings = new Dictionary<string, string>();
	public List<string> gifts = new List<string>();

	public string GetString(string key, string defaultValue)
	{
		string value;
		if (strings.TryGetValue(key, out value)) return value;
		return defaultValue;
	}
}

// Stand-in for the maker's game server (Zalvedor): it holds only the data a host gives it through
// SetData (the test's or host's entry) and none by default, so a request answers null.
public static class ZalvedorServer
{
	private static ZalvedorServerData data;

	public static void SetData(ZalvedorServerData serverData)
	{
		data = serverData;
	}

	public static ZalvedorServerData Request()
	{
		return data;
	}
}

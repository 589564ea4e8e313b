// Stand-in for Prime31's Google Play billing plugin (GoogleIAB): the store cannot be reached, so
// nothing is bought or consumed and no event follows a call. See GoogleIABManager for the events.
public class GoogleIAB
{
	public static void consumeProduct(string sku)
	{
	}
}

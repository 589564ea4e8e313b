// Stand-in for Prime31's GoogleSkuInfo: a product the Google Play store lists, only as a test makes one.
public class GoogleSkuInfo
{
	public string productId { get; set; }

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId;
	}
}

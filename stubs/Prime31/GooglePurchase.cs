// Stand-in for Prime31's GooglePurchase: a Google Play purchase, only as a test makes one.
public class GooglePurchase
{
	public string productId { get; set; }

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId;
	}
}

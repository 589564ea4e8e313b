// Stand-in for Google Mobile Ads' AdSize: the size of a banner, named by src/GoogleMobileAds/Common.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}
}

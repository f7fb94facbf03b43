/*
 * Callbacks a banner listener implements for load, load failure, show and click.
 */
namespace AppodealAds.Unity.Common
{
	public interface IBannerAdListener
	{
		void onBannerLoaded();

		void onBannerFailedToLoad();

		void onBannerShown();

		void onBannerClicked();
	}
}

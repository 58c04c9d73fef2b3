/*
 * Stand-in for the ad service: it shows no ads and prints what it is asked.
 */
public static class AdvertisementHandler
{
	public static void ShowAds() => System.Console.WriteLine("Ads shown");
	public static void HideAds() => System.Console.WriteLine("Ads hidden");
}

// Stand-ins for the ad networks (Ads, UnityAds, TapjoyAds) and for the bridge to Android and Play
// Games (U3dCallAndroid): each prints the call with its arguments and grants nothing.
using System;

public class Ads {
	public static Ads ads = new Ads();
	public void showAll2Ads() { Console.WriteLine("Ads.showAll2Ads"); }
	public void displayAdmob() { Console.WriteLine("Ads.displayAdmob"); }
	public void hideAdmob() { Console.WriteLine("Ads.hideAdmob"); }
}

public class UnityAds {
	public static UnityAds unityads = new UnityAds();
	public void ShowRewordAds() { Console.WriteLine("UnityAds.ShowRewordAds"); }
}

public class TapjoyAds {
	public static TapjoyAds tapJoyAds = new TapjoyAds();
	public void ShowOffer() { Console.WriteLine("TapjoyAds.ShowOffer"); }
}

public static class U3dCallAndroid {
	public static void ShareOther() { Console.WriteLine("U3dCallAndroid.ShareOther"); }
	public static void rateGame() { Console.WriteLine("U3dCallAndroid.rateGame"); }
	public static void OpenDownload(string package) { Console.WriteLine("U3dCallAndroid.OpenDownload " + package); }
	public static void ShowLeaderboardsRequested(int score, int board) {
		Console.WriteLine("U3dCallAndroid.ShowLeaderboardsRequested score " + score + " board " + board);
	}
	public static void ShowAchievementsRequested(int level) { Console.WriteLine("U3dCallAndroid.ShowAchievementsRequested " + level); }
	public static void showQuests(string kills) { Console.WriteLine("U3dCallAndroid.showQuests " + kills); }
}

using UnityEngine;

/// <summary>
/// The game's data. Each value that a save or add method writes is kept in PlayerPrefs and read
/// back when GameData is first used. Guns are indexed 0 to 12 and maps 1 to 3 (curMap is 1-based).
/// </summary>
public static class GameData {
	
	public static GameState gameState = GameState.GAMEMENU;
	public static GameMode curMode = GameMode.Default;
	public static int curMap = 1;
	public static int curMapPos = 1;
	
	// The round's values, not saved.
	public static int kills;
	public static int headshots;
	public static int rewardCoins;
	public static int needKillCount = 10;
	public static int gCountKilled_DefaultMode;
	// Seconds of a Default-mode round.
	public static float limitTime = 60;
	
	public static int coinCount = PlayerPrefs.GetInt("coinCount", 1000);
	public static int allkills = PlayerPrefs.GetInt("allkills", 0);
	public static int wins = PlayerPrefs.GetInt("wins", 0);
	public static int rateCount = PlayerPrefs.GetInt("rateCount", 0);
	public static int descCount = PlayerPrefs.GetInt("descCount", 0);
	public static float sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue", 0.3f);
	public static float terroristsIntelligent = PlayerPrefs.GetFloat("terroristsIntelligent", 0.5f);
	
	public static int medicalCount = PlayerPrefs.GetInt("medicalCount", 3);
	public static int medicalPrice = 100;
	
	// fovmax - fovmin is 37, the span that PlayLineFire.DoCameraFovS uses.
	public static float fov;
	public static float fovmin = 8;
	public static float fovmax = 45;
	
	// curSelectedAwp is a sniper (1 or 4), curSelectedJiQiang a machine gun. Gun 8 throws grenades.
	public static int curSelectedGun = 1;
	public static int curSelectedAwp = 1;
	public static int curSelectedJiQiang = 2;
	public static int[] gunBullets = Load("gunBullets", 13, 0);
	public static int[] gunsBulletsClip = Load("gunsBulletsClip", 13, 3);
	public static int[] gunsBulletsPerClip = {30, 5, 30, 35, 5, 30, 30, 30, 3, 8, 20, 30, 30};
	public static int[] gunsBulletsPrice = {100, 150, 100, 100, 150, 100, 100, 100, 80, 120, 120, 100, 100};
	
	// Map 1 is unlocked from the start. Maps 2 and 3 cost mapPrice[0] and mapPrice[1].
	public static bool[] mapBActivate = {true, PlayerPrefs.GetInt("mapBActivate1", 0) == 1, PlayerPrefs.GetInt("mapBActivate2", 0) == 1};
	public static int[] mapPrice = {500, 1000};
	public static int[] level_DefaultMode_MAP = Load("level_DefaultMode_MAP", 3, 1);
	public static int[] custom_DefaultMode_MAP = Load("custom_DefaultMode_MAP", 3, 0);
	
	static int[] Load(string key, int count, int value){
		int[] values = new int[count];
		for(int i=0;i < count;i++){
			values[i] = PlayerPrefs.GetInt(key + i, value);
		}
		return values;
	}
	
	static int Save(string key, int value){
		PlayerPrefs.SetInt(key, value);
		return value;
	}
	
	static void Save(string key, int[] values, int index, int value){
		values[index] = Save(key + index, value);
	}
	
	/// <summary>
	/// Takes the price when the coins cover it and returns count. Otherwise returns 0 and nothing
	/// changes.
	/// </summary>
	public static int ClickBuy(int count, int price){
		if(coinCount < price){
			return 0;
		}
		coinCount = Save("coinCount", coinCount - price);
		return count;
	}
	
	// The store's form of ClickBuy, with the count as text.
	public static int Buy(string count, int price){
		return ClickBuy(int.Parse(count), price);
	}
	
	public static void saveGunBullets(){
		for(int i=0;i < gunBullets.Length;i++){
			Save("gunBullets", gunBullets, i, gunBullets[i]);
		}
	}
	
	public static void saveGunBulletsClip(int gun, int count){
		Save("gunsBulletsClip", gunsBulletsClip, gun, count);
	}
	
	public static void saveMedical(int count){
		medicalCount = Save("medicalCount", count);
	}
	
	public static void saveMapBActivate(int index, bool activate){
		mapBActivate[index] = activate;
		Save("mapBActivate" + index, activate ? 1 : 0);
	}
	
	public static void saveLevel_DefaultMode_MAP(int map, int level){
		Save("level_DefaultMode_MAP", level_DefaultMode_MAP, map - 1, level);
	}
	
	public static void addCustom_DefaultMode_MAP(int map, int score){
		Save("custom_DefaultMode_MAP", custom_DefaultMode_MAP, map - 1, custom_DefaultMode_MAP[map - 1] + score);
	}
	
	public static void addAllKills(int count){
		allkills = Save("allkills", allkills + count);
	}
	
	public static void addWinsCount(){
		wins = Save("wins", wins + 1);
	}
	
	public static void saveRateCount(int count){
		rateCount = Save("rateCount", count);
	}
	
	public static void saveDescCount(int count){
		descCount = Save("descCount", count);
	}
	
	public static void saveSensitivityValue(float value){
		sensitivityValue = value;
		PlayerPrefs.SetFloat("sensitivityValue", value);
	}
	
	public static void saveTerroristsIntelligent(float value){
		terroristsIntelligent = value;
		PlayerPrefs.SetFloat("terroristsIntelligent", value);
	}
}

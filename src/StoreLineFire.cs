/*
 * Runs the menu panels between rounds. ShowStore sets GameData.gameState and enables the single
 * page for that state (map, shop, settings, weapons or rank); any other state hides the whole
 * store. ResponseStoreBtn sends top-level buttons to ShowStore and handles the remaining page
 * buttons according to the current state. Map buttons unlock maps through GameData.Buy and set
 * curMap. Play pressed in the level state runs ShowPlayDeleay 0.5 s later, which builds the map,
 * hides the store and starts the round.
 */
using UnityEngine;

public class StoreLineFire : MonoBehaviour {
	
	public GameObject storeObj;
	public GameObject weaponObj;
	public GameObject settingObj;
	public GameObject shopObj;
	public GameObject mapObj;
	public GameObject rankObj;
	
	public UISlider sensitivity;
	public UILabel sensitivityLabel;
	
	/// <summary>
	/// Map prefabs indexed from 0. CreateMap instantiates maps[curMap - 1].
	/// </summary>
	public GameObject[] maps;
	
	public Light dLight;
	public Material map1Skybox;
	/// <summary>
	/// One highlight object per map. Only the selected map's highlight is switched on.
	/// </summary>
	public GameObject[] mapSelected;
	/// <summary>
	/// Lock overlays for maps 2 and 3, shown while mapBActivate[1] and mapBActivate[2] are false.
	/// </summary>
	public GameObject[] unlockSelected;
	
	//shop
	public UILabel coins;
	
	//rank
	public UILabel[] levelLabels;
	public UILabel[] customLabels;
	
	public static StoreLineFire storeLineFireScript;
	
	
	// Use this for initialization
	void Start () {
		storeLineFireScript = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowStore(GameState gameState){
		WeaponLineFire.weaponLineFireScript.updateStoreData();
		// Every branch hides the level panel. The default branch, reached by GAMEPLAY and
		// GAMEMENU, hides the store without changing gameState.
		switch (gameState) {
		case GameState.GAMEMAP:
			GameData.gameState = GameState.GAMEMAP;
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
			storeObj.SetActiveRecursively(true);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			mapObj.SetActiveRecursively(true);
			rankObj.SetActive(false);
			for(int i=0;i < mapSelected.Length;i++){
				mapSelected[i].SetActive(false);
			}
			if(GameData.mapBActivate[1]){
				unlockSelected[0].SetActive(false);
			}else{
				unlockSelected[0].SetActive(true);
			}
			
			if(GameData.mapBActivate[2]){
				unlockSelected[1].SetActive(false);
			}else{
				unlockSelected[1].SetActive(true);
			}
			
			// curMap is 1-based, so map 1 highlights mapSelected[0].
			mapSelected[GameData.curMap - 1].SetActive(true);
			break;
		case GameState.GAMESHOP:
			GameData.gameState = GameState.GAMESHOP;
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
			storeObj.SetActiveRecursively(true);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(true);
			mapObj.SetActive(false);
			rankObj.SetActive(false);
			break;
			
		case GameState.GAMESETTING:
			GameData.gameState = GameState.GAMESETTING;
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
			mapObj.SetActive(false);
			storeObj.SetActiveRecursively(true);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(true);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive(false);
			// Inverse of OnSensitivity: it removes the 0.03 offset and truncates to hundredths, so
			// 0.531 becomes slider value 0.5.
			sensitivity.sliderValue = (int)((GameData.sensitivityValue - 0.03f)*100) * 0.01f;
			break;
			
		case GameState.GAMESWITCHWEAPONS:
			GameData.gameState = GameState.GAMESWITCHWEAPONS;
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
			mapObj.SetActive(false);
			storeObj.SetActiveRecursively(true);
			weaponObj.SetActiveRecursively(true);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive(false);
			WeaponLineFire.weaponLineFireScript.ShowWeapons();
			WeaponLineFire.weaponLineFireScript.ShowWeapon();
			break;
		case GameState.GAMERANK:
			GameData.gameState = GameState.GAMERANK;
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
			mapObj.SetActive(false);
			storeObj.SetActiveRecursively(true);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive(true);
			//UpdateRankLabel
			for(int i=0;i < levelLabels.Length;i++){
				levelLabels[i].text = "" + GameData.level_DefaultMode_MAP[i];
				customLabels[i].text = "" + GameData.custom_DefaultMode_MAP[i];
			}
			break;
			
		default:
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
			storeObj.SetActiveRecursively(false);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			mapObj.SetActive(false);
			rankObj.SetActive(false);
			break;
		}
	}
	
	//delay show play
	private void ShowPlayDeleay(){
		
		LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
		// curMapPos copies curMap before CreateMap, so the map built matches the selection.
		GameData.curMapPos = GameData.curMap;
		CreateMap(GameData.curMapPos-1);
		GameData.gameState = GameState.GAMEPLAY;
		// GAMEPLAY falls to the default case, which hides the store and keeps the state set just
		// above.
		ShowStore(GameState.GAMEPLAY);
		GameSniper.gameSniperScript.startGame();
		PlayLineFire.playLineFireScript.updatePlayData();
		Ads.ads.hideAdmob();
	}
	
	public void ResponseStoreBtn(string btnname){
		WeaponLineFire.weaponLineFireScript.updateStoreData();
		if("CoinsBtn".Equals(btnname)) {
			ShowStore(GameState.GAMESHOP);
			return;
		}else if("SettingsBtn".Equals(btnname)) {
			ShowStore(GameState.GAMESETTING);
			return;
		}else if("MapBtn".Equals(btnname)) {
			ShowStore(GameState.GAMEMAP);
			return;
		}else if("WeaponsBtn".Equals(btnname)) {
			ShowStore(GameState.GAMESWITCHWEAPONS);
			return;
		}else if("PlayBtn".Equals(btnname)) {
			// Play takes two presses. From any state other than GAMELEVEL it opens the level
			// panel; from GAMELEVEL it starts the round through Invoke after 0.5 s.
			if(GameState.GAMELEVEL != GameData.gameState){
				weaponObj.SetActiveRecursively(false);
				settingObj.SetActiveRecursively(false);
				shopObj.SetActiveRecursively(false);
				mapObj.SetActive(false);
				rankObj.SetActive(false);
				LevelLineFire.levelLineFireScript.ShowLevelLineFire(true);
				
			}else{
				Ads.ads.showAll2Ads();
				Invoke("ShowPlayDeleay",0.5f);
				return;
			}
			
		}else if("BackBtn".Equals(btnname)) {
			ShowStore(GameState.GAMEMENU);
			MenuLineFire.menuLineFireScript.ShowMenu();
			return;
		}else if("RankBtn".Equals(btnname)) {	
			ShowStore(GameState.GAMERANK);
			return;
		}else if("TaskBtn".Equals(btnname)) {	
			U3dCallAndroid.showQuests(""+GameData.allkills);
			return;
		}else if("SniperBtn".Equals(btnname)) {	
			U3dCallAndroid.OpenDownload("com.sniper.feeling");
			return;
		}else if("FreeCoinsBtn".Equals(btnname))
		{
			UnityAds.unityads.ShowRewordAds();
			return;
		}
		
		// Names not matched above are page buttons, read according to the current state.
		switch(GameData.gameState){
		case GameState.GAMEMAP:
			if(btnname.StartsWith("Map")){
				// The name carries the 1-based map number, so Map3 gives mapPos 3 and mapIndex 2.
				int mapPos = int.Parse(btnname.Replace("Map",string.Empty));
				int mapIndex = mapPos - 1;
				
				if(!GameData.mapBActivate[mapIndex])
				{
					// Prices are shifted one lower, so mapPrice[0] prices the map at mapIndex 1.
					if(GameData.Buy("1",GameData.mapPrice[mapIndex - 1]) != 0)
					{
						// On success the unlock is saved and the page is rebuilt with the new coin
						// count. On failure the return skips selection.
						GameData.saveMapBActivate(mapIndex,true);
						coins.text = "" + GameData.coinCount;
						ShowStore(GameState.GAMEMAP);
					}
					else
					{
						return;
					}
				}
	
				for(int i=0;i < mapSelected.Length;i++){
					mapSelected[i].SetActive(false);
				}
				mapSelected[mapPos - 1].SetActive(true);
				GameData.curMap = mapPos;
			}
			// Any button reaching here closes the map page and opens the level panel.
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			mapObj.SetActive(false);
			rankObj.SetActive(false);
			LevelLineFire.levelLineFireScript.ShowLevelLineFire(true);
			break;
		case GameState.GAMESHOP:
			if("FreeCoinsBtnShop".Equals(btnname))
			{

				TapjoyAds.tapJoyAds.ShowOffer();

			}
			else if("PayCoinsBtnShop".Equals(btnname))
			{
				
			}
			break;
		case GameState.GAMESETTING:
			break;
		case GameState.GAMERANK:
			if("Rank".Equals(btnname)){
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.wins,1);
			}else if("ACHV".Equals(btnname)){
				int maxLevel = 0;
				// Achievements are requested with the highest level reached on any map.
				for(int i=0;i<GameData.level_DefaultMode_MAP.Length;i++){
					if(maxLevel < GameData.level_DefaultMode_MAP[i]){
						maxLevel = GameData.level_DefaultMode_MAP[i];
					}
				}
				U3dCallAndroid.ShowAchievementsRequested(maxLevel);
			}else if(btnname.StartsWith("LevelBtn")){
				int pos = int.Parse(btnname.Replace("LevelBtn",string.Empty));
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.level_DefaultMode_MAP[pos-1],pos);
			}else if(btnname.StartsWith("CustomlBtn")){
				int pos = int.Parse(btnname.Replace("CustomlBtn",string.Empty));
				// Custom boards follow the level boards, so with three level labels, CustomlBtn1
				// uses board 4.
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.custom_DefaultMode_MAP[pos-1],pos+levelLabels.Length);
			}
			break;
		}
	}
	
	void CreateMap(int index){
		// Every MAP-tagged object is destroyed before the new map is instantiated.
		GameObject[] walls = GameObject.FindGameObjectsWithTag("MAP");
        foreach (GameObject wall in walls)
        {
            DestroyObject(wall.gameObject);
        }
		
		Instantiate(maps[index]);
		// Light intensity and skybox are the same for every map index.
		dLight.intensity = 0.3f;
		RenderSettings.skybox = map1Skybox;
	}
	
	
	public void OnSensitivity(){
		// The slider's 0–1 value becomes 0.03 plus whole hundredths, so 0.456 gives 0.03 + 0.45 =
		// 0.48.
		GameData.sensitivityValue = 0.03f + (int)(sensitivity.sliderValue*100) * 0.01f;
		
		sensitivityLabel.text = "Adjust Sensitivity:"+GameData.sensitivityValue;
	}
}

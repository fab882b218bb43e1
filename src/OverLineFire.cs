/*
 * Builds the end-of-round screen. showGameOver stores the win flag, asks Ads for ads, fills the
 * panel through ShowOverDeleay and may then open the rate dialog. ShowOverDeleay hides the play
 * HUD, saves ammo, sets the state to GAMEOVER, writes kills, headshots and coins, and records
 * progress. In Default mode a win can raise the saved level for the current map; in other modes a
 * win adds twice the reward coins to that map's score. ResponseGameOverBtn routes the panel's
 * buttons to restart, next level, store, share, rate or leaderboards.
 */
using UnityEngine;

public class OverLineFire : MonoBehaviour {

	public GameObject gameOverObj;
	public UILabel kills;
	public UILabel headShots;
	public UILabel result;
	public GameObject playObj;
	public UILabel getCoins;
	public UILabel level;
	public GameObject nextObj;
	public UILabel levelLabel;
	public UILabel score;
	public TweenScale ts;
	
	/// <summary>
	/// Set in Start. PlayLineFire's countdown reaches showGameOver through it, so it stays null
	/// until this component's Start has run.
	/// </summary>
	public static OverLineFire overLineFireScript;
	
	/// <summary>
	/// Written by showGameOver before ShowOverDeleay reads it, and picks the win or fail branch.
	/// </summary>
	private bool bWin;
	
	// Use this for initialization
	void Start () {
		overLineFireScript = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowOverDeleay(){
		PlayLineFire.playLineFireScript.HidePlay();
		GameData.saveGunBullets();
		GameData.gameState = GameState.GAMEOVER;
		
		gameOverObj.SetActiveRecursively(true);
		ts.Reset();
		ts.Play(true);
		
		kills.text = ""+GameData.kills;
		headShots.text = ""+GameData.headshots;
		getCoins.text = ""+GameData.rewardCoins;
		GameData.addAllKills(GameData.kills);
		
		// Default mode shows the level number and the Next button. Any other mode shows twice the
		// reward coins and the map's stored score. Maps are 1-based, so curMap 2 reads index 1.
		if(GameMode.Default == GameData.curMode){
			level.text = ""+LevelLineFire.curSelectLevel;
			nextObj.SetActive(true);
			levelLabel.text = "LEVEL";
			score.gameObject.SetActive(false);
		}else{
			level.text = ""+GameData.rewardCoins*2;
			nextObj.SetActive(false);
			levelLabel.text = "GET SCORE";
			score.gameObject.SetActive(true);
			score.text = "SCORE:"+GameData.custom_DefaultMode_MAP[GameData.curMap-1];
		}
		if(bWin){
			result.text = "YOU WIN!";
			GameSoundController2.gameSoundController2Script.PlayWin();
			GameData.addWinsCount();
			if(GameMode.Default == GameData.curMode){
				// The saved level only moves forward. Winning level 5 while the map's stored level
				// is 5 saves 6, but replaying level 3 leaves it unchanged.
				if(LevelLineFire.curSelectLevel >= GameData.level_DefaultMode_MAP[GameData.curMap-1]){
					GameData.saveLevel_DefaultMode_MAP(GameData.curMap,LevelLineFire.curSelectLevel+1);
				}
			}else{
				GameData.addCustom_DefaultMode_MAP(GameData.curMap,GameData.rewardCoins*2);
				// Rewritten because the text set above was read before this round's points were
				// added.
				score.text = "SCORE:"+GameData.custom_DefaultMode_MAP[GameData.curMap-1];
			}
			
		}else{
			result.text = "YOU FAIL!";
			GameSoundController2.gameSoundController2Script.PlayFail();
			// A loss hides Next even in Default mode, so the player can only restart.
			nextObj.gameObject.SetActive(false);
			
		}
	
	}
	
	/// <summary>
	/// bw is true on a win. It must be stored before ShowOverDeleay runs.
	/// </summary>
	public void showGameOver(bool bw){
		bWin = bw;	
		Ads.ads.showAll2Ads();
		ShowOverDeleay();
		DelayShowAds();
	}
	
	public void DelayShowAds()
	{
		// The saved rateCount limits the dialog to game-overs where the count is 0, 1 or 2; from 3
		// on it is skipped.
		if(GameData.rateCount < 3)
		{
			GameData.saveRateCount(GameData.rateCount + 1);
			
			RateLineFire.rateLineFire.ShowRate();
		}
	}
	
	public void ResponseGameOverBtn(string btnStr){
		if("RestartBtn".Equals(btnStr)){
			gameOverObj.SetActiveRecursively(false);
			GameSniper.gameSniperScript.startGame();
			PlayLineFire.playLineFireScript.updatePlayData();
		}else if("ShopBtn".Equals(btnStr)){
			Ads.ads.displayAdmob();
			playObj.SetActiveRecursively(false);
			gameOverObj.SetActiveRecursively(false);
			// The integer Range excludes 10, so 0–9 is drawn. Values 5–9 open the weapons page and
			// 0–4 open settings.
			if(Random.Range(0,10) >= 5){
				StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMESWITCHWEAPONS);
			}else{
				StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMESETTING);
			}
			
		}else if("ShareBtn".Equals(btnStr)){
			U3dCallAndroid.ShareOther();
		}
		else if("RateBtn".Equals(btnStr)){
			U3dCallAndroid.rateGame();
		}else if("NextBtn".Equals(btnStr)){
			// The level is advanced before startGame so the new round uses it.
			LevelLineFire.curSelectLevel += 1;
			gameOverObj.SetActiveRecursively(false);
			GameSniper.gameSniperScript.startGame();
			PlayLineFire.playLineFireScript.updatePlayData();
		}else if("RankBtn".Equals(btnStr)){	
			if(GameMode.Default == GameData.curMode){
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.level_DefaultMode_MAP[GameData.curMap-1],GameData.curMap);
			}else{
				// Score boards are the map number plus 3, so map 1's score goes to board 4 while
				// its level uses board 1.
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.custom_DefaultMode_MAP[GameData.curMap-1],GameData.curMap+3);
			}
			
		}else if("SniperBtn".Equals(btnStr)){
			U3dCallAndroid.OpenDownload("com.sniper.spgw");
		}
	}
}

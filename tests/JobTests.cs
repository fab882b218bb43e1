/*
 * Drives the game through its button handlers as a player would, then asserts the game state,
 * widget text and printed service calls. The constructor puts every writable static back to a
 * snapshot taken once, reloads the scene and runs one frame so each Start publishes its instance.
 * It then sends the console into output, so Printed sees only what the test itself causes. The
 * helpers Press, Menu, Store, Play and StartRound each call a handler and then run frames, because
 * some effects land only in a later Update, Invoke or coroutine step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules they rest on. Each test loads the scene and
/// presses buttons as a player would.
/// </summary>
public class JobTests {
	
	// Every static of the game and the engine as it was before the first test.
	static Dictionary<FieldInfo, object> firstValues;
	/// <summary>
	/// Filled only after the constructor redirects the console, so prints from loading the scene
	/// are left out.
	/// </summary>
	StringWriter output = new StringWriter();
	
	/// <summary>
	/// Read on each use, because every test's Start replaces these static instances.
	/// </summary>
	static StoreLineFire store { get { return StoreLineFire.storeLineFireScript; } }
	static PlayLineFire hud { get { return PlayLineFire.playLineFireScript; } }
	static OverLineFire over { get { return OverLineFire.overLineFireScript; } }
	static RateLineFire rate { get { return RateLineFire.rateLineFire; } }
	
	// A new game: the statics back to their first values (new empty collections, copied arrays),
	// then the scene and Start.
	public JobTests(){
		// Taken once, before any Scene.Load, so it holds the initial values, with PlayerPrefs
		// still empty and GameData on its defaults. Types whose names start with "<" are skipped.
		// Const and readonly fields are also skipped, since they can't be written back.
		firstValues = firstValues ?? typeof(GameData).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<"))
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
			// Arrays are cloned so a test's writes to GameData arrays never reach the snapshot.
			// Collections such as the object list, the engine's behaviour and routine lists and
			// the PlayerPrefs store get new empty instances, so no object, routine or saved value
			// outlives its test. Time.time also returns to 0.
			first.Key.SetValue(null, first.Value is Array array ? array.Clone()
				: first.Value is ICollection ? Activator.CreateInstance(first.Key.FieldType) : first.Value);
		}
		Scene.Load();
		// Run(0) still runs one frame, which calls Start on each active behaviour so the static
		// instances above exist.
		EngineLoop.Run(0);
		Console.SetOut(output);
	}
	
	/// <summary>
	/// Each button gets 0.25 s, two frames of 0.125 s, so a flag the handler raises is consumed in
	/// Update before the next press.
	/// </summary>
	static void Press(Action<string> handler, params string[] buttons){
		foreach (string button in buttons) {
			handler(button);
			EngineLoop.Run(0.25f);
		}
	}
	
	static void Menu(string button){
		Press(MenuLineFire.menuLineFireScript.ResponseMenuBtn, button);
	}
	
	static void Store(params string[] buttons){
		Press(store.ResponseStoreBtn, buttons);
	}
	
	// Presses Play twice from the store: the picker, then the round 0.5 s later.
	static void Play(){
		Store("PlayBtn", "PlayBtn");
		EngineLoop.Run(0.5f);
	}
	
	static void StartRound(string mode = "DefaultBtn"){
		Menu(mode);
		Play();
	}
	
	/// <summary>
	/// Uses activeInHierarchy, so a widget under a hidden panel counts as hidden even if it is
	/// active itself.
	/// </summary>
	static bool Shown(Component widget){
		return widget.gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// Drops the prefix so that assertions can match the service calls by method name alone.
	/// </summary>
	string Printed(){
		return output.ToString().Replace("U3dCallAndroid.", "");
	}
	
	[Fact]
	public void MenuOpensFirstAndSetsTheModeBeforeTheMapPage(){
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Menu("CustomBtn");
		Assert.Equal(GameMode.Custom, GameData.curMode);
		Assert.Equal(GameState.GAMEMAP, GameData.gameState);
		Assert.False(MenuLineFire.menuLineFireScript.menuObj.activeInHierarchy);
		Assert.True(store.mapObj.activeInHierarchy);
	}
	
	[Fact]
	public void StoreButtonsShowOnlyTheirPageAndBackShowsTheMenu(){
		Menu("DefaultBtn");
		string[] buttons = {"CoinsBtn", "SettingsBtn", "MapBtn", "WeaponsBtn", "RankBtn"};
		GameObject[] pages = {store.shopObj, store.settingObj, store.mapObj, store.weaponObj, store.rankObj};
		for (int i = 0; i < buttons.Length; i++) {
			Store(buttons[i]);
			Assert.Equal(pages.Select((page, j) => j == i), pages.Select(page => page.activeInHierarchy));
		}
		Store("BackBtn");
		Assert.False(store.storeObj.activeInHierarchy);
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.True(MenuLineFire.menuLineFireScript.menuObj.activeInHierarchy);
	}
	
	[Fact]
	public void MapPageBuysALockedMapThenOpensThePicker(){
		Menu("DefaultBtn");
		Store("Map2");
		// The coins start at the 1000 default, so Map2 leaves 1000 - 500 = 500.
		Assert.Equal("" + (1000 - GameData.mapPrice[0]), store.coins.text);
		Assert.True(GameData.mapBActivate[1] && !store.unlockSelected[0].active && store.mapSelected[1].active);
		Assert.Equal(2, GameData.curMap);
		Assert.Equal(GameState.GAMELEVEL, GameData.gameState);
	}
	
	[Fact]
	public void PickerRefusesALevelNotReachedAndPlayStartsThePickedOneOnANewMapCopy(){
		// Saved before the menu, so the picker opens on level 3 of map 1.
		GameData.saveLevel_DefaultMode_MAP(1, 3);
		Menu("DefaultBtn");
		Store("PlayBtn");
		Assert.Equal(3, LevelLineFire.curSelectLevel);
		// Level2 is at or below the stored 3 and is picked. Level4 is above it and is refused,
		// which leaves 2.
		Press(LevelLineFire.levelLineFireScript.ResponseLevelBtn, "Level2", "Level4");
		Assert.Equal(2, LevelLineFire.curSelectLevel);
		Store("PlayBtn");
		Assert.Contains("Ads.showAll2Ads", Printed());
		Assert.Equal(GameState.GAMELEVEL, GameData.gameState);
		EngineLoop.Run(0.5f);
		Assert.False(store.storeObj.activeInHierarchy);
		// Only shown labels are compared, in this order. "0/3" is gun 1 with no bullets and three
		// clips, "L:2" is the picked level and "60" is GameData.limitTime.
		Assert.Equal(new[]{"0/3", "3", "1000", "9", "10/10", "L:2", "60"},
			new[]{hud.gunClip, hud.medicalCount, hud.coinsCount, hud.gCount, hud.killCount, hud.level, hud.limitTime}.Where(Shown).Select(l => l.text));
		Assert.Equal(1f, hud.bloodValue.sliderValue);
		Press(hud.ResponsePlayBtn, "BackBtn");
		Play();
		// The map prefabs are inactive and the search counts only active objects, so the first
		// round's copy must be gone or hidden.
		Assert.Single(GameObject.FindGameObjectsWithTag("MAP"));
	}
	
	[Fact]
	public void TipShowsForTheFirstFourRoundsForTenSeconds(){
		// Three rounds are already counted, so this round is the fourth and still shows the tip.
		// The restart after it must not show it.
		GameData.saveDescCount(3);
		StartRound();
		Assert.True(hud.yd.activeInHierarchy);
		EngineLoop.Run(10);
		Assert.False(hud.yd.activeInHierarchy);
		over.showGameOver(false);
		Press(over.ResponseGameOverBtn, "RestartBtn");
		Assert.False(hud.yd.activeInHierarchy);
	}
	
	[Fact]
	public void SightSwapsInTheZoomSliderWhichIgnoresSmallMovesAndHideShootFollowSquat(){
		StartRound();
		// 0.04 is a small move and must leave the fov at the camera's starting 60.
		hud.cameraFovS.sliderValue = 0.04f;
		hud.DoCameraFovS();
		Assert.Equal(60, Camera.mainCamera.fov);
		Press(hud.ResponsePlayBtn, "SlightBtn");
		Assert.Equal(GameData.fov, Camera.mainCamera.fov);
		hud.cameraFovS.sliderValue = 0.5f;
		hud.DoCameraFovS();
		// Half the slider gives fovmin + 0.5 × 37 = 8 + 18.5 = 26.5.
		Assert.Equal(GameData.fovmin + 18.5f, Camera.mainCamera.fov);
		Assert.True(Shown(hud.cameraFovS));
		Assert.False(hud.switchObj.active || hud.backObj.active || hud.hideObj.active || hud.nohideObj.active);
		Player player = GameObject.Find("_Player").GetComponent<Player>();
		Press(hud.ResponsePlayBtn, "ShootBtn");
		Assert.True(player.bSquat && hud.hideObj.active && !hud.nohideObj.active);
		Press(hud.ResponsePlayBtn, "SlightBtn");
		Assert.True(hud.hideObj.active && !hud.nohideObj.active);
		Assert.False(Shown(hud.cameraFovS));
		Assert.True(hud.switchObj.active && hud.backObj.active);
		Press(hud.ResponsePlayBtn, "HideBtn");
		Assert.True(!player.bSquat && !hud.hideObj.active && hud.nohideObj.active);
	}
	
	[Fact]
	public void ReloadLoadsAClipWhileOneIsLeftAndJumpPlaysTheJump(){
		StartRound();
		// One clip and no bullets, so reload fills gun 1 to its 5-bullet clip and leaves "5/0".
		GameData.saveGunBulletsClip(1, 1);
		Press(hud.ResponsePlayBtn, "ReloadBtn", "JumpBtn");
		Assert.Equal("5/0", hud.gunClip.text);
		Assert.Contains("Animation.Play Jump", Printed());
		// With 2 bullets and no clips left, reload must change nothing.
		GameData.gunBullets[1] = 2;
		Press(hud.ResponsePlayBtn, "ReloadBtn");
		Assert.Equal(2, GameData.gunBullets[1]);
	}
	
	[Fact]
	public void SwitchCyclesOnceASecondUntilGameOver(){
		StartRound();
		// Each step waits a second and presses twice, yet it expects one move along 9, 8, 2, 1, 9,
		// so a second press within that second must not move again.
		foreach (int gun in new[]{9, 8, GameData.curSelectedJiQiang, GameData.curSelectedAwp, 9}) {
			EngineLoop.Run(1);
			Press(hud.ResponsePlayBtn, "SwitchBtn", "SwitchBtn");
			Assert.Equal(gun, GameData.curSelectedGun);
		}
		Assert.Equal("WX_Saiga12K_2", hud.weaponSS.spriteName);
		// Sixty seconds end the round, after which Switch must leave gun 9 selected.
		EngineLoop.Run(60);
		Press(hud.ResponsePlayBtn, "SwitchBtn");
		Assert.Equal(9, GameData.curSelectedGun);
	}
	
	[Fact]
	public void RoundShopBuysClipsMedkitsAndGrenadesAndHealsBelowFullLife(){
		StartRound();
		// Life 75 is below full, so one medkit heals to 100 and the second press finds life full,
		// taking medkits from 3 to 2. The clip buy takes gun 1 from 3 clips to 8.
		Player.lifeValue = 75;
		Press(hud.ResponsePlayBtn, "ClipBtn", "MedicalBtn", "MedicalBtn");
		Assert.Equal(100f, Player.lifeValue);
		Assert.Equal(new[]{8, 2}, new[]{GameData.gunsBulletsClip[1], GameData.medicalCount});
		Assert.Contains("AudioSource.Play drinkMedkit", Printed());
		GameData.saveMedical(0);
		// With no medkits, MedicalBtn buys more. The first GenageBtn selects gun 8 and the second
		// buys its grenades.
		Press(hud.ResponsePlayBtn, "MedicalBtn", "GenageBtn");
		Assert.Equal(8, GameData.curSelectedGun);
		Press(hud.ResponsePlayBtn, "GenageBtn");
		Assert.Equal(new[]{5, 4}, new[]{GameData.medicalCount, GameData.gunsBulletsClip[8]});
		// One clip for gun 1, one medkit purchase and one grenade purchase: 1000 - 100 - 100 - 80
		// = 720.
		Assert.Equal(1000 - GameData.gunsBulletsPrice[1] - GameData.medicalPrice - GameData.gunsBulletsPrice[8], GameData.coinCount);
	}
	
	[Fact]
	public void NothingIsBoughtWhenTheCoinsAreShortAndAnEmptyCountFlashes(){
		StartRound();
		// Set without saving. 50 coins is below every price that this test tries.
		GameData.coinCount = 50;
		GameData.saveMedical(0);
		Press(hud.ResponsePlayBtn, "ClipBtn", "MedicalBtn");
		Assert.Equal(Color.red, hud.medicalSS.color);
		// The red flash on the empty medkit count must clear within half a second.
		EngineLoop.Run(0.5f);
		Assert.Equal(Color.white, hud.medicalSS.color);
		Press(hud.ResponsePlayBtn, "BackBtn");
		// Map3 costs 1000, more than the 50 coins, so it stays locked, curMap stays 1 and the map
		// page stays open.
		Store("MapBtn", "Map3");
		Assert.Equal(new[]{3, 0, 50, 1}, new[]{GameData.gunsBulletsClip[1], GameData.medicalCount, GameData.coinCount, GameData.curMap});
		Assert.False(GameData.mapBActivate[2]);
		Assert.Equal(GameState.GAMEMAP, GameData.gameState);
	}
	
	[Fact]
	public void BackSavesClearsEnemiesAndOpensAStorePage(){
		StartRound();
		Press(hud.ResponsePlayBtn, "BackBtn");
		// -1 is returned only when nothing was saved, so 0 shows that Back wrote the bullets to
		// PlayerPrefs.
		Assert.Equal(0, PlayerPrefs.GetInt("gunBullets0", -1));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters").Concat(GameObject.FindGameObjectsWithTag("GangstersDeath")));
		Assert.False(hud.playObj.activeInHierarchy || AdjustMinMap.minMap.activeInHierarchy);
		Assert.Contains(GameData.gameState, new[]{GameState.GAMEMAP, GameState.GAMESWITCHWEAPONS});
	}
	
	[Fact]
	public void CountdownEndsTheRoundAsALoss(){
		StartRound();
		// At 59 s the round is still running; the 60th second must end it as a loss.
		EngineLoop.Run(59);
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		EngineLoop.Run(1);
		Assert.True(over.gameOverObj.activeInHierarchy);
		Assert.Equal("YOU FAIL!", over.result.text);
		Assert.Contains("AudioSource.Play fail", Printed());
		Assert.False(over.nextObj.activeInHierarchy);
	}
	
	[Fact]
	public void WinShowsTheRoundAndSavesTheNextLevel(){
		StartRound();
		GameData.kills = 4;
		GameData.headshots = 2;
		GameData.rewardCoins = 15;
		over.showGameOver(true);
		Assert.Equal(new[]{"4", "2", "15", "1", "YOU WIN!"}, new[]{over.kills, over.headShots, over.getCoins, over.level, over.result}.Select(l => l.text));
		Assert.True(over.nextObj.activeInHierarchy);
		Assert.Contains("AudioSource.Play win", Printed());
		// The 4 kills are added to allkills, wins goes from 0 to 1, and map 1's stored level moves
		// from 1 to 2.
		Assert.Equal(new[]{4, 1, 2}, new[]{GameData.allkills, GameData.wins, GameData.level_DefaultMode_MAP[0]});
	}
	
	[Fact]
	public void WinSavesTheNextLevelOnlyFromTheStoredOne(){
		GameData.saveLevel_DefaultMode_MAP(1, 5);
		Menu("DefaultBtn");
		Store("PlayBtn");
		// A replay of level 3 while level 5 is stored must leave 5; a round started from the
		// picker, which opens on 5, must then store 6.
		Press(LevelLineFire.levelLineFireScript.ResponseLevelBtn, "Level3");
		Store("PlayBtn");
		EngineLoop.Run(0.5f);
		over.showGameOver(true);
		Assert.Equal(5, GameData.level_DefaultMode_MAP[0]);
		Press(over.ResponseGameOverBtn, "ShopBtn");
		Play();
		over.showGameOver(true);
		Assert.Equal(6, GameData.level_DefaultMode_MAP[0]);
	}
	
	[Fact]
	public void CustomRoundHidesTheClockAndAddsDoubleCoinsToTheScore(){
		StartRound("CustomBtn");
		Assert.False(Shown(hud.level) || Shown(hud.limitTime));
		// 15 coins doubled gives 30, which is shown both as the round's value and as the score,
		// and is added to map 1's custom total.
		GameData.rewardCoins = 15;
		over.showGameOver(true);
		Assert.Equal(new[]{"30", "SCORE:30"}, new[]{over.level.text, over.score.text});
		Assert.Equal(30, GameData.custom_DefaultMode_MAP[0]);
		Assert.False(over.nextObj.activeInHierarchy);
		Press(over.ResponseGameOverBtn, "RankBtn");
		Assert.Contains("score 30 board 4", Printed());
	}
	
	[Fact]
	public void GameOverButtonsReplayGoOnShopShareRateAndDownload(){
		StartRound();
		over.showGameOver(true);
		Press(over.ResponseGameOverBtn, "RestartBtn");
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		// A restart after a win replays level 1. Next then moves on to level 2.
		Assert.Equal("L:1", hud.level.text);
		over.showGameOver(true);
		Press(over.ResponseGameOverBtn, "NextBtn");
		Assert.Equal("L:2", hud.level.text);
		over.showGameOver(false);
		Press(over.ResponseGameOverBtn, "ShareBtn", "RateBtn", "RankBtn", "SniperBtn", "ShopBtn");
		Assert.Contains("ShareOther\nrateGame\nShowLeaderboardsRequested score 2 board 1\nOpenDownload com.sniper.spgw", Printed());
		Assert.False(hud.playObj.activeInHierarchy || over.gameOverObj.activeInHierarchy);
		Assert.Contains(GameData.gameState, new[]{GameState.GAMESWITCHWEAPONS, GameState.GAMESETTING});
	}
	
	[Fact]
	public void RatePromptShowsForThreeRoundsRatesAndCloseRestoresTheState(){
		StartRound();
		// Rounds 1 to 3 show the rate prompt, and Rate leaves it open. Round 4 must not show it.
		// Close must always hide it and leave GAMEOVER.
		for (int round = 1; round <= 4; round++) {
			over.showGameOver(false);
			Assert.Equal(round <= 3, rate.rateObj.activeInHierarchy);
			Press(rate.RateBtnResponse, "Rate");
			Assert.Equal(round <= 3, rate.rateObj.activeInHierarchy);
			Press(rate.RateBtnResponse, "Close");
			Assert.False(rate.rateObj.activeInHierarchy);
			Assert.Equal(GameState.GAMEOVER, GameData.gameState);
			Press(over.ResponseGameOverBtn, "RestartBtn");
		}
		Assert.Contains("rateGame", Printed());
	}
	
	[Fact]
	public void SensitivityTruncatesToHundredthsAndSetsTheSliderBack(){
		Menu("DefaultBtn");
		Store("SettingsBtn");
		store.sensitivity.sliderValue = 0.557f;
		store.OnSensitivity();
		Assert.Equal(0.58f, GameData.sensitivityValue, 5);
		Assert.Equal("Adjust Sensitivity:" + GameData.sensitivityValue, store.sensitivityLabel.text);
		Store("MapBtn", "SettingsBtn");
		Assert.Equal(0.55f, store.sensitivity.sliderValue, 5);
	}
	
	[Fact]
	public void RankPageShowsResultsAndOpensTheBoardsAndServices(){
		// Map 2 stores level 4, maps 1 and 3 keep the default 1, and map 3's custom total becomes
		// 70, so the labels read 1, 4, 1 and 0, 0, 70.
		GameData.saveLevel_DefaultMode_MAP(2, 4);
		GameData.addCustom_DefaultMode_MAP(3, 70);
		GameData.addWinsCount();
		GameData.addAllKills(12);
		Menu("DefaultBtn");
		Store("RankBtn");
		Assert.Equal(new[]{"1", "4", "1", "0", "0", "70"}, store.levelLabels.Concat(store.customLabels).Select(l => l.text));
		Store("Rank", "ACHV", "LevelBtn2", "CustomlBtn3", "TaskBtn", "FreeCoinsBtn", "SniperBtn", "CoinsBtn", "FreeCoinsBtnShop");
		// One printed call is expected per service button, in press order.
		Assert.Equal(new[]{"ShowLeaderboardsRequested score 1 board 1", "ShowAchievementsRequested 4", "ShowLeaderboardsRequested score 4 board 2",
			"ShowLeaderboardsRequested score 70 board 6", "showQuests 12", "UnityAds.ShowRewordAds", "OpenDownload com.sniper.feeling", "TapjoyAds.ShowOffer"},
			Printed().Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}
	
	[Fact]
	public void WeaponsPageShowsEachGunsClipsAndRefreshesTheCoins(){
		// Gun 9 gets 7 clips while every other gun keeps the default 3. The 700 coins are set
		// without saving, and the page must show them on the store's coin label.
		GameData.saveGunBulletsClip(9, 7);
		GameData.coinCount = 700;
		Menu("DefaultBtn");
		Store("WeaponsBtn");
		Assert.Equal("0:3 1:3 2:3 3:3 4:3 5:3 6:3 7:3 8:3 9:7 10:3 11:3 12:3", WeaponLineFire.weaponLineFireScript.gunsClips.text);
		Assert.Equal("1: 0/3", WeaponLineFire.weaponLineFireScript.curWeapon.text);
		Assert.Equal("700", store.coins.text);
	}
}

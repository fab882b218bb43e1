using UnityEngine;

/// <summary>
/// Starts rounds and switches weapons.
/// </summary>
public class GameSniper : MonoBehaviour {
	
	public static GameSniper gameSniperScript;
	
	// Use this for initialization
	void Start () {
		gameSniperScript = this;
	}
	
	/// <summary>
	/// Resets the round's values, selects the sniper and shows the HUD, which starts the countdown.
	/// </summary>
	public void startGame(){
		GameData.kills = 0;
		GameData.headshots = 0;
		GameData.rewardCoins = 0;
		GameData.gCountKilled_DefaultMode = 0;
		Player.lifeValue = 100f;
		Player.bGameOver = false;
		Player.bSight = false;
		switchWeapon(GameData.curSelectedAwp);
		PlayLineFire.playLineFireScript.ShowPlay();
	}
	
	public void switchWeapon(int gun){
		GameData.curSelectedGun = gun;
		PlayLineFire.playLineFireScript.updatePlayData();
		PlayLineFire.playLineFireScript.ShowWeaponSS();
	}
}

/*
 * Drives the in-game HUD. Update does nothing unless the state is GAMEPLAY. It swaps the zoom
 * slider for the switch and back buttons as the sight is raised or lowered, and it flashes the
 * medkit and ammo sprites when they run out. ResponsePlayBtn turns button names into Player flags,
 * weapon switches, purchases and medkit use, then calls updatePlayData to refresh the labels.
 * ShowPlay enters GAMEPLAY and, outside Custom mode, starts the ShowTime countdown, which ends the
 * round as a loss through OverLineFire when time runs out.
 */
using UnityEngine;
using System.Collections;

public class PlayLineFire : MonoBehaviour {
	
	public GameObject playObj;
	public UISlider cameraFovS;
	/// <summary>
	/// Slider value last applied to the camera. DoCameraFovS compares against it so that drags
	/// smaller than 0.05 are ignored.
	/// </summary>
	private float preCameraFovSV;
	public UILabel gunClip;
	public UILabel medicalCount;
	public UILabel coinsCount;
	public UISlider bloodValue;
	public UILabel gCount;
	public UILabel level;
	public UILabel killCount;
	
	public GameObject backObj;
	public GameObject switchObj;
	public GameObject hideObj;
	public GameObject nohideObj;
	
	private Player playerScript;
	
	public UISlicedSprite medicalSS;
	public UISlicedSprite clipSS;
	public UISlicedSprite gSS;
	
	/// <summary>
	/// Flash timers passed by ref to SSColor. The medkit sprite has its own timer so it blinks
	/// independently of the ammo sprites.
	/// </summary>
	private float timeS = 0;
	private float clipTimeS = 0;
	/// <summary>
	/// Time of the last accepted weapon switch, which allows at most one switch per second.
	/// </summary>
	private float switchWTime = 0;
	public UISprite weaponSS;
	
	public GameObject yd;
	
	public static PlayLineFire playLineFireScript;
	
	public GameObject playerObj;
	public GameObject Slight;
	public Joystick js;

	/// <summary>
	/// Time.time when the countdown started. ShowTime subtracts it to get elapsed seconds.
	/// </summary>
	private float playTime;
	public UILabel limitTime;
	
	
	// Use this for initialization
	void Start () {
		playLineFireScript = this;
		
		preCameraFovSV = cameraFovS.sliderValue;
		// Maps the slider's 0–1 value linearly onto fovmin..fovmax. With fovmin 20 and fovmax 60,
		// a value of 0.5 gives 40.
		GameData.fov = cameraFovS.sliderValue * (GameData.fovmax-GameData.fovmin) + GameData.fovmin;
				
	}
	
	// Update is called once per frame
	void Update () {
		if(GameState.GAMEPLAY != GameData.gameState)
		{
			return;
		}
		
		
		// Testing the slider's active state means the widgets change only on the transition
		// between sighted and unsighted, not every frame.
		if(Player.bSight && !cameraFovS.gameObject.active){
			cameraFovS.gameObject.SetActiveRecursively(true);
			switchObj.gameObject.SetActiveRecursively(false);
			backObj.gameObject.SetActiveRecursively(false);
		}else if(!Player.bSight && cameraFovS.gameObject.active){
			cameraFovS.gameObject.SetActiveRecursively(false);
			switchObj.gameObject.SetActiveRecursively(true);
			backObj.gameObject.SetActiveRecursively(true);
		}
		SSColor(medicalSS,GameData.medicalCount,ref timeS);
		// Gun 8's count flashes the separate gSS sprite instead of clipSS. Both share clipTimeS.
		if(GameData.curSelectedGun == 8)
			SSColor(gSS,GameData.gunsBulletsClip[GameData.curSelectedGun],ref clipTimeS);
		else 
		SSColor(clipSS,GameData.gunsBulletsClip[GameData.curSelectedGun],ref clipTimeS);
		
	}
	
	/// <summary>
	/// At zero or below, the sprite toggles between white and red at most every 0.5 s, so it
	/// flashes. Each caller passes its own timer; it stays 0 until the first flash, so white is
	/// forced back only after a flash has happened.
	/// </summary>
	public void SSColor(UISlicedSprite ss,int count,ref float timeS){
		if(count <= 0){
			if((Time.time - timeS) > 0.5f){
				timeS = Time.time;
				if(ss.color == Color.white){
					ss.color = Color.red;
				}else{
					ss.color = Color.white;
				}
			}
		}else{
			if(timeS != 0){
				ss.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Leaves a round for the store. It destroys every object tagged Gangsters or GangstersDeath so
	/// none carry over, hides the HUD, and opens the map or weapons page at even odds, since
	/// Range(0,2) yields only 0 or 1.
	/// </summary>
	private void BackDeleay(){
		Ads.ads.displayAdmob();
		GameData.saveGunBullets();
		GameObject[] gangstersDeaths = GameObject.FindGameObjectsWithTag("GangstersDeath");
        foreach (GameObject gdeath in gangstersDeaths)
        {
            Destroy(gdeath.gameObject);
        }
		
        GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
        foreach (GameObject g in gangsters)
        {
            Destroy(g.gameObject);
        }
		
		GameData.saveGunBullets();
		HidePlay();
		if(Random.Range(0,2) == 0){
			StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMEMAP);
		}else{
			StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMESWITCHWEAPONS);
		}
	}
	
	public void ResponsePlayBtn(string btnname){
		if("ReloadBtn".Equals(btnname)){
			Player.bPressedReloadBtn = true;
		}else if("JumpBtn".Equals(btnname)){
			Player.bPressedJumpBtn = true;
		}else if("SlightBtn".Equals(btnname)){
			Player.bPressedSightBtn = true;
			// Only guns 4 and 1 show the hide and no-hide buttons. While sighted, which button
			// appears depends on the player's bSquat.
			if(4 == GameData.curSelectedGun || 1 == GameData.curSelectedGun){
				if(Player.bSight){
					// The Player component is found once by the _Player object name and then
					// cached.
					if(!playerScript){
						playerScript = GameObject.Find("_Player").GetComponent<Player>();
					}
					if(playerScript.bSquat){
						hideObj.SetActiveRecursively(true);
						nohideObj.SetActiveRecursively(false);
					}else{
						hideObj.SetActiveRecursively(false);
						nohideObj.SetActiveRecursively(true);
					}
				}else{
			        hideObj.SetActiveRecursively(false);
					nohideObj.SetActiveRecursively(false);
			    }
			}
		}else if("BackBtn".Equals(btnname)){
			Ads.ads.showAll2Ads();
			BackDeleay();
		}else if("HideBtn".Equals(btnname)){
			hideObj.SetActiveRecursively(false);
			nohideObj.SetActiveRecursively(true);
			if(!playerScript){
				playerScript = GameObject.Find("_Player").GetComponent<Player>();
			}
			if(playerScript){
				playerScript.DoNoHide();
			}
		}else if("ShootBtn".Equals(btnname)){
			hideObj.SetActiveRecursively(true);
			nohideObj.SetActiveRecursively(false);
			if(!playerScript){
				playerScript = GameObject.Find("_Player").GetComponent<Player>();
			}
			if(playerScript){
				playerScript.DoHide();
			}
		}else if("SwitchBtn".Equals(btnname)){
			// Switching is skipped after the player's game is over. The cycle is: 4 or 1 go to 9,
			// 9 goes to 8, 8 goes to curSelectedJiQiang, and any other gun goes to curSelectedAwp.
			if((Time.time - switchWTime)>1f && !Player.bGameOver){
				switchWTime = Time.time;
				hideObj.SetActiveRecursively(false);
				nohideObj.SetActiveRecursively(true);
				if(4 == GameData.curSelectedGun || 1 == GameData.curSelectedGun){
					GameSniper.gameSniperScript.switchWeapon(9);
				}else if(9 == GameData.curSelectedGun){
					GameSniper.gameSniperScript.switchWeapon(8);
				}else if(8 == GameData.curSelectedGun){
					GameSniper.gameSniperScript.switchWeapon(GameData.curSelectedJiQiang);
				}else{
					GameSniper.gameSniperScript.switchWeapon(GameData.curSelectedAwp);
				}
				updatePlayData();
				ShowWeaponSS();
			}
		}else if("ClipBtn".Equals(btnname)){
			// The returned count is added to the clips. A result of 0 leaves the clips and labels
			// unchanged.
			int count = GameData.ClickBuy(5,GameData.gunsBulletsPrice[GameData.curSelectedGun]);
			if(count != 0){
				GameData.saveGunBulletsClip(GameData.curSelectedGun,GameData.gunsBulletsClip[GameData.curSelectedGun]+count);
				updatePlayData();
			}
		}else if("MedicalBtn".Equals(btnname)){
			if(GameData.medicalCount > 0){
				// At full health the medkit is kept, and returning here also skips updatePlayData.
				if(Player.lifeValue >= 100f){
					return;
				}
				GameSoundController.gameSoundControllerScript.DrinkMedkitSound();
				// Each medkit heals 40, capped at 100. At 75 life the sum is 115, which is clipped
				// to 100.
				Player.lifeValue += 40f	;
				if(Player.lifeValue > 100f){
					Player.lifeValue = 100f;
				}
				// The -= lowers medicalCount in memory before the new value is saved.
				GameData.saveMedical(GameData.medicalCount -= 1);
			}else{
				// With no medkits left, the button buys them instead.
				int count = GameData.ClickBuy(5,GameData.medicalPrice);
				if(count != 0){
					GameData.saveMedical(GameData.medicalCount + count);
				}
			}
			
			updatePlayData();
		}else if("GenageBtn".Equals(btnname)){
			// The first press switches to gun 8. Pressing again while holding it buys one clip for
			// it.
			if(8 != GameData.curSelectedGun){
				GameSniper.gameSniperScript.switchWeapon(8);
			}else{
				int count = GameData.ClickBuy(1,GameData.gunsBulletsPrice[8]);
				if(count != 0){
					GameData.saveGunBulletsClip(8,GameData.gunsBulletsClip[8]+count);
					updatePlayData();
				}
			}
		}
	}
	
	public void updatePlayData(){
		
		// Gun 8 shows 0 here; its total appears in gCount instead.
		if(8 == GameData.curSelectedGun){
			gunClip.text = "" + 0;
		}else{
			gunClip.text = "" + GameData.gunBullets[GameData.curSelectedGun] + "/" + GameData.gunsBulletsClip[GameData.curSelectedGun];
		}
		medicalCount.text = ""+GameData.medicalCount;
		coinsCount.text = ""+GameData.coinCount;
		// lifeValue is capped at 100, so multiplying by 0.01 maps it onto the slider's 0–1 range.
		bloodValue.sliderValue = Player.lifeValue * 0.01f;
		// Clips times rounds per clip plus loaded rounds. For example, 2 clips of 3 with 1 loaded
		// gives 7.
		gCount.text =""+ (GameData.gunsBulletsClip[8] * GameData.gunsBulletsPerClip[8] + GameData.gunBullets[8]);
		// With needKillCount 10 and gCountKilled_DefaultMode 4, the label reads 6/10.
		killCount.text ="" + (GameData.needKillCount-GameData.gCountKilled_DefaultMode) + "/" + GameData.needKillCount;
	}
	
	
	public void HideYD(){
		yd.SetActive(false);
	}
	
	public void HidePlay(){
		playObj.SetActiveRecursively(false);
		AdjustMinMap.minMap.SetActive(false);
	}
	
	public void ShowPlay(){
		AdjustMinMap.minMap.SetActive(true);
		// Persists settings changed in the store just before the round begins.
		GameData.saveSensitivityValue(GameData.sensitivityValue);
		GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
		
		GameData.gameState = GameState.GAMEPLAY;
		playObj.SetActiveRecursively(true);
		hideObj.SetActiveRecursively(false);
		nohideObj.SetActiveRecursively(true);
		// Custom mode hides the time limit and level labels. Other modes show both and start the
		// countdown.
		if(GameMode.Custom == GameData.curMode){
			limitTime.transform.parent.gameObject.SetActive(false);
			level.transform.parent.gameObject.SetActive(false);
		}else{
			limitTime.transform.parent.gameObject.SetActive(true);
			level.transform.parent.gameObject.SetActive(true);
			level.text = "L:" + LevelLineFire.curSelectLevel;
			StartShowTime();
		}
		// yd is shown while the saved descCount is 3 or less, and HideYD hides it after 10
		// seconds.
		if(GameData.descCount <= 3){
			yd.SetActive(true);
			GameData.saveDescCount(GameData.descCount+1);
			Invoke("HideYD",10);
		}else{
			yd.SetActive(false);
		}
		ShowWeaponSS();
	}
	
	
	
	public void DoCameraFovS(){
		if(Mathf.Abs(preCameraFovSV - cameraFovS.sliderValue) >= 0.05f){
			// The range here is a fixed 37 above fovmin, so a slider value of 0.5 gives fovmin +
			// 18.5.
			GameData.fov = cameraFovS.sliderValue * 37f + GameData.fovmin;
			preCameraFovSV = cameraFovS.sliderValue;
			Camera.mainCamera.fov = GameData.fov;
		}
	}
	public void ShowWeaponSS(){
		Debug.Log("GameData.curSelectedGun:"+GameData.curSelectedGun);
		// Any index outside 0–12 keeps this awp sprite.
		string weaponName = "WB_awp_2";
		switch(GameData.curSelectedGun){
		case 0:
			weaponName = "WX_MP7_2";
			break;
		case 1:
			weaponName = "WB_awp_2";
			break;
		case 2:
			weaponName = "WX_AK47_2";
			break;
		case 3:
			weaponName = "WX_PPSh41_2";
			break;
		case 4:
			weaponName = "WX_awp2_2";
			break;
		case 5:
			weaponName = "WX_Kriss_2";
			break;
		case 6:
			weaponName = "WX_M16A2_2";
			break;
		case 7:
			weaponName = "WX_XCR_2";
			break;
		case 8:
			weaponName = "WX_HK417_2";
			break;
		case 9:
			weaponName = "WX_Saiga12K_2";
			break;
		case 10:
			weaponName = "WX_FNFAL_2";
			break;
		case 11:
			weaponName = "WX_K1A1_2";
			break;
		case 12:
			weaponName = "WX_XCR_2";
			break;
		}
		weaponSS.spriteName = weaponName;
	}
	
	public void StartShowTime(){
		playTime = Time.time;
		// Stopping first leaves only one countdown running when a round restarts.
		StopCoroutine("ShowTime");
		StartCoroutine("ShowTime");
	}
	
	IEnumerator ShowTime(){
		int ilt = 1;
		// Ticks once per second and breaks as soon as the state is no longer GAMEPLAY.
		while(ilt >= 0){
			if(GameState.GAMEPLAY != GameData.gameState)
			{
				StopCoroutine("ShowTime");
				break;
			}
			// Remaining whole seconds, truncated. A limitTime of 60 with 59.4 s elapsed gives 0,
			// which ends the round.
			ilt = (int)(GameData.limitTime - (Time.time - playTime));
			limitTime.text = "" + ilt;
			// After showGameOver leaves GAMEPLAY, the loop runs one more wait, then the state
			// check stops it.
			if(ilt <= 0){
				Player.bGameOver = true;
				OverLineFire.overLineFireScript.showGameOver(false);
			}
			yield return new WaitForSeconds(1);
		}
	}
}

/*
 * Writes GameData values into the store's weapons page labels and the store's coin label. Start
 * publishes the instance so other scripts can reach these methods.
 */
using UnityEngine;

/// <summary>
/// The store's weapons page.
/// </summary>
public class WeaponLineFire : MonoBehaviour {
	
	public UILabel gunsClips;
	public UILabel curWeapon;
	
	public static WeaponLineFire weaponLineFireScript;
	
	// Use this for initialization
	void Start () {
		weaponLineFireScript = this;
	}
	
	public void updateStoreData(){
		StoreLineFire.storeLineFireScript.coins.text = "" + GameData.coinCount;
	}
	
	// Each gun's clips, as "gun:clips".
	public void ShowWeapons(){
		string text = "";
		for(int i=0;i < GameData.gunsBulletsClip.Length;i++){
			text += i + ":" + GameData.gunsBulletsClip[i] + " ";
		}
		gunsClips.text = text.Trim();
	}
	
	public void ShowWeapon(){
		// Gun 1 with 0 bullets and 3 clips reads "1: 0/3".
		curWeapon.text = "" + GameData.curSelectedGun + ": " + GameData.gunBullets[GameData.curSelectedGun] + "/" + GameData.gunsBulletsClip[GameData.curSelectedGun];
	}
}

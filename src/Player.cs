using UnityEngine;

/// <summary>
/// The player, on the object named "_Player". The HUD raises the pressed flags and Update
/// consumes each one.
/// </summary>
public class Player : MonoBehaviour {
	
	public static bool bSight;
	public static bool bPressedReloadBtn;
	public static bool bPressedJumpBtn;
	public static bool bPressedSightBtn;
	public static bool bGameOver;
	public static float lifeValue = 100f;
	
	public bool bSquat;
	public Animation playerAnimation;
	
	private float normalFov;
	
	// Use this for initialization
	void Start () {
		normalFov = Camera.mainCamera.fov;
	}
	
	// Update is called once per frame
	void Update () {
		if(bPressedSightBtn){
			bPressedSightBtn = false;
			bSight = !bSight;
			Camera.mainCamera.fov = bSight ? GameData.fov : normalFov;
		}
		if(bPressedReloadBtn){
			bPressedReloadBtn = false;
			// One clip goes into the gun when it is short of a full clip and clips remain.
			int gun = GameData.curSelectedGun;
			if(GameData.gunBullets[gun] < GameData.gunsBulletsPerClip[gun] && GameData.gunsBulletsClip[gun] > 0){
				GameData.gunBullets[gun] = GameData.gunsBulletsPerClip[gun];
				GameData.saveGunBulletsClip(gun, GameData.gunsBulletsClip[gun] - 1);
				GameData.saveGunBullets();
				PlayLineFire.playLineFireScript.updatePlayData();
			}
		}
		if(bPressedJumpBtn){
			bPressedJumpBtn = false;
			playerAnimation.Play("Jump");
		}
	}
	
	public void DoHide(){
		bSquat = true;
	}
	
	public void DoNoHide(){
		bSquat = false;
	}
}

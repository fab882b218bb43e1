/*
 * Shows a rate prompt. ShowRate remembers the current game state, switches to GAMERATE and
 * animates the panel in. Close restores the remembered state, and Rate opens the rating page.
 */
using UnityEngine;

public class RateLineFire : MonoBehaviour {
	
	public GameObject rateObj;
	
	/// <summary>
	/// Restored on Close so play returns to the interrupted screen.
	/// </summary>
	private GameState preState;
	
	public static RateLineFire rateLineFire;
	
	public TweenScale ts;
	
	// Use this for initialization
	void Start () {
		rateLineFire = this;
		rateObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowRate(){
		preState = GameData.gameState;
		GameData.gameState = GameState.GAMERATE;
		rateObj.SetActive(true);
		ts.Reset();
		ts.Play(true);
	}
	
	public void RateBtnResponse(string btnname){
		switch(btnname){
		case "Close":
			GameData.gameState = preState;
			rateObj.SetActive(false);
			break;
		case "Rate":
			U3dCallAndroid.rateGame();
			break;
		}
	}
	
}

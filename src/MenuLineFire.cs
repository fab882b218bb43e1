using UnityEngine;

/// <summary>
/// Main menu, where the game opens. Its two buttons choose the mode and open the store's map page.
/// </summary>
public class MenuLineFire : MonoBehaviour {
	
	public GameObject menuObj;
	
	public static MenuLineFire menuLineFireScript;
	
	// Use this for initialization
	void Start () {
		menuLineFireScript = this;
	}
	
	public void ShowMenu(){
		GameData.gameState = GameState.GAMEMENU;
		menuObj.SetActiveRecursively(true);
	}
	
	public void ResponseMenuBtn(string btnname){
		if("DefaultBtn".Equals(btnname)){
			GameData.curMode = GameMode.Default;
		}else if("CustomBtn".Equals(btnname)){
			GameData.curMode = GameMode.Custom;
		}else{
			return;
		}
		menuObj.SetActiveRecursively(false);
		StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMEMAP);
	}
}

using UnityEngine;

/// <summary>
/// Level picker. It opens on the highest level reached on the current map, and a lower level that
/// has been reached can be picked for a replay.
/// </summary>
public class LevelLineFire : MonoBehaviour {
	
	public GameObject levelObj;
	public UILabel levelLabel;
	
	public static int curSelectLevel = 1;
	public static LevelLineFire levelLineFireScript;
	
	// Use this for initialization
	void Start () {
		levelLineFireScript = this;
	}
	
	/// <summary>
	/// Showing sets GAMELEVEL. Hiding leaves the state alone, because the store sets its own
	/// first.
	/// </summary>
	public void ShowLevelLineFire(bool bShow){
		levelObj.SetActiveRecursively(bShow);
		if(bShow){
			GameData.gameState = GameState.GAMELEVEL;
			curSelectLevel = GameData.level_DefaultMode_MAP[GameData.curMap-1];
			levelLabel.text = "" + curSelectLevel;
		}
	}
	
	public void ResponseLevelBtn(string btnname){
		if(btnname.StartsWith("Level")){
			// "Level3" picks level 3, if it has been reached on this map.
			int level = int.Parse(btnname.Replace("Level",string.Empty));
			if(level <= GameData.level_DefaultMode_MAP[GameData.curMap-1]){
				curSelectLevel = level;
				levelLabel.text = "" + curSelectLevel;
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// The minimap. The HUD shows and hides it with the round.
/// </summary>
public class AdjustMinMap : MonoBehaviour {
	
	public static GameObject minMap;
	
	// Use this for initialization
	void Start () {
		minMap = gameObject;
		// Hidden until a round shows it.
		minMap.SetActive(false);
	}
}

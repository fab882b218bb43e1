/*
 * Start publishes this instance statically so other scripts can play the medkit sound through it.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour {
	
	public AudioSource drinkMedkit;
	
	public static GameSoundController gameSoundControllerScript;
	
	// Use this for initialization
	void Start () {
		gameSoundControllerScript = this;
	}
	
	public void DrinkMedkitSound(){
		drinkMedkit.Play();
	}
}

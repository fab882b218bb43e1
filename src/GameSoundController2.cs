using UnityEngine;

/// <summary>
/// Plays the end-of-round sounds.
/// </summary>
public class GameSoundController2 : MonoBehaviour {
	
	public AudioSource win;
	public AudioSource fail;
	
	public static GameSoundController2 gameSoundController2Script;
	
	// Use this for initialization
	void Start () {
		gameSoundController2Script = this;
	}
	
	public void PlayWin(){
		win.Play();
	}
	
	public void PlayFail(){
		fail.Play();
	}
}

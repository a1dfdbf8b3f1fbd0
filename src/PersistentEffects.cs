using UnityEngine;

public class PersistentEffects : MonoBehaviour {
	
	public static PersistentEffects Instance;
	
	private AudioSource myAudio;
	
	public AudioClip menuSelectSound, menuSwitchSound;
	
	void Awake () {
		// Survives scene loads, so menu sounds keep playing through the switch into the game
		// scene; the copy from a later load of the menu goes.
		DontDestroyOnLoad(gameObject);
		
		if (!Instance) {
			Instance = this;
		} else {
			Destroy(gameObject);
		}
		
		myAudio = audio;
	}
	
	public void MenuSelect() {
		myAudio.PlayOneShot(menuSelectSound);
	}
	
	public void MenuSwitch() {
		myAudio.PlayOneShot (menuSwitchSound);
	}
}

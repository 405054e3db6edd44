using UnityEngine;

public class OptionButton : MonoBehaviour {
	string myName;
	Transform t;
	
	Transform onSprite;
	Transform offSprite;
	
	tk2dTextMesh textMesh;
	
	void Start () {
		t = transform;
		myName = t.name;
		
		textMesh = transform.GetComponent<tk2dTextMesh>();
		
		onSprite = t.FindChild("On");
		offSprite = t.FindChild("Off");
		
		updateVisuals ();
	}
	
	/// <summary>
	/// Shows On when the setting is 1, except for SFX, whose key stores the off state, so 1 there
	/// shows Off. A name that matches none of these leaves both sprites as they are.
	/// </summary>
	private void updateVisuals() {
		if(myName == "SFX") {
            if(PlayerPrefs.GetInt("sfxOff") == 1) {
				offSprite.animation.Play();
				onSprite.renderer.enabled = false;
				offSprite.renderer.enabled = true;
			} else {
				onSprite.animation.Play();
				onSprite.renderer.enabled = true;
				offSprite.renderer.enabled = false;
			}
		}
		if(myName == "WindSwitch") {
			if(PlayerPrefs.GetInt("windOn") == 1) {
				onSprite.animation.Play();
				onSprite.renderer.enabled = true;
				offSprite.renderer.enabled = false;
			} else {
				offSprite.animation.Play();
				onSprite.renderer.enabled = false;
				offSprite.renderer.enabled = true;
			}
		}
		if(myName == "Music") {
			if(PlayerPrefs.GetInt("musicOn") == 1) {
				onSprite.animation.Play();
				onSprite.renderer.enabled = true;
				offSprite.renderer.enabled = false;
			} else {
				offSprite.animation.Play();
				onSprite.renderer.enabled = false;
				offSprite.renderer.enabled = true;
			}
		}
		if(myName == "Endless") {
			if(PlayerPrefs.GetInt("endless") == 1) {
				onSprite.animation.Play();
				onSprite.renderer.enabled = true;
				offSprite.renderer.enabled = false;
			} else {
				offSprite.animation.Play();
				onSprite.renderer.enabled = false;
				offSprite.renderer.enabled = true;
			}
		}
		if(myName == "IceLevels") {
			if(PlayerPrefs.GetInt("iceLevels") == 1) {
				onSprite.animation.Play();
				onSprite.renderer.enabled = true;
				offSprite.renderer.enabled = false;
			} else {
				offSprite.animation.Play();
				onSprite.renderer.enabled = false;
				offSprite.renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Any value other than 1 counts as off, and GetInt reads a missing key as 0, so the first
	/// press turns a setting on. Turning wind on also sets Game.wind to -3.
	/// </summary>
	public void push() {
		if(myName == "Music") {
			AudioManager.toggleMusic();
		}
		if(myName == "WindSwitch") {
            if(PlayerPrefs.GetInt("windOn") != 1) {
                PlayerPrefs.SetInt("windOn", 1);
            	Game.wind = -3;	
			} else {
				PlayerPrefs.SetInt("windOn", 0);
			}
		}
		if(myName == "SFX") {
			if(PlayerPrefs.GetInt("sfxOff") != 1) {
				PlayerPrefs.SetInt("sfxOff", 1);
			} else {
				PlayerPrefs.SetInt("sfxOff", 0);
			}
		}
		
		if(myName == "Endless") {
			if(PlayerPrefs.GetInt("endless") != 1) {
				PlayerPrefs.SetInt("endless",1);
			} else {
				PlayerPrefs.SetInt("endless", 0);
			}
		}
		
		if(myName == "IceLevels") {
			if(PlayerPrefs.GetInt("iceLevels") != 1) {
				PlayerPrefs.SetInt("iceLevels",1);
			} else {
				PlayerPrefs.SetInt("iceLevels", 0);
			}
		}
		if(myName == "WWW") {
			Application.OpenURL("http://www.studio-homepage.example");

		}
		AudioManager.PlaySoundVoice();
		updateVisuals();
	}
		
	
	void Update () {
	
	}
}

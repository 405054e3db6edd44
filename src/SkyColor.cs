/*
 * Tints the sky, background layers, rays and clouds between a white palette and a warm palette.
 * The references and target colours are static, so changeColor needs no instance, but Start must
 * first find the scene objects by name. doColorChange moves each sprite toward c for the sky and
 * c2 for everything else while Game.isMenu is set.
 */
using UnityEngine;

public class SkyColor : MonoBehaviour {
	
	static tk2dSprite sky;
	static tk2dSprite bg1a;
	static tk2dSprite bg1b;
	static tk2dSprite bg2a;
	static tk2dSprite bg2b;
	static Transform rays;
	static Transform clouds;
	static Color c;
	static Color c2;

	void Start () {
		sky = GameObject.Find("Sky").GetComponent<tk2dSprite>();
		bg1a = GameObject.Find("BG").GetComponent<tk2dSprite>();
		bg1b = GameObject.Find("BGC").GetComponent<tk2dSprite>();
		bg2a = GameObject.Find("BG2").GetComponent<tk2dSprite>();
		bg2b = GameObject.Find("BGC2").GetComponent<tk2dSprite>();
		rays = GameObject.Find("SkyBase").transform.FindChild("Rays");
		clouds = GameObject.Find("Clouds").transform;
		c = new Color(1,1,1,1);
		c2 = new Color(1,1,1,1);
	}
	
	/// <summary>
	/// dark picks the warm pair; otherwise both targets go back to white. The sprites change colour
	/// only when doColorChange runs.
	/// </summary>
	public static void changeColor (bool dark) {
		if (dark) {
			c = new Color(1,0.85f,0.45f,1); c2 = new Color(1f,0.9f,0.6f,1f);
		}
		else {
			c = new Color(1,1,1,1); c2 = new Color(1,1,1,1);
		}
	}
	
	void doColorChange () {
		if (Game.isMenu) {
			float speed = 10;
			foreach (Transform child in rays) {
				tk2dSprite childSpr = child.GetComponent<tk2dSprite>();
				// A Lerp factor of 10*deltaTime closes about a sixth of the remaining gap per
				// frame at 60 fps, which gives an easing curve rather than a fixed duration.
				childSpr.color = Color.Lerp(childSpr.color, c2, speed*Time.deltaTime);
			}
			foreach (Transform child in clouds) {
				tk2dSprite childSpr = child.GetComponent<tk2dSprite>();
				// Every cloud child needs a Shadow child that has its own sprite.
				tk2dSprite childSprShadow = child.FindChild("Shadow").GetComponent<tk2dSprite>();
				childSpr.color = Color.Lerp(childSpr.color, c2, speed*Time.deltaTime);
				childSprShadow.color = Color.Lerp(childSprShadow.color, c2, speed*Time.deltaTime);
			}
			sky.color = Color.Lerp (sky.color, c, speed*Time.deltaTime);
			bg1a.color = Color.Lerp (bg1a.color, c2, speed*Time.deltaTime);
			bg1b.color = Color.Lerp (bg1b.color, c2, speed*Time.deltaTime);
			bg2a.color = Color.Lerp (bg2a.color, c2, speed*Time.deltaTime);
			bg2b.color = Color.Lerp (bg2b.color, c2, speed*Time.deltaTime);
		}
	}
	
	void Update () {
		doColorChange();
	}
}

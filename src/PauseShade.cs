/*
 * Fades a sprite's alpha toward a target through static calls, so other scripts need no reference
 * to it. Start must run first, because every method uses the shared sprite field.
 */
using UnityEngine;

public class PauseShade : MonoBehaviour {
	static tk2dSprite sprite;
	static float alpha;
	static bool visible;
	
	void Start () {
		sprite = transform.GetComponent<tk2dSprite>();
		
	}
	
	public static void makeVisible(float amount) {
		visible = true;
		alpha = amount;
		
	}
	
	public static void flashVisible(float amount) {
		visible = false;
		sprite.color = new Color(1f,1f,1f,amount);
	}
	
	public static void makeInvisible() {
		visible = false;
	}
	
	/// <summary>
	/// Fades in at alpha*1.7 per second, so any target is reached in about 0.59 s, possibly
	/// overshooting by one frame's step. Fades out at 1.7 per second.
	/// </summary>
	void Update () {
		float currentAlpha = sprite.color.a;
		if(visible == true) {
			if(currentAlpha < alpha) {
				sprite.color = new Color(1f,1f,1f, currentAlpha+(alpha*1.7f)*Time.deltaTime);
			}
		} else {
			if(currentAlpha > 0f) {
				sprite.color = new Color(1f,1f,1f, currentAlpha-1.7f*Time.deltaTime);
			}
		}
	}
}

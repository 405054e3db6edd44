/*
 * Fades a single sprite through static state, so other code calls the static methods after Start
 * has cached the sprite. Update moves the alpha toward its target each frame. On low-end devices
 * the sprite is hidden and no colour changes are made.
 */
using UnityEngine;

public class WinCurtain : MonoBehaviour {
	static tk2dSprite sprite;
	static float alpha;
	static bool visible = false;

	void Start () {
		sprite = transform.GetComponent<tk2dSprite>();
		if (Game.isLowend) {
			sprite.renderer.enabled = false;
		}
	}
	
	public static void makeVisible (float amount) {
		visible = true;
		alpha = amount;
	}
	
	/// <summary>
	/// Jumps straight to the alpha and then holds it there.
	/// </summary>
	public static void makeVisibleInstantly (float amount) {
		visible = true;
		alpha = amount;
		if (!Game.isLowend) {
			sprite.color = new Color(1,1,1,amount);
		}
	}
	
	/// <summary>
	/// Shows the alpha at once, after which Update fades it out at 5 per second, so an alpha of 1
	/// disappears in about 0.2 s.
	/// </summary>
	public static void flashVisible (float amount) {
		visible = false;
		if (!Game.isLowend) {
			sprite.color = new Color(1,1,1,amount);
		}
	}
	
	public static void makeInvisible () {
		visible = false;
	}
	
	void Update () {
		if (!Game.isLowend) {
			float currAlpha = sprite.color.a;
			float mod = 5;
			if (visible && currAlpha < alpha) {
				// Alpha rises by alpha*5 per second, so any target is reached in about 0.2 s,
				// possibly passing it by one frame's step.
				sprite.color = new Color(1,1,1, currAlpha + alpha*mod*Time.deltaTime);
			}
			else if (!visible && currAlpha > 0) {
				sprite.color = new Color(1,1,1, currAlpha - mod*Time.deltaTime);
			}
		}
	}
}

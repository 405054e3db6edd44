/*
 * Fades the alpha of a single shared overlay sprite toward a target set through static calls, and
 * Update moves it a step each frame. Start must run first, because the instant and flash methods
 * write to the sprite directly.
 */
using UnityEngine;

public class BlackShade : MonoBehaviour {
	static tk2dSprite sprite;
	static float alpha;
	static bool visible;
	
	// Use this for initialization
	void Start () {
		sprite = transform.GetComponent<tk2dSprite>();
	}
	
	public static void makeVisible(float amount){
		visible = true;
		alpha = amount;
	}
	
	public static void makeVisibleInstantly(float amount){
		alpha = amount;
		visible = true;
		sprite.color = new Color(1, 1, 1, amount);
	}
	
	public static void flashVisible(float amount){
		visible = false;
		sprite.color = new Color(1, 1, 1, amount);
	}
	
	public static void makeInvisible(){
		visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		float alph = sprite.color.a;
		if(visible && alph < alpha){
			// The fade-in rate scales with the target: a target of 0.9 rises at about 1.53 per
			// second. Fading out runs at a fixed 1.7 per second.
			sprite.color = new Color(1, 1, 1, alph+(alpha*170)/100*Time.deltaTime);
		}else if(!visible && alph > 0){
			sprite.color = new Color(1, 1, 1, alph-(170/100f)*Time.deltaTime);
		}
	}
}

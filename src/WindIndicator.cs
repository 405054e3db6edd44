/*
 * Shows Game.wind as a row of up to five sprites: on the right for positive values and on the left
 * for negative ones. Start caches the ten sprites from the RightN children under Right and the
 * LeftN children under Left. Update sets all ten every frame, so the display follows wind changes
 * without other code having to notify it.
 */
using UnityEngine;

public class WindIndicator : MonoBehaviour {
	Transform t;
	int wind;
	tk2dSprite r1;
	tk2dSprite r2;
	tk2dSprite r3;
	tk2dSprite r4;
	tk2dSprite r5;
	tk2dSprite l1;
	tk2dSprite l2;
	tk2dSprite l3;
	tk2dSprite l4;
	tk2dSprite l5;

	void Start () {
		t = transform;

		r1 = t.FindChild("Right").FindChild("Right1").GetComponent<tk2dSprite>();
		r2 = t.FindChild("Right").FindChild("Right2").GetComponent<tk2dSprite>();
		r3 = t.FindChild("Right").FindChild("Right3").GetComponent<tk2dSprite>();
		r4 = t.FindChild("Right").FindChild("Right4").GetComponent<tk2dSprite>();
		r5 = t.FindChild("Right").FindChild("Right5").GetComponent<tk2dSprite>();
		
		l1 = t.FindChild("Left").FindChild("Left1").GetComponent<tk2dSprite>();
		l2 = t.FindChild("Left").FindChild("Left2").GetComponent<tk2dSprite>();
		l3 = t.FindChild("Left").FindChild("Left3").GetComponent<tk2dSprite>();
		l4 = t.FindChild("Left").FindChild("Left4").GetComponent<tk2dSprite>();
		l5 = t.FindChild("Left").FindChild("Left5").GetComponent<tk2dSprite>();
	}
	
	void Update () {
		// Sprite N on a side is visible once the wind's size reaches N. For example, wind 3 shows
		// Right1 to Right3 and hides the rest and every Left sprite. Wind 0 hides everything, and
		// values beyond ±5 still show only five sprites.
		wind = Game.wind;
		if (wind >= 1) {
			r1.renderer.enabled = true; 
		} else { r1.renderer.enabled = false;}
		if (wind >= 2) {
			r2.renderer.enabled = true; 
		} else { r2.renderer.enabled = false;}
		if (wind >= 3) {
			r3.renderer.enabled = true; 
		} else { r3.renderer.enabled = false;}
		if (wind >= 4) {
			r4.renderer.enabled = true; 
		} else { r4.renderer.enabled = false;}
		if (wind >= 5) {
			r5.renderer.enabled = true; 
		} else { r5.renderer.enabled = false; }
		
		
		// The left side uses the same rule with thresholds from -1 to -5.
		if (wind <= -1) {
			l1.renderer.enabled = true; 
		} else { l1.renderer.enabled = false;}
		if (wind <= -2) {
			l2.renderer.enabled = true; 
		} else { l2.renderer.enabled = false;}
		if (wind <= -3) {
			l3.renderer.enabled = true; 
		} else { l3.renderer.enabled = false;}
		if (wind <= -4) {
			l4.renderer.enabled = true; 
		} else { l4.renderer.enabled = false;}
		if (wind <= -5) {
			l5.renderer.enabled = true; 
		} else { l5.renderer.enabled = false;}
	}
}

/*
 * Starts the object's animation looping as soon as it is enabled, unless Game.isIpod4 is set.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimationStart : MonoBehaviour {
	
	Transform t;
	
	void OnEnable () {
		t = transform;
		if (!Game.isIpod4) {
			instaStart();
		}
	}
	
	private IEnumerator waitAndStart () {
		// The delay falls between 0.01 s and three quarters of the clip; for example, a 2 s clip
		// waits up to 1.5 s.
		float maxWait = t.animation.clip.length * 0.75f;
		float waitTime = Random.Range(0.01f, maxWait);
		yield return new WaitForSeconds(waitTime);
		t.animation.wrapMode = WrapMode.Loop;
		t.animation.Play();	
	}
	
	void instaStart () {
		t.animation.wrapMode = WrapMode.Loop;
		t.animation.Play();
	}
	
	void Update () {

	}
}

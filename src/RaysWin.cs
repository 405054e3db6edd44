/*
 * Rotates while the parent's renderer is enabled and hides itself otherwise, using a step
 * fixed from the first frame's deltaTime.
 */
using UnityEngine;

public class RaysWin : MonoBehaviour {
	
	Transform t;
	float speed;
	
	void Start () {
		t = transform;
		speed = -4*Time.deltaTime;
	}
	
	void Update () {
		if (t.parent.renderer.enabled) {
			t.renderer.enabled = true;
			t.Rotate(0, 0, speed);
		}
		else {
			t.renderer.enabled = false;
		}
	}
}

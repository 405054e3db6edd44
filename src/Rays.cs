/*
 * Spins the background rays every physics step unless the device is low-end; the object named Rays
 * turns at -3 degrees per second and any other at -3.5.
 */
using UnityEngine;

public class Rays : MonoBehaviour {

	Transform t;
	float speedMod;

	void Start () {
		t = transform;
		if (transform.name == "Rays") {
			speedMod = -3;
		}
		else {
			speedMod = -3.5f;
		}
	}
	
	void FixedUpdate () {
		if (!Game.isLowend) {
			float finalSpeed;
			if (PlayerPrefs.GetInt("windOn") == 1) {
				// |wind|/5 uses integer division, so wind of size 5 adds 1 and smaller wind adds
				// nothing. The sign then follows the wind: -5 gives -2, which flips to 2.
				finalSpeed = speedMod + 1*(Mathf.Abs(Game.wind)/5);
				if (Game.wind < 0) {
					finalSpeed *= -1;
				}
			}
			else {
				finalSpeed = speedMod;
			}
			t.Rotate(0, 0, finalSpeed*Time.deltaTime);
		}
	}
}

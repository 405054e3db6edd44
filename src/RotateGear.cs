/*
 * Turns the gear at -20 degrees per second around z, whatever the frame rate.
 */
using UnityEngine;

public class RotateGear : MonoBehaviour {

	Transform t; 
	
	void Start () {
		t = transform;
	}
	
	void Update () {
		t.Rotate(0, 0, -20*Time.deltaTime);
	}
}

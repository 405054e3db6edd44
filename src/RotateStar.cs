/*
 * Turns the star at -40 degrees per second around z, whatever the frame rate.
 */
using UnityEngine;

public class RotateStar : MonoBehaviour {

	Transform t; 
	
	void Start () {
		t = transform;
	}
	
	void Update () {
		t.Rotate(0, 0, -40*Time.deltaTime);
	}
}

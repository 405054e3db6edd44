/*
 * Moves the object to the world origin once at start; Update does nothing.
 */
using UnityEngine;

public class ZeroPos : MonoBehaviour {
	
	void Start () {
		transform.position = Vector3.zero;
	}
	
	void Update () {
		
	}
}

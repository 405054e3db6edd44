/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour {
	
	void Start () {
		
	}
	
	
	void Update () {
		
	}
}

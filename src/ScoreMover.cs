/*
 * Caches its transform and name on start; Update does nothing.
 */
using UnityEngine;

public class ScoreMover : MonoBehaviour {
	
	Transform myTra;
	string myName;
	
	void Start () {
		myTra = transform;
		myName = myTra.name;
	}
	
	
	void Update () {
		
	}
}

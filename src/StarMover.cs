using UnityEngine;

public class StarMover : MonoBehaviour {
	
	Transform myTra;
	string myName;
	
	void Start () {
		myTra = transform;
		myName = myTra.name;
	}
	
	
	void Update () {
		
	}
}

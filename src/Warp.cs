/*
 * When the object enters the trigger named Edge, it moves to the other side by mirroring local x
 * and adding adder toward the middle; for example, x of 20 becomes -10 and x of -20 becomes 10.
 */
using UnityEngine;

public class Warp : MonoBehaviour {

	Transform t;
	float adder = 10;
	
	void Start () {
		t = transform;
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider col) {
		if (col.transform.name == "Edge") {
			float add = adder;
			if (t.localPosition.x < 0) {
				add = -adder;
			}
			t.localPosition = new Vector3(-t.localPosition.x+add, t.localPosition.y, t.localPosition.z);
		}
	}
}

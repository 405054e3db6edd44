/*
 * On start, keeps x and y and sets local z to a small random value between 0.00001 and 0.001.
 */
using UnityEngine;

// use this to fix Z clipping from changing x and y (as it will always increment these values instead)
public class RandomZ : MonoBehaviour {
	
	void Start () {
		Transform t = transform;
		t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, Random.Range(0.001f, 0.00001f));
	}
	
	
	void Update () {
		
	}
}

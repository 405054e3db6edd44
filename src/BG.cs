using UnityEngine;

public class BG : MonoBehaviour {
	Transform t;
	Transform camT;

	// Use this for initialization
	void Start () {
		t = transform;
		camT = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void Update () {
		t.localPosition = new Vector3(0, -camT.position.y/12+0.8f, t.localPosition.z);
	}
}

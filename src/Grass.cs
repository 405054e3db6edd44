using UnityEngine;
using System.Collections;

public class Grass : MonoBehaviour {
	Transform t;
	
	// Use this for initialization
	void Start () {
		t = transform;
		if(!Game.isLowend)
			StartCoroutine(waitAndStart());
	}
	
	IEnumerator waitAndStart()
	{
		float waitTime = Random.Range(0.01f, 3f);
		yield return new WaitForSeconds(waitTime);
		t.animation.wrapMode = WrapMode.Loop;
		t.animation.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;

public class Intro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Game.isIntro = true;
		
		Physics.gravity = new Vector3 (0,Game.gravity,Physics.gravity.z);
		Game.over = false;
		Time.timeScale = Game.timeScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

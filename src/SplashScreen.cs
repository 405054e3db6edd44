/*
 * Loads SceneMain once the short delay has run out; finished stops the scene from being loaded
 * twice.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	bool finished = false;
	float delay = 0.001f;
	
	void Start () {
		
	}
	
	void Update () {
		if (delay > 0)delay -= 1*Time.deltaTime;
		else if(!finished)
		{
			Application.LoadLevel("SceneMain");
			finished = true;
		}
		
	}
}

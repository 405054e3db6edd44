/*
 * Displays frames per second on a text mesh, averaged over windows of updateInterval real-time
 * seconds and redrawn every frame.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {

    public float updateInterval = 0.5F;
 
    private float lastInterval;
    private int frames = 0;
    private float fps;
 	
	tk2dTextMesh textMesh;
	// Use this for initialization
	void Start () {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		textMesh = transform.GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if( timeNow > lastInterval + updateInterval ) {
		    // For example, 31 frames over 0.51 s gives about 60.8, which is shown as 60 after
		    // truncation.
		    fps = frames / (timeNow - lastInterval);
		    frames = 0;
		    lastInterval = timeNow;
		}
		int intFps = (int)fps;
		textMesh.text = "FPS: "+intFps;
		textMesh.Commit();
	}
}

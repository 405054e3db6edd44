/*
 * Turns touches on the two GUI buttons and the W and UpArrow keys into push calls on two Button
 * components every frame. Touches are raycast from the GUI camera, and a button counts as held
 * while any non-canceled touch hits it. The previous frame's touch state is kept so a release can
 * be sent once a touch stops.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	
	private Button p1Button;
	private Button p2Button;
	
	private Camera guiCamera;
	private LayerMask mask;
	private bool p1Touched;
	private bool p2Touched;

	// Use this for initialization
	void Start () {
		p1Button = GameObject.Find("P1Button").GetComponent<Button>();
		p2Button = GameObject.Find("P2Button").GetComponent<Button>();
		guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
		// Only colliders on layer 10 are hit by the touch raycasts.
		mask = 1 << 10;
	}
	
	// Update is called once per frame
	void Update () {

		bool p1Touch = false;
		bool p2Touch = false;
		
		int i=0;
		int n=Input.touchCount;
		// A button can be pushed more than once in a frame if several touches land on it.
		while (i < n) {
			Touch touch = Input.GetTouch(i);
			
			Ray ray = guiCamera.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, mask)) {
				if (hit.transform.name == "P1Button") {
					if (touch.phase != TouchPhase.Canceled) {
						p1Touch = true;
						p1Button.push(true);
					}
				}
				
				if (hit.transform.name == "P2Button") {
					if (touch.phase != TouchPhase.Canceled) {
						p2Touch = true;
						p2Button.push(true);
					}
				}
				
			}
			i++;
		}
		
		// A button whose touch has ended is let go, as a released key lets it go.
		if (p1Touched && !p1Touch && !Input.GetKey(KeyCode.W)) {
			p1Button.push(false);
		}
		if (p2Touched && !p2Touch && !Input.GetKey(KeyCode.UpArrow)) {
			p2Button.push(false);
		}
		// This frame's state becomes the baseline for the release check on the next frame.
		p1Touched = p1Touch;
		p2Touched = p2Touch;
		
		// A held key pushes true every frame, and the key-up frame sends false.
		if (Input.GetKey(KeyCode.W)) {
			p1Button.push(true);
		}
		
		if (Input.GetKeyUp(KeyCode.W)) {
			p1Button.push(false);
		}
		
		if (Input.GetKey(KeyCode.UpArrow)) {
			p2Button.push(true);
		}
		
		if (Input.GetKeyUp(KeyCode.UpArrow)) {
			p2Button.push(false);
		}
		
	}
}

/*
 * Caps the application frame rate at 60 when this component starts.
 */
using UnityEngine;

public class ApplicationSetup : MonoBehaviour {
	void Start () {
		Application.targetFrameRate = 60;
	}
}

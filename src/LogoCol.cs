using UnityEngine;

public class LogoCol : MonoBehaviour {

	private string myName;
	private Logo parentScript;
	
	// Use this for initialization
	void Start () {
		myName = transform.name;
		parentScript = transform.parent.GetComponent<Logo>();	
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.transform.name == "LogoBorder") {
			if (myName == "Left") {
				parentScript.jump(true, true);	
			}else{
				parentScript.jump(true, false);	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class CreateLogo : MonoBehaviour {
	static GameObject logoPrefab;
	static GameObject logo;
	
	// Use this for initialization
	
	void Start () {
		
	}
	
	void OnEnable(){
		respawn();
	}
	
	void OnDisable(){
		Destroy(logo);
	}
	
	public static void respawn(){
		Destroy(logo);
		logoPrefab = (GameObject)Resources.Load("Logo");
		logo = (GameObject)Instantiate(logoPrefab, new Vector3(0, 16, -5), Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

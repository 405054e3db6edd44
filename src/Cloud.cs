/*
 * Moves a cloud sideways at a speed set by its sprite size and by the wind, and moves it
 * vertically with the camera to create parallax. It does nothing while Game.isIpod4 is true.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	Transform t;
	float randomSpeedFactor;
	float sizeSpeedFactor;
	tk2dSprite sprite;
	Transform camT;
	float orgY, posMod = 2;
	
	// Use this for initialization
	void Start () {
		t = transform;
		camT = Camera.mainCamera.transform;
		orgY = t.position.y;
		sprite = t.GetComponent<tk2dSprite>();
		float x = sprite.scale.x;
		float y = sprite.scale.y;
		if(x < 0) x = -x;
		if(y < 0) y = -y;
		// Larger sprites move more slowly: a scale of 1 by 1 gives (14-3)/10=1.1.
		sizeSpeedFactor = (14-((x+y)*1.5f))/10;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Game.isIpod4){
			float windSpeedMod;
			if(PlayerPrefs.GetInt("windOn") == 1){
				// Wind raises the speed, and negative wind reverses the direction; for example, a
				// wind of -5 gives 1+5/4=2.25, negated to -2.25.
				windSpeedMod = 1 + 1*Mathf.Abs(Game.wind)/4;
				if(Game.wind < 0) windSpeedMod = -windSpeedMod;
			}else{
				windSpeedMod = 1;
			}
			t.Translate(Vector3.right*(windSpeedMod*sizeSpeedFactor)*Time.deltaTime);
			
			posMod = Mathf.Lerp(posMod, 2, 10*Time.deltaTime);
			t.localPosition = new Vector3(t.localPosition.x, camT.position.y/posMod*sizeSpeedFactor + orgY - 13, t.localPosition.z);
		}
		
	}
}

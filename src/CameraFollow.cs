/*
 * Moves and zooms the main camera according to game state. In the menu it eases toward a fixed
 * point and size and shows the shade at 0.9. When the time scale is below Game.timeScale, it jumps
 * quickly onto the head of the player who did not win the round and zooms in. Otherwise it follows
 * the connector, or the spawn point when there are no players, and zooms out as the connector
 * moves faster.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    Transform myTransform;
    Transform myFollowPoint;
    Vector3 headV = Vector3.zero;
    Vector3 origPos;
    float adder;
	Camera c;
	float followSpeed;
	static float o;
	Menu menu;
	bool headFound;
	Vector3 winPos = Vector3.zero, fp = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		headFound = false;
		myTransform = transform;
		origPos = myTransform.position;
        myFollowPoint = GameObject.Find("PlayersSpawn").transform;
		headV = Vector3.zero;
        adder = 0;
        c = Camera.mainCamera;
        o = 8;
		followSpeed = 3;
		menu = c.GetComponent<Menu>();
		winPos = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Game.isMenu){
			// In slow motion, the head to follow is chosen only once. Its velocity, clamped to ±2
			// on each axis, becomes an offset that fades out over the following frames.
			if(Time.timeScale < Game.timeScale){
				adder = 0;
				followSpeed = 30;
				if(!headFound){
					if(Game.p1WonRound){
						myFollowPoint = GameObject.Find("P2").transform.FindChild("Head");
					}else{
						myFollowPoint = GameObject.Find("P1").transform.FindChild("Head");
					}
					float vx = myFollowPoint.rigidbody.velocity.x;
					float vy = myFollowPoint.rigidbody.velocity.y;
					if(vx > 2) vx = 2;
					if(vx < -2) vx = -2;
					if(vy > 2) vy = 2;
					if(vy < -2) vy = -2;
					headV = new Vector3(vx, vy, 0);
					headFound = true;
				}
				// For example, with Game.timeScale at 0.97 and a time scale of 0.3, the factor is
				// 1.3*0.3+0.03=0.42, which is raised to 0.6, giving a size of 4.8 when o is 8.
				c.orthographicSize = Mathf.Lerp(c.orthographicSize, o*Mathf.Max(0.6f, 1.3f*Time.timeScale + (1-Game.timeScale)), 100*Time.deltaTime);
			}else{
				winPos = Vector3.zero;
				headFound = false;
	            Transform connector = GameObject.Find("Connector").transform;
				// The squared speed is capped at 100, so the zoom-out adds at most 2; a squared
				// speed of 50 gives a size of 9 when o is 8.
				float o2 = o+((2*Mathf.Min(100, connector.rigidbody.velocity.sqrMagnitude))/100);
	            c.orthographicSize = Mathf.Lerp(c.orthographicSize, o2, 1.5f*Time.deltaTime);
				if(Game.playersExist || Game.isIntro){
                    myFollowPoint = connector;
					followSpeed = 5;
					adder = o/8;
	            }else{
	                myFollowPoint = GameObject.Find("PlayersSpawn").transform;
					followSpeed = 50;
	            }
			}
			fp = myFollowPoint.position;
		    if(headV != Vector3.zero){
		        fp += headV;
		        headV = Vector3.Lerp(headV, Vector3.zero, 20*Time.deltaTime);
		    }
			// Raises the target by 3 during the intro after a game is over, at normal time scale.
			if(Game.over && Game.isIntro && Time.timeScale == Game.timeScale) fp += new Vector3(0, 3, 0);
            myTransform.position = Vector3.Lerp(myTransform.position, new Vector3(fp.x, fp.y + adder, origPos.z), followSpeed*Time.deltaTime);
		}else{
			BlackShade.makeVisibleInstantly(0.9f);
			followSpeed = 15;
			if(!Game.isOptions){
				c.orthographicSize = Mathf.Lerp(c.orthographicSize, 14, 17*Time.deltaTime);
			}else{
				c.orthographicSize = Mathf.Lerp(c.orthographicSize, 11, 17*Time.deltaTime);
			}
			myTransform.position = Vector3.Lerp(myTransform.position, new Vector3(0, 11, 0), followSpeed*Time.deltaTime);
		}
	}
}

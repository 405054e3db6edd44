/*
 * Turns a press on a player's button into sprite feedback, a one-time ready mark and that player's
 * jump. Update looks up both players once they exist, and until then push does nothing.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	Transform myTra;
	string myName;
	Player p1;
	Player p2;
	bool animatedOnce;
	int normId;
	int pressedId;
	tk2dSprite sprite;
	
	// Use this for initialization
	void Start () {
		myTra = transform;
		myName = myTra.name;
		sprite = myTra.FindChild("Sprite").GetComponent<tk2dSprite>();
		normId = sprite.spriteId;
		if(myName == "P1Button"){
			pressedId = sprite.GetSpriteIdByName("buttonredpressed");
		}else{
			pressedId = sprite.GetSpriteIdByName("buttonbluepressed");
		}
	}
	
	/// <summary>
	/// While the button is held, the pressed sprite is set only once, and releasing it restores the
	/// normal sprite. The P1 button does not act in single-player, and a dead player's button
	/// changes only the sprite.
	/// </summary>
	public void push(bool pressed){
		if(p1){
			if(pressed && !animatedOnce){
				sprite.spriteId = pressedId;
				animatedOnce = true;
			}else if(!pressed){
				sprite.spriteId = normId;
				animatedOnce = false;
			}
			if(myName == "P1Button" && !p1.isDead && !Game.isSinglePlayer){
				if(!Game.p1ready && pressed){
					gameObject.transform.FindChild("Arrow").renderer.enabled = false;
					gameObject.transform.FindChild("Check").animation.Play("CheckIn");
					Game.p1ready = true;
				}
				p1.jump(pressed);
			}else if(myName == "P2Button" && !p2.isDead){
				if(!Game.p2ready && pressed){
					gameObject.transform.FindChild("Arrow").renderer.enabled = false;
					gameObject.transform.FindChild("Check").animation.Play("CheckIn");
					Game.p2ready = true;
				}
				p2.jump(pressed);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Both players are looked up together, and a null p1 is what triggers the lookup.
		if(Game.playersExist && p1 == null){
			p1 = GameObject.Find("P1").GetComponent<Player>();
			p2 = GameObject.Find("P2").GetComponent<Player>();
		}
	}
}

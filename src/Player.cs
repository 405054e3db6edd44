/*
 * Drives one ragdoll fighter made of hinge joints, acting as P1 or P2 according to the object's
 * name. Start caches the joints, builds joint-limit presets, and retints or mirrors the sprites
 * for each side. jump swaps the leg presets between a crouched pose and an extended pose, so
 * pressing and then releasing makes a hop. Each Update runs the computer player, locks the lower
 * torso against the upper torso's angle, and then handles the round's end. At the end the loser's
 * limits loosen into a limp pose while timeScale climbs back from slow motion, after which the
 * menu resets the round.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	bool isNormal = true; 
	static float normalDelayMax = 0.3f;
	Transform myTra;
	Transform myTorsoHiTra;
	string myName;
	HingeJoint legHi;
	HingeJoint legLo;
	HingeJoint torsoLo;
	HingeJoint torsoHi;
	HingeJoint armHi;
	JointLimits legHiMin;
	JointLimits legHiNorm;
	JointLimits legHiMax;
	JointLimits legLoMin;
	JointLimits legLoNorm;
	JointLimits legLoMax;
	JointLimits legLoDead;
	JointLimits legHiDead;
	JointLimits torsoDead;
	JointLimits headDead;
	JointLimits torsoLoLim;
	float normalDelay;
	bool kine = false;
	bool hnghSoundPlayed;
	bool hopSoundPlayed;
	bool inTheAir;
	public bool isDead;
	bool isSloMo;
	float bulletTimeCounter;
	public float pressedFor;
	Player opponent;
	Menu menu;
	GameObject connector;
	
	void Start(){
		myTra = transform;
		myTorsoHiTra = transform.FindChild("TorsoHi");
		myName = myTra.name;
		
		legHi = transform.FindChild("LegHi").GetComponent<HingeJoint>();
		legLo = transform.FindChild("LegLo").GetComponent<HingeJoint>();
		torsoLo = transform.FindChild("TorsoLo").GetComponent<HingeJoint>();
		torsoHi = transform.FindChild("TorsoHi").GetComponent<HingeJoint>();
		
		connector = transform.parent.FindChild("Connector2").gameObject;
		
		// Each pose preset sets min and max only delta apart, so the hinge is held at one angle;
		// for example, legHiMin keeps the upper leg at 20 degrees.
		float delta = 0.000006f;
		legHiMin = legHi.limits;
		legHiMin.min = 20;
		legHiMin.max = legHiMin.min + delta;
		legHiMin.minBounce = 0;
		legHiMin.maxBounce = 0.1f;
		legHiMax = legHi.limits;
		legHiMax.min = -45;
		legHiMax.max = legHiMax.min + delta;
		legHiMax.minBounce = 0;
		legHiMax.maxBounce = 0.1f;
		legLoMin = legLo.limits;
		legLoMin.min = -80;
		legLoMin.max = legLoMin.min + delta;
		legLoMin.minBounce = 0;
		legLoMin.maxBounce = 0.1f;
		legLoMax = legLo.limits;
		legLoMax.min = 50;
		legLoMax.max = legLoMax.min + delta;
		legLoMax.minBounce = 0;
		legLoMax.maxBounce = 0.1f;
		// The death presets use wide ranges instead, such as 0 to 360, so the limbs move loosely
		// after the round is lost.
		legLoDead = legLo.limits; legLoDead.min = -100; legLoDead.max = 0; 
		legHiDead = legLo.limits; legHiDead.min = 0; legHiDead.max = 360;
		torsoDead = torsoLo.limits; torsoDead.min = -10; torsoDead.max = 10;
		headDead = torsoHi.limits; headDead.min = -15; headDead.max = 20;
		
		menu = GameObject.Find("Main Camera").GetComponent<Menu>();

		// In single player, P1 switches to the sprite named with the suffix 3. Every child except
		// TorsoLo, AICol and ArmHi needs a Sprite1 child, or the lookup returns null and the
		// access throws.
		if (myName == "P1" && Game.isSinglePlayer) {
			foreach (Transform child in myTra) {
				if (child.name != "TorsoLo" && child.name != "AICol" && child.name != "ArmHi"){
					tk2dSprite spr = child.FindChild("Sprite1").GetComponent<tk2dSprite>();
					spr.spriteId = spr.GetSpriteIdByName(spr.GetCurrentSpriteDef().name+3);
				}
			}
		}
		// P2 uses the variants with suffix 2 and negates the local z of both Sprite1 and Sprite2,
		// which reverses their draw order. ArmHi keeps its sprite but still gets the z flip.
		if (myName == "P2") {
			foreach (Transform child in myTra) {
				if (child.name != "TorsoLo" && child.name != "AICol") {
					if (child.name != "ArmHi") {
						tk2dSprite spr = child.FindChild("Sprite1").GetComponent<tk2dSprite>();
						spr.spriteId = spr.GetSpriteIdByName(spr.GetCurrentSpriteDef().name+2);
					}
				
				child.FindChild("Sprite1").localPosition = new Vector3(
					child.FindChild("Sprite1").localPosition.x, 
					child.FindChild("Sprite1").localPosition.y, 
					-child.FindChild("Sprite1").localPosition.z);
				child.FindChild("Sprite2").localPosition = new Vector3(
					child.FindChild("Sprite2").localPosition.x, 
					child.FindChild("Sprite2").localPosition.y, 
					-child.FindChild("Sprite2").localPosition.z);
				}
			}
		}
		
		// The fighter starts crouched with the min presets, which jump(false) restores.
		legHi.limits = legHiMin;
		legLo.limits = legLoMin;	
		isDead = false;
		isSloMo = false;
	}
	
	public void reset () {
		Debug.Log ("asdfasdf");
	}
	
	/// <summary>
	/// Finds the other fighter by name once and caches it; any fighter not named P1 takes P1 as its
	/// opponent.
	/// </summary>
	void defineOpponent () {
		if (opponent == null) {
			if (myName == "P1") {
				opponent = GameObject.Find("P2").GetComponent<Player>();
			}
			else {
				opponent = GameObject.Find("P1").GetComponent<Player>();	
			}
		}	
	}
	
	void torsoLoLimits () {
		if (!isDead) {
		torsoLoLim = torsoLo.limits;
		float angle = myTorsoHiTra.localRotation.eulerAngles.z;
		if (angle > 180) {
			angle = angle - 360;
		}
		if (angle < -180) {
			angle = angle + 360;
		} 
		// Pins TorsoLo at the negative of TorsoHi's local angle; for example, 30 degrees gives
		// limits of -30 to -30. This is skipped after death so the dead pose stays in place.
		torsoLoLim.min = -angle;
		torsoLoLim.max = -angle;
		torsoLoLim.minBounce = 0;
		torsoLoLim.maxBounce = 0.1f;
		torsoLo.limits = torsoLoLim;
		}
	}
	
 	
	public void jump (bool pressed) {
		if (!isDead) {
			isNormal = false;
			if (pressed) {
				// Counts the seconds the button has been held. The opponent's AI reads this value,
				// and a release sets it back to zero.
				pressedFor += 1*Time.deltaTime;
					
				// hopSoundPlayed makes the voice and the animation restart fire once per press.
				// The animation restarts only at normal time scale and not on low-end devices.
				if (!hopSoundPlayed) {
					if (!Game.isLowend && Time.timeScale == Game.timeScale) {
						myTra.animation.Stop(); myTra.animation.Play();
					}
					hopSoundPlayed = true;
					AudioManager.PlaySoundVoice();
				}
				
				if (legHi) {
					legHi.limits = legHiMax;
					legLo.limits = legLoMax;
				}
			}
			else {
				pressedFor = 0;
				if (legHi) {
					legHi.limits = legHiMin;
					legLo.limits = legLoMin;
				
					// Sound 11 plays on release only after a press that started a hop, at pitch
					// 0.9 for P1 and 1 for P2.
					if (hopSoundPlayed) {
						if (myName == "P1") {
							AudioManager.PlaySoundWithPitch(11, 0.9f);
						}
						else {
							AudioManager.PlaySoundWithPitch(11, 1f);
						}					
					}
					hopSoundPlayed = false;
				}
			}
			normalDelay = normalDelayMax;
		}
	}
	
	void doGameOver () {
		if (Game.over) {
			// Only the round's loser enters this block: P1 when p1WonRound is false, and P2 when
			// it is true. isDead stops the block from running again.
			if (myName == "P1" && !Game.p1WonRound && !isDead
				|| myName == "P2" && Game.p1WonRound && !isDead) {
				legHi.limits = legHiDead;
				legLo.limits = legLoDead;
				torsoLo.limits = torsoDead;
				torsoHi.limits = headDead;
				isDead = true;
				isSloMo = true;
				// The counter is subtracted from Game.timeScale and then shrinks by 1.2 per scaled
				// second, so slow motion lasts about 0.87/1.2 ≈ 0.73 scaled seconds.
				bulletTimeCounter = 0.87f;
			}
			Destroy(connector);
			if (isDead) { 
				if (!isSloMo) {
					// Once slow motion has ended, the dead fighter sets the global gravity y to
					// -20, which affects every rigidbody.
					Physics.gravity = new Vector3(Physics.gravity.x, -20f, Physics.gravity.z);
				}
				if (bulletTimeCounter > 0) {
					if (isSloMo) {
						Time.timeScale = Game.timeScale - bulletTimeCounter;
					}
					bulletTimeCounter -= 1.2f*Time.deltaTime;
				}
				else {
					Time.timeScale = Game.timeScale;
					// During the intro, the slow-motion ending plays but the round is not reset.
					if (!Game.isIntro) {
						menu.resetRound();
					}
					isSloMo = false;
				}
			}
		}
	}
	
	void doAI () {
		// && binds tighter than ||, so the AI runs for both fighters during the intro and only for
		// P1 in single player.
		if (Game.isIntro && !Game.over|| myName == "P1" && Game.isSinglePlayer && !Game.over) {
			defineOpponent();
			// If the opponent has held jump for more than 0.7 s, the AI presses too. Otherwise
			// each frame has a 3% chance to press and a separate 3% chance to release, so the
			// length of each hold is random.
			if (opponent.pressedFor > 0.7f) {
				jump (true);
			} else {
				if (Random.value > 0.97f) {
					jump (true);
				}
				if (Random.value > 0.97f) {
					jump (false);
				}
			}
		}
	}
	
	/// <summary>
	/// Makes the single-player P1 press jump; the release is left to doAI's random chance.
	/// </summary>
	public void aiCol () {
		if (myName == "P1" && Game.isSinglePlayer) {
			jump(true);
		}
	}
	
	void Update () {
		if (!Game.over) {
			// With zero vertical gravity the connector is made kinematic, so physics does not move
			// it.
			if (Physics.gravity.y == 0f){
				connector.rigidbody.isKinematic = true;
			} else {
				connector.rigidbody.isKinematic = false;
			}
		}
		
		// The order matters: AI input comes first, then the torso follows the current pose, and
		// then game over may replace the limits with the death presets.
		doAI();
		torsoLoLimits();
		doGameOver();
	}
}

/*
 * Ends a round when a wrestler's head touches anything tagged "Ground": it gives the point to the
 * other side, plays the score banner, star, sound and voice effects, and shows a power number and
 * a made-up move name. Start looks up scene objects by name and fills the two word tables.
 * FixedUpdate keeps the head's squared speed, and doCollision turns that into power. Both
 * collision callbacks go to doCollision, which runs only while the static Game.over is false and
 * sets it at the end. Shared state lives in static Game fields and the "endless" PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections;

public class Head : MonoBehaviour {
	
	private Transform myTra;
	private string myParName;
	private Rigidbody myRig;
	
	private Transform p1ScoreT;
	private Transform p1ScoreAltT;
	private Transform p2ScoreT;
	private Score p1Score;
	private Score p2Score;
	
	private Transform[] starArray;
	
	private string[] prefixArray;
	private string[] suffixArray;
	
	private Transform hurt;
	private Transform extra;
	private tk2dTextMesh damaText;
	private tk2dTextMesh wmText;
	
	private Transform scoreRed;
	private Transform scoreBlue;
	private Transform scoreBlack;
	
	private Transform wind;
	
	private float vel;
	
	private Kong kong;
	
	// Use this for initialization
	void Start () {
		
		kong = GameObject.Find("Kong").GetComponent<Kong>();
	
		hurt = GameObject.Find("Hurt").transform;
		extra = GameObject.Find("Extra").transform;
		damaText = extra.FindChild("Dama").GetComponent<tk2dTextMesh>();
		wmText = extra.FindChild("WrestlingMove").GetComponent<tk2dTextMesh>();
		
		wind = GameObject.Find("Wind").transform;
		
		extra.animation.Play("ExtraHide");
		
		myTra = transform;
		myRig = transform.rigidbody;
		
		// The parent's name ("P1" or "P2") says whose head this is, and so which side lost when it
		// lands.
		myParName= myTra.parent.name;
		
		p1ScoreT = GameObject.Find("P1Score").transform.FindChild("Score");
		p2ScoreT = GameObject.Find("P2Score").transform.FindChild("Score");
		p1ScoreAltT = GameObject.Find("P1Score").transform.FindChild("ScoreAlt");
		p1Score = GameObject.Find("P1Score").GetComponent<Score>();
		p2Score = GameObject.Find("P2Score").GetComponent<Score>();
		// Endless mode shows numeric scores instead of stars; in single player, P1's display uses
		// the "ScoreAlt" object in place of "Score".
		if (PlayerPrefs.GetInt("endless") == 1) {
			p1Score.updateScore(false);
			p2Score.updateScore(false);
			
			if (Game.isSinglePlayer) {
				p1ScoreAltT.renderer.enabled = true;
				p1ScoreT.renderer.enabled = false;
			}else{
				p1ScoreT.renderer.enabled = true;
				p1ScoreAltT.renderer.enabled = false;
			}
			
			p2ScoreT.renderer.enabled = true;
		} else {
			p1ScoreT.renderer.enabled = false;
			p2ScoreT.renderer.enabled = false;
			p1ScoreAltT.renderer.enabled = false;
		}
		
		// Stars are looked up only outside the intro and outside endless mode, so fillStar must
		// only run under those same conditions. The winner's stars are taken: P1Stars as
		// Star1..Star5, or P2Stars in reverse. Either way, index n-1 holds the star for the
		// winner's nth point.
		starArray = new Transform[5];
		
		if (!Game.isIntro) {
			if (PlayerPrefs.GetInt("endless") != 1) {
				if (myParName == "P2") {
					Transform stars = GameObject.Find("P1Stars").transform;
					
					starArray[0] = stars.FindChild("Star1");
					starArray[1] = stars.FindChild("Star2");
					starArray[2] = stars.FindChild("Star3");
					starArray[3] = stars.FindChild("Star4");
					starArray[4] = stars.FindChild("Star5");
					
				} else {
					Transform stars = GameObject.Find("P2Stars").transform;
					
					starArray[0] = stars.FindChild("Star5");
					starArray[1] = stars.FindChild("Star4");
					starArray[2] = stars.FindChild("Star3");
					starArray[3] = stars.FindChild("Star2");
					starArray[4] = stars.FindChild("Star1");
				
				}
			}
			
			scoreRed = GameObject.Find("RedScores").transform;
			scoreBlue = GameObject.Find("BlueScores").transform;
			scoreBlack = GameObject.Find("BlackScores").transform;
		}
		
		prefixArray = new string[22];
		prefixArray[0] = "MONKEY";
		prefixArray[1] = "SPINE";
		prefixArray[2] = "BIG";
		prefixArray[3] = "GERMAN";
		prefixArray[4] = "MEXICAN";
		prefixArray[5] = "FACE";
		prefixArray[6] = "NUT";
		prefixArray[7] = "AXE";
		prefixArray[8] = "JUMPING";
		prefixArray[9] = "COBRA";
		prefixArray[10] = "DIVING";
		prefixArray[11] = "FLYING";
		prefixArray[12] = "BEAR";
		prefixArray[13] = "POWER";
		prefixArray[14] = "MUSCLE";
		prefixArray[15] = "TOMB";
		prefixArray[16] = "TORNADO";
		prefixArray[17] = "BRAIN";
		prefixArray[18] = "DRAGON";
		prefixArray[19] = "SUPER";
		prefixArray[20] = "ATOMIC";
		prefixArray[21] = "EPIC";
		
		suffixArray = new string[19];
		suffixArray[0] = "SUPLEX";
		suffixArray[1] = "BOMB";
		suffixArray[2] = "FLIP";
		suffixArray[3] = "DDT";
		suffixArray[4] = "DROP";
		suffixArray[5] = "ROLL";
		suffixArray[6] = "SPLASH";
		suffixArray[7] = "DRIVER";
		suffixArray[8] = "SHOT";
		suffixArray[9] = "SPECIAL";
		suffixArray[10] = "STUNNER";
		suffixArray[11] = "CUTTER";
		suffixArray[12] = "STRIKE";
		suffixArray[13] = "SLAM";
		suffixArray[14] = "BREAKER";
		suffixArray[15] = "BUSTER";
		suffixArray[16] = "BLOW";
		suffixArray[17] = "TOSS";
		suffixArray[18] = "HAMMER";
		
	}
	
	void OnDisable () {
		if (extra) extra.animation.Play("ExtraHide");
	}
	
	/// <summary>
	/// Expects myScore from 1 to 5, because score 1 maps to starArray[0]. After 0.1 s it swaps that
	/// star's sprite and plays its animation. It also sets z to -0.05 per point, so star 3 sits at
	/// z -0.15, in front of earlier stars.
	/// </summary>
	IEnumerator fillStar(int myScore, string mySpriteName){
		float waitTime = 0.1f;
		
		yield return new WaitForSeconds(waitTime);
		
		tk2dSprite mySprite = starArray[myScore-1].GetComponent<tk2dSprite>();
		mySprite.spriteId = mySprite.GetSpriteIdByName(mySpriteName);
		starArray[myScore-1].animation.Play();
		
		starArray[myScore-1].position = new Vector3(starArray[myScore-1].position.x, starArray[myScore-1].position.y, myScore*-0.05f);
		
	}
	
	void doCollision (Collision col) {
		if (!Game.over && col.transform.tag=="Ground") {
			wind.animation.Play("WindInstaHide");
			
			// P2's head on the ground means P1 won the round.
			if (myParName=="P2") {
				Game.p1WonRound = true;
				Game.p1Score++;
				if (PlayerPrefs.GetInt("endless") == 1) {
					p1Score.updateScore(true);
				}
			}else{
				Game.p1WonRound = false;
				Game.p2Score++;
				if (PlayerPrefs.GetInt("endless") == 1) {
					p2Score.updateScore(true);
				}
			}
			
			int thisScore;
			string thisSpriteName;
			
			// Chooses the winner's new score and star sprite: blue/scorestar2 when P1 lost;
			// otherwise black/scorestar3 in single player, or red/scorestar1 with two players.
			if (myParName=="P1") {
				thisScore = Game.p2Score;
				thisSpriteName = "scorestar2";
				
				if (!Game.isIntro) {
					if (Game.isIphone5){
						scoreBlue.animation.Play("RightScores5");
					}else{
						scoreBlue.animation.Play("RightScores");
					}
				}
				
				// The integer Random.Range excludes its upper bound, so this plays sound 12, 13 or
				// 14.
				AudioManager.PlaySoundDelayed(Random.Range(12, 15), 0.5f);
				if (Random.value>0.5f) {
					AudioManager.PlaySoundDelayedRandomPitch(Random.Range(17,19),0.25f,0.15f);
				}
			}else{
				
				if (Game.isSinglePlayer) {
					thisScore = Game.p1Score;
					thisSpriteName = "scorestar3";
					
					if (!Game.isIntro) {
						if (Game.isIphone5){
							scoreBlack.animation.Play("LeftScores5");
						}else{
							scoreBlack.animation.Play("LeftScores");
						}
						
					}
					
					AudioManager.PlaySoundDelayed(Random.Range(20, 22), 0.5f);
				}else{
					thisScore = Game.p1Score;
					thisSpriteName = "scorestar1";
					
					if (!Game.isIntro) {
						if (Game.isIphone5){
							scoreRed.animation.Play("LeftScores5");
						}else{
							scoreRed.animation.Play("LeftScores");
						}
						
					}
					
					AudioManager.PlaySoundDelayed(Random.Range(12, 15), 0.5f);
					if (Random.value>0.5f) {
						AudioManager.PlaySoundDelayedRandomPitch(Random.Range(17,19),0.25f,0.15f);
					}
				}
				
				
			}
			
			if (!Game.isIntro && PlayerPrefs.GetInt("endless") != 1) {
				StartCoroutine(fillStar(thisScore, thisSpriteName));
			}
			
			// The hurt effect appears at the first contact point, offset by -2 on z.
			hurt.position = col.contacts[0].point + new Vector3(0.0f, 0.0f, -2.0f);
			hurt.renderer.enabled = true;
			hurt.animation.Play();
			
			// vel is a squared speed, so power grows with the square. A speed of 20 gives 400,
			// times 5 is 2000 power, and the cap is 9999.
			int finalDam = (int)(vel*5);
			if (finalDam > 9999) {
				finalDam = 9999;
			}
			
			damaText.text = "POWER: " + finalDam;
			damaText.Commit();
			
			// The stat is skipped only when P2's head lands in single player.
			if (myParName != "P2" || !Game.isSinglePlayer) {
				kong.report("MaxPower", finalDam);
			}
			
			string preUsed = string.Empty;
			string sufUsed = string.Empty;
			
			// Head tilt picks the suffix: z above 150 and below 210 draws from indices 0..4
			// (SUPLEX to DROP); any other angle draws from 5..18.
			if (myTra.localRotation.eulerAngles.z > 150) {
				if (myTra.localRotation.eulerAngles.z < 210) {
					sufUsed = suffixArray[Random.Range(0, 5)];
				}else{
					sufUsed = suffixArray[Random.Range(5, 19)];
				}
			}else{
				sufUsed = suffixArray[Random.Range(5, 19)];
			}
			
			// Power picks the prefix tier with exclusive upper bounds. For example, 750 draws from
			// indices 6..12 and 2500 always gives ATOMIC.
			if (finalDam < 50) {
				preUsed = prefixArray[0];
			}else if (finalDam < 400) {
				preUsed = prefixArray[Random.Range(1, 6)];
			}else if (finalDam < 1000) {
				preUsed = prefixArray[Random.Range(6, 13)];
			}else if (finalDam < 2000) {
				preUsed = prefixArray[Random.Range(13, 20)];
			}else if (finalDam < 3000) {
				preUsed = prefixArray[20];
			}else{
				preUsed = prefixArray[21];
			}
			
			// Rare overrides are applied after the normal pick: a 1% chance below 2000 power for
			// the prefix and a 0.3% chance for the suffix.
			if (Random.value < 0.01f && finalDam < 2000) {
				preUsed = "FINNISH";
			}
			
			if (Random.value < 0.003f) {
				sufUsed = "HUG";
			}
			
			wmText.text = preUsed + " " + sufUsed + "!";
			
			// Each of these three 1-in-10000 checks replaces the whole text; if several hit, the
			// last one wins.
			if (Random.value < 0.0001f) {
				wmText.text = "LOL WHAT?";
			}
			
			if (Random.value < 0.0001f) {
				wmText.text = "SUMO HOP!";
			}
			
			if (Random.value < 0.0001f) {
				wmText.text = "EASTER EGG?";
			}
			
			wmText.Commit();
			extra.animation.Play("Extra");
			
			int randomCommentator;
			
			// The second check is an independent draw: voice 7 has a 75% chance, voice 5 has 7.5%
			// (0.25 × 0.3), and voice 6 has 17.5%.
			if (Random.value < 0.75f) {
				randomCommentator = 7;
			}else if (Random.value < 0.3f) {
				randomCommentator = 5;
			}else{
				randomCommentator = 6;
			}
			AudioManager.PlaySoundVoiceDelayed(randomCommentator, 0.2f);
			
			// Power 0 gives volume 0.5, and power 35 or more reaches the 1.0 cap; the float
			// divisor keeps the fraction.
			float vol = Mathf.Min(finalDam / 70f + 0.5f, 1.0f);
			AudioManager.PlaySoundRandomPitchWithVolume(8, 0.1f ,vol);
			
			
			// Set last, so later Stay or Enter calls for this round do nothing.
			Game.over = true;
		}
		
	}
	
	void OnCollisionEnter(Collision col) {
		doCollision(col);
	}
	
	/// <summary>
	/// Stay is handled too, so a head already resting on the ground when the round is still open
	/// still ends it.
	/// </summary>
	void OnCollisionStay(Collision col) {
		doCollision(col);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate () {
		// Stored every physics step, so doCollision reads the speed from the last step before
		// contact.
		vel = myRig.velocity.sqrMagnitude;
	}
}
